// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// LegacyHandler answers the older ASCII commands of device discovery (UdpManager,
// AddDeviceModelHelper, ScanNetWorkModel) and the temporary save of DeviceHelper, framed as
// CommHelper.GetCmdBytes frames them:
//   request  STX <ASCII> ETX
//   "P999999"  toggles config mode            -> STX "P999999" ACK ETX
//   "16403?"   link type                      -> STX "16403" <0|2> ACK ETX
//   "P998999"  temporary save                 -> STX "P998999" ACK ETX
//   "P999904"  version block, unframed        -> "Firmware:..\r\nCompiled time:..\r\nDecrypted time:..\r\n"
//   "P999027"  serial number, unframed        -> "<serial>"
// Outside config mode every command but P999999 gets a single NAK (0x15); so does an unknown one.
using System;
using System.Text;

namespace ScannerStandIn
{
    internal sealed class LegacyHandler
    {
        public const byte STX = 0x02, ETX = 0x03, ACK = 0x06, NAK = 0x15;
        public const string ConfigModeCmd = "P999999", VersionCmd = "P999904", SerialCmd = "P999027",
                            TempSaveCmd = "P998999", CommTypeCode = "16403", CommTypeCmd = "16403?";

        private readonly ScannerState _s;

        public LegacyHandler(ScannerState state)
        {
            _s = state;
        }

        /// <summary>Reply bytes for one command; the session holds the config mode.</summary>
        public byte[] Handle(string cmd, Session session, out string summary)
        {
            cmd = cmd.Trim();
            if (cmd == ConfigModeCmd)
            {
                session.ConfigMode = !session.ConfigMode;
                summary = session.ConfigMode ? "enter config mode" : "leave config mode";
                return Ack(cmd);
            }
            if (!session.ConfigMode)
            {
                summary = $"\"{cmd}\" outside config mode: NAK";
                return new[] { NAK };
            }
            lock (_s.Sync)
            {
                if (cmd == VersionCmd)
                {
                    summary = "version block";
                    return Encoding.ASCII.GetBytes(
                        $"Firmware:{_s.FirmwareText}\r\nCompiled time:{_s.CompiledTime}\r\nDecrypted time:{_s.DecryptedTime}\r\n");
                }
                if (cmd == SerialCmd)
                {
                    summary = "serial number";
                    return Encoding.ASCII.GetBytes(_s.SerialNumber);
                }
                if (cmd == TempSaveCmd)
                {
                    summary = "temporary save";
                    return Ack(cmd);
                }
                if (cmd == CommTypeCmd)
                {
                    summary = "link type " + _s.LegacyCommType;
                    return Ack(CommTypeCode + _s.LegacyCommType);
                }
            }
            summary = $"unknown command \"{cmd}\": NAK";
            return new[] { NAK };
        }

        private static byte[] Ack(string text)
        {
            var b = new byte[text.Length + 3];
            b[0] = STX;
            Encoding.ASCII.GetBytes(text, 0, text.Length, b, 1);
            b[b.Length - 2] = ACK;
            b[b.Length - 1] = ETX;
            return b;
        }
    }
}
