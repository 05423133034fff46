/*
 * Prints a response frame to the console for debugging: its length and its first 20 and last 10
 * bytes in hex. It then checks the start byte, the end byte and the XOR checksum. It only reports
 * and throws nothing for a malformed frame, though an empty array fails at the first index.
 */
using System;

namespace DraraDor.Utils.Helpers
{
    /// <summary>
    /// TLV调试辅助工具
    /// </summary>
    public class TlvDebugHelper
    {
        /// <summary>
        /// 分析响应数据结构
        /// </summary>
        public static void AnalyzeResponseData(byte[] fullResponse)
        {
            Console.WriteLine("=== 响应数据分析 ===");
            Console.WriteLine($"完整响应长度: {fullResponse.Length} 字节");
            Console.Write("前20字节: ");
            for (int i = 0; i < Math.Min(20, fullResponse.Length); i++)
            {
                Console.Write($"{fullResponse[i]:X2} ");
            }
            Console.WriteLine();

            Console.Write("最后10字节: ");
            // For frames shorter than 30 bytes the two windows overlap, so some bytes are printed
            // twice.
            for (int i = Math.Max(0, fullResponse.Length - 10); i < fullResponse.Length; i++)
            {
                Console.Write($"{fullResponse[i]:X2} ");
            }
            Console.WriteLine();

            // 检查STX
            if (fullResponse[0] != 0x02)
            {
                Console.WriteLine($"错误: STX应为0x02，实际为0x{fullResponse[0]:X2}");
            }

            // 检查ETX
            byte etx = fullResponse[fullResponse.Length - 1];
            if (etx != 0x03)
            {
                Console.WriteLine($"错误: ETX应为0x03，实际为0x{etx:X2}");
            }

            // 验证BCC
            byte calculatedBcc = 0;
            // The XOR covers offset 1 up to the byte before the checksum, leaving out the start
            // byte, the checksum and the end byte. For 02 10 20 30 00 03 it gives 0x10 ^ 0x20 ^
            // 0x30 = 0x00, which matches the received 00.
            for (int i = 1; i < fullResponse.Length - 2; i++)
            {
                calculatedBcc ^= fullResponse[i];
            }
            byte receivedBcc = fullResponse[fullResponse.Length - 2];
            Console.WriteLine($"BCC校验: 计算值=0x{calculatedBcc:X2}, 接收值=0x{receivedBcc:X2}, {(calculatedBcc == receivedBcc ? "通过" : "失败")}");
        }
    }
}
