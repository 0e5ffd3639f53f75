/*
 * xUnit tests for the pac8093W wrapper, all run against slot 0 after the constructor has brought
 * that slot up. Most tests write a setting through a Set call, read it back through the matching
 * Get or Read call, and check that both return 0. The last test checks that an out-of-range slot
 * or channel, or a slot that was never brought up, gives a nonzero code and leaves the ref outputs
 * unchanged.
 */
using System.Text;
using pac8093WNet;
using Xunit;

namespace pac8093WNet.Tests
{
    // Every test runs against the stand-in for pac_i8093W.dll in stubs/. Slot 7 is never brought up.
    public class pac8093WTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so Init(0) runs before every test and clears
        /// what earlier tests wrote.
        /// </summary>
        public pac8093WTests()
        {
            Assert.Equal(0, pac8093W.Init(0));
        }

        [Fact]
        public void IdentifiesDriverAndModule()
        {
            Assert.Equal(0x0100, pac8093W.LibVersion());
            Assert.Equal("2026-12-10", pac8093W.LibDate().TrimEnd('\0'));
            Assert.Equal(0x0100, pac8093W.FirmwareVersion(0));
        }

        [Fact]
        public void InitBringsTheSlotUpWithRegistersAtZero()
        {
            int mode = -1;
            Assert.Equal(0, pac8093W.SetChannelMode(0, 0, 2));
            // Calling Init again after setting mode 2 checks that Init resets the registers to 0,
            // not only that it succeeds.
            Assert.Equal(0, pac8093W.Init(0));
            Assert.Equal(0, pac8093W.ReadChannelMode(0, 0, ref mode));
            Assert.Equal(0, mode);
        }

        [Fact]
        public void SetsAndReadsChannelMode()
        {
            int mode = -1;
            Assert.Equal(0, pac8093W.SetChannelMode(0, 2, 1));
            Assert.Equal(0, pac8093W.ReadChannelMode(0, 2, ref mode));
            Assert.Equal(1, mode);
        }

        [Fact]
        public void SetsAndReadsXor()
        {
            int xor = -1;
            Assert.Equal(0, pac8093W.SetXor(0, 1, 1));
            Assert.Equal(0, pac8093W.ReadXor(0, 1, ref xor));
            Assert.Equal(1, xor);
        }

        [Fact]
        public void PresetsResetsAndReadsEncoder()
        {
            int preset = 0, encoder = -1;
            Assert.Equal(0, pac8093W.SetPreset(0, 1, 1234));
            Assert.Equal(0, pac8093W.GetPreset(0, 1, ref preset));
            Assert.Equal(1234, preset);
            Assert.Equal(0, pac8093W.ReadEncoder(0, 1, ref encoder));
            // The preset alone does not move the encoder; it still reads 0 until the reset below.
            Assert.Equal(0, encoder);
            // Only the effect of the reset is checked here, not its return code.
            pac8093W.ResetEncoder(0, 1);
            Assert.Equal(0, pac8093W.ReadEncoder(0, 1, ref encoder));
            Assert.Equal(1234, encoder);
        }

        [Fact]
        public void ReadsFrequency()
        {
            float freq = -1;
            Assert.Equal(0, pac8093W.ReadFreq(0, 0, ref freq));
            Assert.Equal(0f, freq);
        }

        [Fact]
        public void ReadsLineStatusAndIndex()
        {
            int a = -1, b = -1, c = -1, index = -1;
            Assert.Equal(0, pac8093W.ReadLineStatus(0, 2, ref a, ref b, ref c));
            Assert.Equal(new[] { 0, 0, 0 }, new[] { a, b, c });
            // ReadIndex's return code is not asserted, only the index it writes.
            pac8093W.ReadIndex(0, 2, ref index);
            Assert.Equal(0, index);
        }

        [Fact]
        public void LatchesPositionOnIndex()
        {
            int latched = -1, enabled = -1, position = -1;
            Assert.Equal(0, pac8093W.SetIndexLatchStatus(0, 0, 1));
            Assert.Equal(0, pac8093W.GetIndexLatchStatus(0, 0, ref latched, ref enabled));
            // With no index pulse seen, latched stays 0, while enabled echoes the 1 written by
            // SetIndexLatchStatus.
            Assert.Equal(0, latched);
            Assert.Equal(1, enabled);
            Assert.Equal(0, pac8093W.ClearLatchedIndex(0, 0));
            Assert.Equal(0, pac8093W.ReadIndexLatchedPosition(0, 0, ref position));
            Assert.Equal(0, position);
        }

        [Fact]
        public void SetsAndReadsLowPassFilter()
        {
            int filter = -1;
            Assert.Equal(0, pac8093W.SetLowPassFilter(0, 2, 5));
            Assert.Equal(0, pac8093W.GetLowPassFilter(0, 2, ref filter));
            Assert.Equal(5, filter);
        }

        [Fact]
        public void LatchesPositionOnExternalTrigger()
        {
            byte mode = 0, edge = 0;
            int position = -1;
            Assert.Equal(0, pac8093W.SetExTrigMode(0, 1, 2));
            Assert.Equal(0, pac8093W.GetExTrigMode(0, 1, ref mode));
            Assert.Equal(2, mode);
            // SetExSignal and GetExSignal take a slot but no channel, so the edge setting applies
            // to the whole slot.
            Assert.Equal(0, pac8093W.SetExSignal(0, 1));
            Assert.Equal(0, pac8093W.GetExSignal(0, ref edge));
            Assert.Equal(1, edge);
            Assert.Equal(0, pac8093W.ReadExTrigLatchedPosition(0, 1, ref position));
            Assert.Equal(0, position);
        }

        [Fact]
        public void ConfiguresPositionCompareTriggerOutput()
        {
            uint first = 0, distance = 0, next = 0;
            byte steps = 0, enabled = 0;
            Assert.Equal(0, pac8093W.SetFirstTrigPosition(0, 2, 1000));
            Assert.Equal(0, pac8093W.GetFirstTrigPosition(0, 2, ref first));
            Assert.Equal(1000u, first);
            Assert.Equal(0, pac8093W.SetTrigDistance(0, 2, 50));
            Assert.Equal(0, pac8093W.GetTrigDistance(0, 2, ref distance));
            Assert.Equal(50u, distance);
            Assert.Equal(0, pac8093W.SetPreTriggerSteps(0, 2, 3));
            Assert.Equal(0, pac8093W.GetPreTriggerSteps(0, 2, ref steps));
            Assert.Equal(3, steps);
            // Before any trigger has fired, the next position is the first trigger position, 1000.
            Assert.Equal(0, pac8093W.ReadNextPosition(0, 2, ref next));
            Assert.Equal(1000u, next);
            Assert.Equal(0, pac8093W.ClearNextPosition(0, 2));
            // After ClearNextPosition it still reads 1000, the first trigger position.
            Assert.Equal(0, pac8093W.ReadNextPosition(0, 2, ref next));
            Assert.Equal(1000u, next);
            Assert.Equal(0, pac8093W.ConfigTriggerOut(0, 2, 1));
            Assert.Equal(0, pac8093W.GetTriggerOutConfig(0, 2, ref enabled));
            Assert.Equal(1, enabled);
        }

        [Fact]
        public void TurnsUnicodeBytesIntoText()
        {
            // Encoding.Unicode produces UTF-16 little-endian bytes, and Arr2Str must turn them
            // back into the same text.
            Assert.Equal("I-8093W", pac8093W.Arr2Str(Encoding.Unicode.GetBytes("I-8093W")));
        }

        [Fact]
        public void RefusesSlotOrChannelOutOfRangeAndSlotNotUp()
        {
            int mode = -5;
            byte edge = 9;
            // Slot 8 is out of range, while slot 7 is in range but was never brought up, so
            // FirmwareVersion reports it with a negative value.
            Assert.NotEqual(0, pac8093W.Init(8));
            Assert.True(pac8093W.FirmwareVersion(7) < 0);
            Assert.NotEqual(0, pac8093W.SetChannelMode(8, 0, 1));
            // Channel 3 is refused; the other tests use only channels 0 to 2.
            Assert.NotEqual(0, pac8093W.ReadChannelMode(0, 3, ref mode));
            Assert.NotEqual(0, pac8093W.GetExSignal(7, ref edge));
            // The refused calls must not write to their ref arguments, so the starting values -5
            // and 9 remain.
            Assert.Equal(-5, mode);
            Assert.Equal(9, edge);
        }
    }
}
