/*
 * Decides whether a firmware string holds a version newer than a target, comparing only its
 * major.minor number.
 */
using System;
using System.Text.RegularExpressions;

namespace DraraDor.Utils.Helpers
{
    public class FirmwareVersionChecker
    {
        /// <summary>
        /// 检查固件版本是否比目标版本更新
        /// </summary>
        public static bool IsFirmwareNewer(string firmware, string targetVersionStr)
        {   
            // 从固件字符串中提取版本号部分
            string pattern = @"V(\d+\.\d+[A-Za-z]*\d*)";
            // For "FW V1.23b4" the capture is "1.23b4", trimmed to "1.23". Against target "1.5"
            // that counts as newer, because Version compares 23 with 5 as numbers. A string with
            // no V-prefixed number, a target that cannot be parsed, or equal versions all give
            // false.
            Match match = Regex.Match(firmware, pattern);
            
            if (!match.Success)
            {
                return false;
            }
            
            string extracted = match.Groups[1].Value;
            
            // 提取可比较的数字部分
            string numberPattern = @"^\d+\.\d+";
            Match numberMatch = Regex.Match(extracted, numberPattern);
            
            if (!numberMatch.Success)
            {
                return false;
            }
            
            // 解析版本号
            if (Version.TryParse(numberMatch.Value, out Version firmwareVersion) &&
                Version.TryParse(targetVersionStr, out Version targetVersion))
            {
                return firmwareVersion > targetVersion;
            }
            
            return false;
        }
    }
}
