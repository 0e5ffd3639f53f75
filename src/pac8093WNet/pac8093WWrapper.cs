/*
 * Exposes the functions of the native pac_i8093W.dll library to .NET callers as static methods.
 * Each public method hands its arguments unchanged to one native entry point declared in
 * NativeMethods and returns the native status code as it comes back, with no checking or
 * translation. Values the native side reports come back through ref parameters, so the native call
 * writes straight into the caller's variables. The class holds no state of its own. The only code
 * that does more than forward a call is the conversion of the library date bytes into a string.
 */
using System;
using System.Text;

namespace pac8093WNet
{
    public class pac8093W
    {
        /// <summary>
        /// Holds the P/Invoke declarations. The runtime loads pac_i8093W.dll on the first call to
        /// any of them. A missing DLL or a missing export is only reported at that first call, as
        /// DllNotFoundException or EntryPointNotFoundException.
        /// </summary>
        private class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetFirmwareVersion(int Slot);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetLibVersion();

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern void pac_i8093W_GetLibDate(byte[] libDate);        
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_Init(int Slot);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
             public static extern short pac_i8093W_SetMode(int Slot, int Channel, int Mode);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetMode(int Slot, int Channel, ref int Mode);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetLineStatus(int Slot, int Channel, ref int A_Status, ref int B_Status, ref int C_Status);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetIndex(int Slot, int Channel, ref int C_Index);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_SetXOR(int Slot, int Channel, int XOR);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetXOR(int Slot, int Channel, ref int XOR);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_Read32BitEncoder(int Slot, int Channel, ref int EncoderValue);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_ResetEncoder(int Slot, int Channel);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_SetPresetValue(int Slot, int Channel, int preset);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetPresetValue(int slot, int channel, ref int presetValue);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_ReadFreq(int Slot, int Channel, ref float freq);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_GetIndexLatchStatus(int slot, int ch, ref int latched, ref int status);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_SetIndexLatchStatus(int Slot, int Channel, int status);

            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern short pac_i8093W_ClearLatchedIndex(int Slot, int Channel);
            
            /// <summary>
            /// From here on the native functions are declared to return int instead of short, and
            /// the public wrappers keep each declared width. Callers therefore see both status
            /// types.
            /// </summary>
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int 	pac_i8093W_SetLowPassFilter(int slot, int ch, int filter);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int 	pac_i8093W_GetLowPassFilter(int slot, int ch, ref int filter);

			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_ReadIndexLatchedPosition(int slot,int ch,ref int Data32);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern	int pac_i8093W_SetExTrigMode(int	slot,int ch,byte Mode);
			
			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_GetExTrigMode(int slot,int ch,ref byte Mode);            
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_SetExSignal(int slot ,byte Edge);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_GetExSignal(int slot,ref byte Edge);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_ReadExTrigLatchedPosition(int slot,int ch,ref int Data32);

			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_SetFirstTrigPosition(int slot,int ch,uint Position);
   
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_GetFirstTrigPosition(int slot,int ch,ref uint Position);

			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_SetTrigDistance(int slot,int ch,uint Distance);
 
           [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_GetTrigDistance(int slot,int ch,ref uint Distance);

			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_SetPreTriggerSteps(int slot,int ch,byte Steps);

			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_ReadNextPosition(int slot,int ch,ref uint Data32);

			[System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
			public static extern int pac_i8093W_ClearNextPosition(int slot,int ch);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_GetPreTriggerSteps(int slot,int ch ,ref byte Steps);
		    
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_ConfigTriggerOut(int slot,int ch ,byte enStatus);
            
            [System.Runtime.InteropServices.DllImport("pac_i8093W.dll")]
            public static extern int pac_i8093W_GetTriggerOutConfig(int slot,int ch,ref byte enStatus);
		}


        /// <summary>
        /// Returns the raw version number from the native library without decoding it.
        /// </summary>
        public static short LibVersion()
        {
            return NativeMethods.pac_i8093W_GetLibVersion();
        }

        /// <summary>
        /// Asks the native library for the firmware version for the given slot and returns the
        /// value unchanged.
        /// </summary>
        public static short FirmwareVersion(int slot)
        {
            return NativeMethods.pac_i8093W_GetFirmwareVersion(slot);
        }

        public static string LibDate()
        {
            // The fixed 32-byte buffer is the most the native call may write. Bytes it leaves
            // untouched stay zero.
            byte[] buff = new byte[32];
            NativeMethods.pac_i8093W_GetLibDate(buff);
            // The zero bytes that remain are not trimmed, so they appear in the result as '\0'
            // characters.
            return AscArr2Str(buff);
        }

        public static short Init(int slot)
        {
            return NativeMethods.pac_i8093W_Init(slot);
        }

        public static short SetChannelMode(int Slot, int Channel, int Mode)
        {
            return NativeMethods.pac_i8093W_SetMode(Slot, Channel, Mode);
        }

        /// <summary>
        /// Mode is written only by the native call; the wrapper adds nothing of its own.
        /// </summary>
        public static short ReadChannelMode(int Slot, int Channel, ref int Mode)
        {
            return NativeMethods.pac_i8093W_GetMode(Slot, Channel, ref Mode);
        }

        public static short ReadXor(int Slot, int Channel, ref int XorReg)
        {
            return NativeMethods.pac_i8093W_GetXOR(Slot, Channel, ref XorReg);
        }

        public static short SetXor(int Slot, int Channel, int XorReg)
        {
            return NativeMethods.pac_i8093W_SetXOR(Slot, Channel, XorReg);
        }

        /// <summary>
        /// The preset value goes to the native library as is; GetPreset reads it back through a ref
        /// parameter.
        /// </summary>
        public static short SetPreset(int Slot, int Channel, int Preset)
        {
            return NativeMethods.pac_i8093W_SetPresetValue(Slot, Channel, Preset);
        }
        
        public static short GetPreset(int Slot, int Channel, ref int Preset)
        {
            return NativeMethods.pac_i8093W_GetPresetValue(Slot, Channel, ref Preset);
        }

        /// <summary>
        /// The encoder count arrives as a signed 32-bit value through EncoderVal.
        /// </summary>
        public static short ReadEncoder(int Slot, int Channel, ref int EncoderVal)
        {
            return NativeMethods.pac_i8093W_Read32BitEncoder(Slot, Channel, ref EncoderVal);
        }

        public static short ReadFreq(int Slot, int Channel, ref float FreqVal)
        {
            return NativeMethods.pac_i8093W_ReadFreq(Slot, Channel, ref FreqVal);
        }

        /// <summary>
        /// The native call returns a status, but this wrapper discards it and returns nothing.
        /// </summary>
        public static void ResetEncoder(int Slot, int Channel)
        {
            NativeMethods.pac_i8093W_ResetEncoder(Slot, Channel);
        }
        
        /// <summary>
        /// Returns the states of the A, B and C lines from one native call, each through its own
        /// ref parameter.
        /// </summary>
        public static short ReadLineStatus(int Slot, int Channel, ref int A_Status, ref int B_Status, ref int C_Status)
        {
            return NativeMethods.pac_i8093W_GetLineStatus(Slot, Channel, ref A_Status, ref B_Status, ref C_Status);
        }

        /// <summary>
        /// Like ResetEncoder, this wrapper discards the native status, so only C_Status carries a
        /// result.
        /// </summary>
        public static void ReadIndex(int Slot, int Channel, ref int C_Status)
        {   
            NativeMethods.pac_i8093W_GetIndex(Slot, Channel, ref C_Status);
        }
        
        /// <summary>
        /// Two values come back from one call. The first ref receives the native 'latched' output
        /// and the second the native 'status' output, in that order.
        /// </summary>
        public static short GetIndexLatchStatus(int Slot, int Channel, ref int latchedStatus, ref int ifEnableLatch)
        {
            return NativeMethods.pac_i8093W_GetIndexLatchStatus(Slot, Channel, ref latchedStatus, ref ifEnableLatch);
        }

        /// <summary>
        /// The value is passed as an int flag; the wrapper does not check its range.
        /// </summary>
        public static short SetIndexLatchStatus(int Slot, int Channel, int ifEnableLatch)
        {
            return NativeMethods.pac_i8093W_SetIndexLatchStatus(Slot, Channel, ifEnableLatch);
        }
        
        public static short ClearLatchedIndex(int Slot, int Channel)
        {
            return NativeMethods.pac_i8093W_ClearLatchedIndex(Slot, Channel);
        }
        
        /// <summary>
        /// The filter setting is forwarded without validation, and the native int status is
        /// returned.
        /// </summary>
        public static int SetLowPassFilter(int slot, int ch, int filter)
        {
            return NativeMethods.pac_i8093W_SetLowPassFilter(slot, ch, filter);
        }
                
        public static int GetLowPassFilter(int slot, int ch, ref int filter)
        {
            return NativeMethods.pac_i8093W_GetLowPassFilter(slot, ch, ref filter);
        }

        /// <summary>
        /// Reads the position captured by the index latch into Data32 as a signed value.
        /// </summary>
        public static int ReadIndexLatchedPosition(int slot,int ch,ref int Data32)
        {
            return NativeMethods.pac_i8093W_ReadIndexLatchedPosition(slot, ch, ref Data32);
        }

        /// <summary>
        /// Reads the position captured by the external trigger into Data32.
        /// </summary>
        public static int ReadExTrigLatchedPosition(int slot,int ch,ref int Data32)
        {
            return NativeMethods.pac_i8093W_ReadExTrigLatchedPosition(slot, ch, ref Data32);
        }

        public static int SetExTrigMode(int	slot,int ch,byte Mode)
        {
            return NativeMethods.pac_i8093W_SetExTrigMode(slot, ch, Mode);
        }
        
        public static int GetExTrigMode(int slot, int ch, ref byte Mode)
        {
            return NativeMethods.pac_i8093W_GetExTrigMode(slot, ch, ref Mode);
        }
        
        /// <summary>
        /// Applies to the whole slot, matching the native declaration, which has no channel
        /// argument.
        /// </summary>
        public static int SetExSignal(int slot, byte Edge)
        {
            return NativeMethods.pac_i8093W_SetExSignal(slot, Edge);
        }
         
        public static int GetExSignal(int slot, ref byte Edge)
        {
            return NativeMethods.pac_i8093W_GetExSignal(slot, ref Edge);
        }
        
        /// <summary>
        /// Position is unsigned, so a caller holding a signed count must convert it before the
        /// call.
        /// </summary>
        public static int SetFirstTrigPosition(int slot,int ch,uint Position)
        {
            return NativeMethods.pac_i8093W_SetFirstTrigPosition(slot, ch, Position);
        }
        
        public static int GetFirstTrigPosition(int slot, int ch, ref uint Position)
        {
            return NativeMethods.pac_i8093W_GetFirstTrigPosition(slot, ch, ref Position);
        }
        
        /// <summary>
        /// Sets the trigger distance as an unsigned 32-bit value; GetTrigDistance reads it back
        /// through a ref uint.
        /// </summary>
        public static int SetTrigDistance(int slot,int ch,uint Distance)
        {
            return NativeMethods.pac_i8093W_SetTrigDistance(slot, ch, Distance);
        }
        
        public static int GetTrigDistance(int slot, int ch, ref uint Distance)
        {
            return NativeMethods.pac_i8093W_GetTrigDistance(slot, ch, ref Distance);
        }
        
        /// <summary>
        /// Unlike the latched-position reads, which use int, this one delivers an unsigned value.
        /// </summary>
        public static int ReadNextPosition(int slot,int ch,ref uint Data32)
        {
            return NativeMethods.pac_i8093W_ReadNextPosition(slot, ch, ref Data32);
        }
        
        public static int ClearNextPosition(int slot, int ch)
        {
            return NativeMethods.pac_i8093W_ClearNextPosition(slot, ch);
        }

        /// <summary>
        /// Steps is a byte, so only values 0 to 255 can be passed.
        /// </summary>
        public static int SetPreTriggerSteps(int slot, int ch, byte Steps)
        {
            return NativeMethods.pac_i8093W_SetPreTriggerSteps(slot, ch, Steps);
        }
        
        public static int GetPreTriggerSteps(int slot,int ch ,ref byte Steps)
        {
            return NativeMethods.pac_i8093W_GetPreTriggerSteps(slot, ch, ref Steps);
        }
        
        /// <summary>
        /// enStatus is forwarded as a single byte; GetTriggerOutConfig reads the setting back the
        /// same way.
        /// </summary>
        public static int ConfigTriggerOut(int slot,int ch ,byte enStatus)
        {
            return NativeMethods.pac_i8093W_ConfigTriggerOut(slot, ch, enStatus);
        }
        
        public static int GetTriggerOutConfig(int slot,int ch,ref byte enStatus)
        {
            return NativeMethods.pac_i8093W_GetTriggerOutConfig(slot, ch, ref enStatus);            
        }
        //---String from Asc to Unicode.
        private static string AscArr2Str(byte[] b)
        {
            // Encoding.Convert turns the ASCII bytes into UTF-16 bytes, which are then decoded
            // into a string. By the ASCII decoder's default fallback, any byte above 0x7F becomes
            // '?'. A null array throws before any conversion takes place.
            return System.Text.Encoding.Unicode.GetString(System.Text.Encoding.Convert(System.Text.Encoding.ASCII, System.Text.Encoding.Unicode, b), 0, b.Length);
        }

        //---String from Unicode.
        public static string Arr2Str(byte[] buffer)
        {
            // UnicodeEncoding with no arguments decodes little-endian UTF-16, two bytes per
            // character; an 8-byte buffer gives 4 characters.
            UnicodeEncoding unicode = new UnicodeEncoding();
            // Reading buffer.Length means a null buffer throws NullReferenceException rather than
            // an argument exception.
            return unicode.GetString(buffer, 0, buffer.Length);
        }
    }
}
