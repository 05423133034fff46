/*
 * Builds a framed command message byte by byte. BuildMessage takes the sequence number and packs
 * version, length and the CLA/INS/PID/P0 header plus any payload into a data field. It then XORs a
 * check byte over the sequence and data field and wraps everything as STX, sequence, data field,
 * check byte, ETX. The only shared state is the static sequence byte, which ResetSequence writes
 * and GetNextSequence reads.
 */
using System;
using System.Collections.Generic;

namespace DraraDor.Utils.Builder
{
    public class MessageBuilder
    {
        // 控制字符常量
        private const byte STX = 0x02;
        private const byte ETX = 0x03;
        private const byte VER = 0x01;

        // 顺序号（实际应用中应该有顺序号管理机制）
        private static byte _sequence = 0x01;

        /// <summary>
        /// 构建完整的LLC消息
        /// </summary>
        public static byte[] BuildMessage(byte cla, byte ins, byte pid, byte p0, byte[] data = null)
        {
            // GetNextSequence returns the stored value without advancing it, so successive
            // messages carry the same sequence number until ResetSequence sets a new one.
            byte seq = GetNextSequence();
            byte[] dataField = BuildDataField(cla, ins, pid,p0,data);
            byte bcc = CalculateBCC(seq, dataField);

            return CombineMessage(seq, dataField, bcc);
        }

        /// <summary>
        /// 构建数据域
        /// </summary>
        private static byte[] BuildDataField(byte cla,byte ins,byte pid,byte p0, byte[] data)
        {
            int dataLength = data?.Length ?? 0;
            Console.WriteLine($"data:{dataLength}");

            // 数据长度 = CLA + INS + PID + P0 + 数据长度
            ushort dataFieldLength = (ushort)(4 + dataLength);

            List<byte> field = new List<byte>();

            // 版本
            field.Add(VER);

            // 数据长度（小端字节序）
            field.Add((byte)(dataFieldLength & 0xFF));     // 低字节
            field.Add((byte)((dataFieldLength >> 8) & 0xFF)); // 高字节

            // 数据域内容
            field.Add(cla);
            field.Add(ins);
            field.Add(pid);
            field.Add(p0);

            // 数据内容
            if (data != null && data.Length > 0)
            {
                field.AddRange(data);
            }

            return field.ToArray();
        }

        /// <summary>
        /// 计算块校验码
        /// </summary>
        private static byte CalculateBCC(byte seq, byte[] dataField)
        {
            // STX and ETX stay out of the check. With no payload and sequence 0x01, the XOR of
            // 0x01, VER 0x01, 0x04 and 0x00 is 0x04, so the check byte is 0x04 ^ cla ^ ins ^ pid ^
            // p0.
            byte bcc = 0x00;

            // 顺序号与数据域逐字节异或
            bcc ^= seq;

            // 数据域逐字节异或
            foreach (byte b in dataField)
            {
                bcc ^= b;
            }

            return bcc;
        }

        /// <summary>
        /// 组合完整消息
        /// </summary>
        private static byte[] CombineMessage(byte seq, byte[] dataField, byte bcc)
        {
            List<byte> message = new List<byte>();

            // 起始符
            message.Add(STX);

            // 顺序号
            message.Add(seq);

            // 数据域
            message.AddRange(dataField);

            // 块校验码
            message.Add(bcc);

            // 终止符
            message.Add(ETX);

            return message.ToArray();
        }

        /// <summary>
        /// 获取下一个顺序号
        /// </summary>
        private static byte GetNextSequence()
        {
            // 这里直接返回当前顺序号
            return _sequence;
        }

        /// <summary>
        /// 重置顺序号
        /// </summary>
        public static void ResetSequence(byte startSequence = 0x01)
        {
            lock (typeof(MessageBuilder))
            {
                _sequence = startSequence;
            }
        }
    }
}
