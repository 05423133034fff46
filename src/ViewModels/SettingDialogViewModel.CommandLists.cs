/*
 * Static helpers that turn command text into bytes: HexToByte parses one "0x"-prefixed hex value,
 * and EscapeToBytes copies a string as bytes while replacing slash-prefixed control-character
 * names with their byte values.
 */
using System;
using System.Collections.Generic;
using DraraDor.Utils.Mvvm;
using System.Linq;
using Newtonsoft.Json;
using MaterialDesignThemes.Wpf;
using System.Windows;
using DraraDor.Models;

namespace DraraDor.ViewModels
{
    public partial class SettingDialogViewModel : ObservableObject, IDisposable
    {
        static List<string> AllCode = new List<string>();
        static List<string> _28Add = new List<string>();
    /// <summary>
    /// Only text starting with lowercase "0x" is parsed, in base 16 by Convert.ToByte, so "0x1F"
    /// gives 31. Anything else, such as "1F" or "0X1F", gives 0, the same as "0x00". A value above
    /// 0xFF throws OverflowException.
    /// </summary>
    internal static byte HexToByte(string command)
        {
            // 检查command是否以"0x"开头
            if (command.StartsWith("0x"))
            {
                // 按16进制转换
                return Convert.ToByte(command, 16);
            }
            else
            {
                // 非十六进制字符串返回0
                return 0;
            }
        }
    /// <summary>
    /// Names are matched case-insensitively, four characters before three. Other characters are
    /// cast to byte, keeping only the low 8 bits. Example: "a/cr/LF" gives 97, 13, 10. A slash in
    /// either of the last two positions is copied as a plain byte.
    /// </summary>
    internal static byte[] EscapeToBytes(string str)
    {
            // 创建一个字典来存储控制字符的映射
            Dictionary<string, byte> controlDict = new Dictionary<string, byte>{
            {"/NUL", 0}, {"/SOH", 1}, {"/STX", 2}, {"/ETX", 3},
            {"/EOT", 4}, {"/ENQ", 5}, {"/ACK", 6}, {"/BEL", 7},
            {"/BS", 8}, {"/HT", 9}, {"/LF", 10}, {"/VT", 11},
            {"/FF", 12}, {"/CR", 13}, {"/SO", 14}, {"/SI", 15},
            {"/DLE", 16}, {"/DC1", 17}, {"/DC2", 18}, {"/DC3", 19},
            {"/DC4", 20}, {"/NAK", 21}, {"/SYN", 22}, {"/ETB", 23},
            {"/CAN", 24}, {"/EM", 25}, {"/SUB", 26}, {"/ESC", 27},
            {"/FS", 28}, {"/GS", 29}, {"/RS", 30}, {"/US", 31}
        };

            List<byte> resultBytes = new List<byte>();

            for (int i = 0; i < str.Length; i++)
            {

                // 检查是否以'/'开头的控制字符
                if (str[i] == '/' && i + 2 < str.Length)
                {
                    // The four-character try needs a fourth character to exist; "/DC1" matches
                    // here before any three-character name is considered.
                    if (i + 3 < str.Length && controlDict.ContainsKey(str.Substring(i, 4).ToUpper()))
                    {
                        resultBytes.Add(controlDict[str.Substring(i, 4).ToUpper()]);
                        // i skips three more characters, and the loop's increment skips the
                        // fourth.
                        i += 3;
                        continue;
                    }
                    
                    string possibleControl3 = str.Substring(i, 3);
                    // Each three-character candidate is written to the console.
                    Console.WriteLine("possibleControl3:" + possibleControl3);
                    if (controlDict.ContainsKey(possibleControl3.ToUpper()))
                    {
                        resultBytes.Add(controlDict[possibleControl3.ToUpper()]);
                        i += 2; // 跳过剩下的两个字符，因为它们已经是控制字符的一部分
                    }
                    else
                    {
                        resultBytes.Add((byte)str[i]);
                    }
                }
                else
                {
                    resultBytes.Add((byte)str[i]);
                }
            }

            return resultBytes.ToArray();
        }
       
    }
}
