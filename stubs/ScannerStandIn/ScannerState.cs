// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// ScannerState is what the stand-in scanner remembers: its identity strings, the configuration
// TLV tags, barcode parameters (by two-byte id and by six-letter ASCII name), sensor values, data
// formats, masks and image settings. Every reply is computed from this object and the request;
// a set frame changes it, so a later read returns what was set.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace ScannerStandIn
{
    /// <summary>Prefix/suffix rule of one symbology (config tag 0x0E, INS 0x0E).</summary>
    public sealed class AffixRecord
    {
        /// <summary>0x01 prefix, 0x02 suffix, 0x03 both, 0x83 none.</summary>
        public byte Flag = 0x83;
        public byte[] Prefix = Array.Empty<byte>();
        internal byte[] Suffix = Array.Empty<byte>();
    }

    /// <summary>Per-symbology data format (INS 0x0F): on/off, characters cut at head and tail.</summary>
    public sealed class CodeFormat
    {
        public byte Enabled;
        public short Head;
        public short Tail;
    }

    public sealed class ScannerState
    {
        /// <summary>Lock taken around every request that reads or changes the state.</summary>
        internal readonly object Sync = new object();

        // ---- Identity (device information reply INS 0x4F, OEM JSON, legacy P999904/P999027) ----
        /// <summary>0 APP, 1 BOOT, 2 UVC: tag 0x00 of the device information reply.</summary>
        public byte Mode;
        /// <summary>Tag 0x22. "100G" makes the program call the model SX10, the text after "APP" is its version.</summary>
        internal string ModelText = "FM8413U20-100G-APPV2.20R";
        /// <summary>Tag 0x23, stored by the program as Device.Arg and compared with 0.87/0.90/0.94/1.06.</summary>
        internal string Arg = "V1.10";
        /// <summary>Tag 0x21, shown as "a.b.c".</summary>
        internal byte[] HardwareVersion = { 1, 10, 0 };
        /// <summary>Tag 0x20, sent big-endian.</summary>
        internal ushort ProductCode = 0x0100;
        public string SerialNumber = "SI2024000001";
        public string CompiledTime = "2024-06-01";
        public string DecryptedTime = "2025-06-01";
        internal string DeviceType = "SX10";
        internal string HardwareText = "HW1.10";
        internal string FactoryDesc = "stand-in scanner, no hardware attached";

        // ---- Settings ----
        /// <summary>Tags of the all-settings block (INS 0x12), without the 0x00 header and 0x0E.</summary>
        public SortedDictionary<byte, byte[]> ConfigTags = new SortedDictionary<byte, byte[]>();
        /// <summary>Single-INS items that are not part of the block (HID override, DFM, OCR, aimer offset, ...).</summary>
        internal SortedDictionary<byte, byte[]> Items = new SortedDictionary<byte, byte[]>();
        /// <summary>21 prefix/suffix records in the order of BarcodeSettingsParser (Code39 ... PDF417).</summary>
        public AffixRecord[] Affixes = new AffixRecord[21];
        /// <summary>Barcode parameters by id 0xGGII (INS 0x20, P0 04/05). Unknown ids read as 0.</summary>
        public SortedDictionary<ushort, byte> CodeParams = new SortedDictionary<ushort, byte>();
        /// <summary>Barcode parameters by six-letter name (INS 0x20, P0 06/07). Unknown names read as 0.</summary>
        public SortedDictionary<string, int> AsciiParams = new SortedDictionary<string, int>(StringComparer.Ordinal);
        /// <summary>DFM0..DFM3 texts (INS 0x43 with '0'..'3').</summary>
        internal string[] Dfm = new string[4];
        /// <summary>Sensor values (CLA 0 INS 0x94): raw 16-bit words as the program reads them.</summary>
        public ushort Exposure, GainRaw, Brightness;
        /// <summary>0 automatic lighting, 1 manual (INS 0x94 P0 00 = manual, P0 01 = automatic).</summary>
        public byte LightMode;
        /// <summary>Global data format (INS 0x0C).</summary>
        public CodeFormat DataFormat = new CodeFormat();
        /// <summary>Per-symbology data formats (INS 0x0F), same order as Affixes.</summary>
        public CodeFormat[] CodeFormats = new CodeFormat[21];
        /// <summary>QR data masks (INS 0x0D).</summary>
        internal List<string> Masks = new List<string>();

        // ---- Image stream and decoding ----
        /// <summary>Grab mode set by INS 0x14 P0 00: 0 stop, 1/2 raw, 3/4 JPG (only raw is produced).</summary>
        internal byte GrabMode = 1;
        /// <summary>Frames per grab; 0 = stream until StopGrabImage or disconnect.</summary>
        public byte GrabCount;
        public int ImageWidth = 640, ImageHeight = 480;
        public int FrameIntervalMs = 200;
        /// <summary>The program reads the 13-byte reply, waits 950 ms and discards its buffers: stream after that.</summary>
        public int StreamStartDelayMs = 1200;
        /// <summary>Gap between an acknowledgement and the decode line that follows a trigger.</summary>
        internal int DecodeDelayMs = 100;
        /// <summary>Counts decodes; the decoded text is computed from it.</summary>
        internal int DecodeCounter;

        public ScannerState()
        {
            ApplyFactoryDefaults();
        }

        /// <summary>Settings as after "reboot with factory defaults" (CLA 0 INS 0x0C P0 00). Identity is kept.</summary>
        internal void ApplyFactoryDefaults()
        {
            ConfigTags.Clear();
            void T(byte tag, params byte[] v) => ConfigTags[tag] = v;
            T(0x01, 1);                 // CodeSwitch
            T(0x02, 0x01);              // OutputChannel: serial
            T(0x03, 50);                // BackLight
            T(0x04, 3);                 // BeepVolume
            T(0x05, 0x07);              // start voice, identify voice, setting voice
            T(0x06, 0);                 // ModeSet
            T(0x07, 0);                 // InverseColorRecognition
            T(0x08, 50, 0);             // TimeOutSet (x100 ms), TimeOutSetData1
            T(0x09, 5);                 // LEDBlinkTimer
            T(0x0A, 0);                 // InfoOutputSet
            T(0x0B, 0x83);              // global prefix/suffix: none
            T(0x11, 10, 1, 4);          // baud (115200), stop bits (1), parity (None) as the program's combo values
            T(0x21, 0x00, 0x00);        // length output flags
            T(0x22, 10);                // ContinuousInterval
            T(0x25, 5);                 // Sensitive
            T(0x27, 1);                 // FocLight
            T(0x28, 1);                 // AutoBrightPloyCfg
            T(0x29, 0, 30, 0);          // PowMode, SleepTime, DecodeMode
            T(0x2C, 0);                 // NGsw
            T(0x31, 0x09, 0x04, 0x00, 0x00, 0xE4, 0x04); // keyboard en-US, code page 1252
            T(0x32, 1);                 // HidPolling
            T(0x33, 1);                 // Motor
            T(0x35, 0);                 // LumColor
            T(0x37, 0);                 // KeyboardCharConvert
            T(0x39, 0);                 // KeyboardControlChar
            T(0x3A, 0);                 // GSOutput
            T(0x3B, 0);                 // UartGSOutput

            Items.Clear();
            Items[0x2E] = new byte[] { 0 };        // HidOverride
            Items[0x3C] = new byte[] { 0, 0, 0, 0 }; // aimer offset X, Y (int16 LE)
            Items[0x40] = new byte[] { 0 };        // DFM_EN
            Items[0x41] = new byte[] { 0 };        // DFM_Switch
            Items[0xF0] = new byte[] { 0, 0 };     // OCR template, scan direction
            Items[0xF1] = new byte[] { 0 };        // OCR switch

            for (int i = 0; i < Affixes.Length; i++) Affixes[i] = new AffixRecord();
            for (int i = 0; i < CodeFormats.Length; i++) CodeFormats[i] = new CodeFormat();
            DataFormat = new CodeFormat();
            for (int i = 0; i < Dfm.Length; i++) Dfm[i] = "";
            Masks.Clear();

            CodeParams.Clear();
            // Symbologies on by default; every other id reads as 0 until it is set.
            foreach (ushort id in new ushort[] { 0x0100, 0x0101, 0x0103, 0x0104, 0x0106, 0x0107, 0x0200, 0x0201,
                                                 0x0300, 0x0600, 0x0800, 0x0F00, 0x0F02, 0x0F05, 0x0F08, 0x1104 })
                CodeParams[id] = 1;

            AsciiParams.Clear();
            // The names of ConstInfo.GetCodeSetting28 with plausible values.
            string defaults = "C39MIN1;C39MAX48;CBRMIN2;CBRMAX60;D25MIN4;D25MAX48;I25MIN6;I25MAX48;C93MIN1;C93MAX48;" +
                              "C11MIN4;C11MAX48;MSIMIN4;MSIMAX48;SECLVL1;RDYLVL1;GAPSIZ1;1QZLVL1;C39LVL1;128LVL1;" +
                              "I25LVL1;RSLLVL1;CABENA0;CCCENA0;T39ENA0;UPCCOM0;M25MIN4;M25MAX48;128MIN1;128MAX48;" +
                              "ISBENA0;ISSENA0;C39ENH0;EA8AD20;EA8AD50;E13AD20;E13AD50;UPAAD20;UPAAD50;UPEAD20;" +
                              "UPEAD50;UPCSUP0;AEADEC0;AEATOP50;AEABOT50;AEALFT50;AEARGT50;";
            foreach (var entry in defaults.Split(';', StringSplitOptions.RemoveEmptyEntries))
                AsciiParams[entry.Substring(0, 6)] = int.Parse(entry.Substring(6));

            Exposure = 300;
            GainRaw = 0x0110;   // bytes 10 01: gain 1.0 for MathHelper, 272 read as Int16 (SX10)
            Brightness = 50;
            LightMode = 0;
            GrabMode = 1;
            GrabCount = 0;
        }

        // ---- Values derived from the state ----

        public byte OutputChannel
        {
            get => ConfigTags.TryGetValue(0x02, out var v) && v.Length > 0 ? v[0] : (byte)0x01;
            set => ConfigTags[0x02] = new[] { value };
        }

        /// <summary>Value of the legacy "16403?" query: 2 USB virtual COM, otherwise 0 RS232.</summary>
        internal int LegacyCommType => OutputChannel == 0x12 || OutputChannel == 0x22 ? 2 : 0;

        /// <summary>The model string as the current mode reports it: "APP" becomes "BOOT" or "UVC".</summary>
        internal string ModelTextInMode => Mode == 1 ? ModelText.Replace("APP", "BOOT") : Mode == 2 ? ModelText.Replace("APP", "UVC") : ModelText;

        /// <summary>The firmware text after "APP" in the model string (e.g. "V2.20R"), or the whole string.</summary>
        public string FirmwareText
        {
            get
            {
                int i = ModelText.IndexOf("APP", StringComparison.Ordinal);
                return i >= 0 ? ModelText.Substring(i + 3) : ModelText;
            }
        }

        /// <summary>Firmware major.minor as FirmwareVersionChecker sees it (first "Vn.m").</summary>
        internal Version FirmwareVersion
        {
            get
            {
                var m = Regex.Match(FirmwareText, @"V(\d+)\.(\d+)");
                return m.Success ? new Version(int.Parse(m.Groups[1].Value), int.Parse(m.Groups[2].Value)) : new Version(0, 0);
            }
        }

        /// <summary>Firmware newer than 2.19 uses 44-byte affix records and 6-byte code format groups.</summary>
        internal bool UsesLongRecords => FirmwareVersion > new Version(2, 19);

        /// <summary>The text of the next decode, computed from the counter: a valid EAN-13.</summary>
        internal string NextDecodeText()
        {
            DecodeCounter++;
            string body = "690123" + (DecodeCounter % 1000000).ToString("D6");
            int sum = 0;
            for (int i = 0; i < 12; i++) sum += (body[i] - '0') * (i % 2 == 0 ? 1 : 3);
            return body + ((10 - sum % 10) % 10);
        }
    }
}
