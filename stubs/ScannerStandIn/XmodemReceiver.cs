// Part of a stand-in for the barcode scanner hardware (no device can be attached here).
// XmodemReceiver is the receiving end of XMODEM-1K with CRC, as XmodemBuilder.XModem1KSend talks
// to it: packets STX(1024 bytes) or SOH(128 bytes), blk, 255-blk, data, CRC-16/XMODEM (hi, lo).
// A good packet gets ACK, a bad one NAK, a repeat of the previous block ACK (and is dropped), a
// block out of sequence CAN. EOT ends the file. The sender does not wait for 'C', so the
// receiver never sends one: the first packet (block 1) starts a transfer.
using System;
using System.IO;

namespace ScannerStandIn
{
    internal sealed class XmodemReceiver
    {
        public const byte SOH = 0x01, STX = 0x02, EOT = 0x04, ACK = 0x06, NAK = 0x15, CAN = 0x18, PAD = 0x1A;

        private readonly MemoryStream _data = new MemoryStream();
        private byte _expected = 1;
        private int _lastBlockSize;

        public bool Active { get; private set; }
        public int Blocks { get; private set; }
        public DateTime LastActivity { get; private set; }

        public void Begin()
        {
            _data.SetLength(0);
            _expected = 1;
            Blocks = 0;
            _lastBlockSize = 0;
            Active = true;
            LastActivity = DateTime.UtcNow;
        }

        public static int PacketSize(byte first) => first == STX ? 1029 : first == SOH ? 133 : 0;

        /// <summary>Checks one whole packet and returns the byte to answer with.</summary>
        public byte OnPacket(byte[] p)
        {
            LastActivity = DateTime.UtcNow;
            int size = p[0] == STX ? 1024 : 128;
            if (p.Length != size + 5 || (byte)(p[1] + p[2]) != 0xFF) return NAK;
            ushort crc = Crc16(p, 3, size);
            if (crc != (ushort)(p[3 + size] << 8 | p[4 + size])) return NAK;
            if (Blocks > 0 && p[1] == (byte)(_expected - 1)) return ACK;   // repeat: the ACK was lost
            if (p[1] != _expected)
            {
                Active = false;
                return CAN;
            }
            _data.Write(p, 3, size);
            _lastBlockSize = size;
            _expected++;
            Blocks++;
            return ACK;
        }

        /// <summary>Ends the transfer at EOT. The padding (0x1A) at the end of the last block is removed.</summary>
        public byte[] Finish()
        {
            Active = false;
            byte[] all = _data.ToArray();
            int len = all.Length, cut = 0;
            while (len > 0 && cut < _lastBlockSize && all[len - 1] == PAD) { len--; cut++; }
            Array.Resize(ref all, len);
            return all;
        }

        public void Abort() => Active = false;

        /// <summary>CRC-16/XMODEM: polynomial 0x1021, initial 0, MSB first.</summary>
        public static ushort Crc16(byte[] buf, int offset, int len)
        {
            ushort crc = 0;
            for (int i = 0; i < len; i++)
            {
                crc ^= (ushort)(buf[offset + i] << 8);
                for (int j = 0; j < 8; j++)
                    crc = (crc & 0x8000) != 0 ? (ushort)((crc << 1) ^ 0x1021) : (ushort)(crc << 1);
            }
            return crc;
        }
    }
}
