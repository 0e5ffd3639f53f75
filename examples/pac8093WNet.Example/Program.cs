/*
 * Reads a slot number from the first argument, prints the driver's version and date, and brings up
 * the module in that slot, exiting with 1 if that fails. It then prints the firmware version,
 * configures channel 0 and prints what the module reports back.
 */
using System;
using pac8093WNet;

namespace pac8093WNet.Example
{
    // Brings up the I-8093W in the slot given and reads channel 0 back after a preset and a reset.
    public class Program
    {
        public static int Main(string[] args)
        {
            // A missing or non-numeric first argument throws here, before the driver is called.
            int slot = int.Parse(args[0]);
            // TrimEnd removes trailing NUL characters the returned date string may carry.
            Console.WriteLine("Library version: 0x{0:X4}, date: {1}", pac8093W.LibVersion(), pac8093W.LibDate().TrimEnd('\0'));

            short code = pac8093W.Init(slot);
            if (code != 0)
            {
                Console.WriteLine("Init({0}) failed with code {1}", slot, code);
                return 1;
            }
            Console.WriteLine("Firmware version: 0x{0:X4}", pac8093W.FirmwareVersion(slot));

            int mode = 0, preset = 0, encoder = 0, a = 0, b = 0, c = 0;
            float freq = 0;
            // Return codes from here on are discarded, so a failed call shows up only as its
            // variable keeping the initial 0.
            pac8093W.SetChannelMode(slot, 0, 1);
            pac8093W.SetPreset(slot, 0, 5000);
            // The tests show that ResetEncoder loads the preset into the encoder, so it must
            // follow SetPreset for the encoder to read 5000.
            pac8093W.ResetEncoder(slot, 0);
            pac8093W.ReadChannelMode(slot, 0, ref mode);
            pac8093W.GetPreset(slot, 0, ref preset);
            pac8093W.ReadEncoder(slot, 0, ref encoder);
            pac8093W.ReadFreq(slot, 0, ref freq);
            pac8093W.ReadLineStatus(slot, 0, ref a, ref b, ref c);
            Console.WriteLine("Channel 0: mode {0}, preset {1}, encoder {2}, frequency {3}, lines A={4} B={5} C={6}", mode, preset, encoder, freq, a, b, c);
            return 0;
        }
    }
}
