/*
 * Sends a byte array over a blocking Stream using XMODEM-1K with CRC. The data is cut into
 * 1024-byte blocks, each framed as STX, block number, its complement, payload and a big-endian
 * CRC-16. Each block is resent until an ACK arrives or retries run out, and then EOT is sent until
 * it is acknowledged. Both overloads share Crc16Xmodem and TryReadByte. The first reports through
 * a callback; the second uses IProgress, a CancellationToken and shorter reply timeouts. Each
 * returns 0 on success, -1 when the receiver sends CAN, and -2 when retries are used up.
 */
using System;
using System.IO;
using System.Threading;

namespace DraraDor.Utils.Builder
{
    class XmodemBuilder
    {
        private const byte STX = 0x02;  // 1K 包起始
        private const byte EOT = 0x04;  // 发送结束
        private const byte ACK = 0x06;  // 确认
        private const byte NAK = 0x15;  // 重传
        private const byte CAN = 0x18;  // 取消
        private const byte CCH = 0x43;  // ‘C’

        /// <summary>
        /// CRC-16 with polynomial 0x1021 and initial value 0, feeding each byte in at the high end
        /// and shifting most significant bit first. Callers pass only the 1024 payload bytes, so
        /// the header is not covered.
        /// </summary>
        private static ushort Crc16Xmodem(byte[] buf, int offset, int len)
        {
            ushort crc = 0;
            for (int i = 0; i < len; i++)
            {
                crc ^= (ushort)(buf[offset + i] << 8);
                for (int j = 0; j < 8; j++)
                    crc = (crc & 0x8000) != 0
                          ? (ushort)((crc << 1) ^ 0x1021)
                          : (ushort)(crc << 1);
            }
            return crc;
        }

        /// <summary>
        /// 最稳用的超时读字节  超时返回 false
        /// </summary>
        private static bool TryReadByte(Stream s, int timeoutMs, out byte value)
        {
            // The caller's timeout replaces the stream's own for this single read and is restored
            // in finally; a failing restore is ignored so it cannot replace the read result. End
            // of stream, timeout and IOException all become false, so callers treat them as no
            // reply.
            value = 0;
            int orgTimeout = s.ReadTimeout;
            try
            {
                s.ReadTimeout = timeoutMs;          // 可写
                int b = s.ReadByte();
                if (b < 0) return false;             // 流结束
                value = (byte)b;
                return true;
            }
            catch (TimeoutException)
            {
                return false;
            }
            catch (IOException)
            {
                return false;
            }
            finally
            {
                try { s.ReadTimeout = orgTimeout; } catch { } // 恢复
            }
        }


        /// <summary>
        /// 默认 Blocking 流：串口 / GPRS / 网络 / 文件均可
        /// 大文件阻塞整个调用线程
        /// 若需取消，请用下个重载
        /// </summary>
        public static int XModem1KSend(System.IO.Stream stream,
                                       byte[] data,
                                       byte padByte = 0x1A,
                                       Action<int, string> callback = null)
        {
            // Rounds up: 2500 bytes gives (2500 + 1023) / 1024 = 3 blocks, the last holding 452
            // data bytes and 572 pad bytes. Empty data gives 0 blocks and goes straight to EOT,
            // while null data throws on Length.
            int totalPack = (data.Length + 1024 - 1) / 1024;
            byte[] pkt = new byte[1029];
            pkt[0] = STX;

            for (int blk = 1; blk <= totalPack; blk++)
            {
                // 1. 组包
                pkt[1] = (byte)blk;
                // Only the low byte of the block number is sent, followed by its complement; block
                // 3 sends 3 and 252, and block 256 wraps to 0 and 255.
                pkt[2] = (byte)(255 - blk);
                for (int i = 0; i < 1024; i++)
                {
                    int idx = (blk - 1) * 1024 + i;
                    pkt[3 + i] = (byte)(idx < data.Length ? data[idx] : padByte);
                }
                ushort crc = Crc16Xmodem(pkt, 3, 1024);
                pkt[1027] = (byte)(crc >> 8);
                pkt[1028] = (byte)(crc & 0xFF);

                // 2. 发送 & 等 ACK（10 秒超时）
                int retry = 0;
                bool ok = false;
                // The post-increment test allows ten sends per block, each waiting 1000 ms. Any
                // reply other than ACK or CAN, or no reply at all, just causes a resend.
                while (retry++ < 10 && !ok)
                {
                    stream.Write(pkt, 0, pkt.Length);
                    stream.Flush();

                    byte resp;
                    if (TryReadByte(stream, 1000, out resp))
                    {
                        if (resp == ACK) ok = true;
                        else if (resp == CAN) { callback?.Invoke(-1, "接收方取消"); return -1; }
                        // NAK 继续重传
                    }
                }
                // After a block is acknowledged, the callback gets an integer percent with a null
                // message, e.g. 33, 66 and 100 for three blocks.
                if (!ok) { callback?.Invoke(-2, $"第 {blk} 包重试超限"); return -2; }

                // 3. 进度回调
                callback?.Invoke(blk * 100 / totalPack, null);
            }

            // 4. 发送 EOT（10 秒超时）
            for (int i = 0; i < 10; i++)
            {
                stream.WriteByte(EOT);
                if (TryReadByte(stream, 1000, out byte b) && b == ACK)
                {
                    callback?.Invoke(100, "完成");
                    return 0;
                }
            }
            return -2;
        }

        /// <summary>
        /// 支持 进度条 + 取消令牌 的阻塞重载
        /// </summary>
        public static int XModem1KSend(System.IO.Stream stream,
                               byte[] data,
                               byte padByte,
                               IProgress<int> progress,
                               CancellationToken token)
        {
            int totalPack = (data.Length + 1024 - 1) / 1024;
            byte[] pkt = new byte[1029];
            pkt[0] = STX;

            for (int blk = 1; blk <= totalPack; blk++)
            {
                token.ThrowIfCancellationRequested();

                // 1. 组包 + CRC
                pkt[1] = (byte)blk;
                pkt[2] = (byte)(255 - blk);
                for (int i = 0; i < 1024; i++)
                {
                    int idx = (blk - 1) * 1024 + i;
                    pkt[3 + i] = (byte)(idx < data.Length ? data[idx] : padByte);
                }
                ushort crc = Crc16Xmodem(pkt, 3, 1024);
                pkt[1027] = (byte)(crc >> 8);
                pkt[1028] = (byte)(crc & 0xFF);

                // 2. 发送 & 等 ACK（最多重试 10 次）
                int retry = 0;
                bool ok = false;
                // Only the first send of block 1 waits 3000 ms for a reply; every later attempt
                // waits 300 ms. Cancellation is checked after each attempt and throws
                // OperationCanceledException instead of returning a code.
                while (retry < 10 && !ok)
                {
                    stream.Write(pkt, 0, pkt.Length);

                    // 首包 3 s，后续 300 ms
                    int timeout = (blk == 1 && retry == 0) ? 3000 : 300;

                    byte resp;
                    if (TryReadByte(stream, timeout, out resp))
                    {
                        if (resp == ACK) ok = true;
                        else if (resp == CAN) return -1;
                        // NAK 继续重传
                    }
                    retry++;
                    token.ThrowIfCancellationRequested();
                }
                if (!ok) return -2;

                // 3. 报进度
                progress?.Report(blk * 100 / totalPack);
            }

            // 4. 发送 EOT（最多重试 10 次）
            for (int i = 0; i < 10; i++)
            {
                stream.WriteByte(EOT);
                stream.Flush();
                if (TryReadByte(stream, 1000, out byte b) && b == ACK)
                    return 0;                 // 成功
                token.ThrowIfCancellationRequested();
            }
            return -2;                        // 确认失败
        }
    }
}
