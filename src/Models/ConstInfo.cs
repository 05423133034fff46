/*
 * Protocol constants for talking to a device: single-byte control values, short text commands,
 * label-to-code dictionaries for serial settings, and prebuilt byte frames. The scalars, strings
 * and dictionaries are expression-bodied properties, while the byte arrays are public static
 * fields, so each field is one array instance shared by every caller. Nothing here sends or parses
 * data; other code takes these values and uses them. Most of the frames begin with 2 and end with
 * 3, the values that STX and ETX return.
 */
using System.Collections.Generic;

namespace DraraDor.Models
{
    public static class ConstInfo
    {
        /// <summary>
        /// Expression-bodied read-only properties return the same value on every read and cannot be
        /// assigned, unlike the byte-array fields further down.
        /// </summary>
        public static byte STX => 2;
        public static byte ETX => 3;
        public static byte ACK => 6;
        public static byte NAK => 21;
        public static byte SEQn => 0;
        public static byte VER => 1;
        public static string ReadCurrent => "?";
        public static string ReadFactoryDefault => "^";
        public static string ReadUserDefault => "&";

        /// <summary>
        /// 进入或退出配置模式
        /// </summary>
        public static string EnterExitConfigModeCmd => "P999999";

        /// <summary>
        /// 临时保存设置的指令
        /// </summary>
        public static string TempSaveSettingCmd => "P998999";

        /// <summary>
        /// Like the two commands above, this one and GetSerialNumberCmd are seven characters long
        /// and start with "P".
        /// </summary>
        public static string GetDeviceVersionCmd => "P999904";

        public static string GetSerialNumberCmd => "P999027";

        /// <summary>
        /// Unlike the P commands, this one has six characters and ends with the same character that
        /// ReadCurrent returns.
        /// </summary>
        public static string GetCommTypeCmd => "16403?";

        /// <summary>
        /// Each read builds a new dictionary. A caller's changes to it are not kept, and repeated
        /// lookups allocate each time. Keys must match exactly, including the " bps" suffix:
        /// BaudRateDic["9600 bps"] gives 5, while BaudRateDic["9600"] throws KeyNotFoundException,
        /// which TryGetValue avoids. Four labels share the value 10, so going from a code back to a
        /// label is ambiguous for 10.
        /// </summary>
        public static Dictionary<string, int> BaudRateDic => new Dictionary<string, int>
        {
            ["9600 bps"] = 5,
            ["19200 bps"] = 7,
            ["38400 bps"] = 8,
            ["57600 bps"] = 9,
            ["115200 bps"] = 10,
            ["256000 bps"] = 10,
            ["512000 bps"] = 10,
            ["921600 bps"] = 10
        };

        /// <summary>
        /// The keys are strings, so DataBitsDic["8"] returns 1; an integer key cannot be used.
        /// </summary>
        public static Dictionary<string, int> DataBitsDic => new Dictionary<string, int>
        {
            ["7"] = 0,
            ["8"] = 1
        };

        /// <summary>
        /// The codes are not the bit counts: "2" maps to 0 and "1" maps to 1, so parsing the key
        /// will not give the code.
        /// </summary>
        public static Dictionary<string, int> StopBitsDic => new Dictionary<string, int>
        {
            ["2"] = 0,
            ["1"] = 1,
        };

        /// <summary>
        /// The parentheses are part of each key, so "Odd" alone is not found. The five codes 0 to 4
        /// are all distinct, so a reverse lookup here is unambiguous.
        /// </summary>
        public static Dictionary<string, int> ParityDic => new Dictionary<string, int>
        {
            ["(Odd)"] = 0,
            ["(Space)"] = 1,
            ["(Even)"] = 2,
            ["(Mark)"] = 3,
            ["(None)"] = 4
        };

        /// <summary>
        /// 截图1
        /// </summary>
        public static byte[] WriteComplexGrabImg1 = { 2, 1, 1, 6, 0, 4, 20, 0, 0, 1 };

        /// <summary>
        /// 截图2
        /// </summary>
        public static byte[] WriteComplexGrabImg2 = { 2, 1, 1, 6, 0, 4, 20, 0, 0, 2 };
        /// <summary>
        /// 截图JPG1
        /// </summary>
        public static byte[] WriteComplexGrabImg1JPG = { 0x02, 1, 1, 6, 0, 4, 20, 0, 0, 3 };

        /// <summary>
        /// 截图JPG2
        /// </summary>
        public static byte[] WriteComplexGrabImg2JPG = { 0x02, 1, 1, 6, 0, 4, 20, 0, 0, 4 };

        /// <summary>
        /// 执行截图1
        /// </summary>
        public static byte[] WriteComplexGrabImgrun = { 2, 1, 1, 6, 0, 4, 20, 0, 0, 2, 1, 0x15, 3 };

        /// <summary>
        /// 执行截图JPG2
        /// </summary>
        public static byte[] WriteComplexGrabImgrunJPG = { 0x02, 1, 1, 6, 0, 4, 20, 0, 0, 4, 1, 0x13, 3 };

        /// <summary>
        /// 设置波特率为115200
        /// </summary>
        public static byte[] Baud115200 = { 2, 0, 1, 7, 0, 0, 184, 0, 3, 6, 0, 0, 187, 3 };

        /// <summary>
        /// 读取截图信息
        /// </summary>
        public static byte[] ReadGrabImg = { 2, 1, 1, 6, 0, 4, 20, 0, 1, 0, 0, 23, 3 };

        /// <summary>
        /// 触发命令
        /// </summary>
        public static byte[] trigger = { 2, 1, 1, 5, 0, 4, 17, 0, 0, 1, 17, 3 };

        /// <summary>
        /// 获取当前光Offiset
        /// </summary>
        public static byte[] OutSensorSetting = { 2, 1, 1, 4, 0, 0, 148, 0, 1, 145, 3 };

        /// <summary>
        /// 获取环境光强度
        /// </summary>
        public static byte[] InSensorSetting = { 2, 1, 1, 4, 0, 0, 148, 0, 0, 144, 3 };

        /// <summary>
        /// 获取瞄准器的偏移命令
        /// </summary>
        public static byte[] GetAimmerDecOffset = { 2, 1, 1, 4, 0, 4, 60, 0, 1, 61, 3 };

        /// <summary>
        /// Like every byte array in this class, this is a public, non-readonly field, so any
        /// element write or reassignment is seen by every later user. Clone the array before
        /// changing a buffer. This two-byte array starts with 0x10 and, unlike most frames here,
        /// lacks the leading 2 and trailing 3.
        /// </summary>
        public static byte[] StartUpdate = { 0x10, 0xAA };
        /// <summary>
        /// A 12-byte frame that, like GetDeviceMes, opens with 2 and closes with 3.
        /// </summary>
        public static byte[] BootToApp = { 2, 0, 1, 5, 0, 0, 11, 0, 0, 0, 15, 3 };

        /// <summary>
        /// 获取UID
        /// </summary>
        public static byte[] GetUid = { 2, 1, 1, 4, 0, 0, 74, 0, 0, 78, 3 };

        /// <summary>
        /// 停止扫描截图
        /// </summary>
        public static byte[] StopGrabImage = { 2, 1, 1, 6, 0, 4, 20, 0, 0, 0, 0, 22, 3 };

        /// <summary>
        /// 重启并强制恢复默认设置
        /// </summary>
        public static byte[] RestoreFactory = { 2, 0, 1, 4, 0, 0, 12, 0, 0, 9, 3 };

        /// <summary>
        /// 切换到USB通讯
        /// </summary>
        public static byte[] ToUSB = { 2, 0, 1, 4, 0, 0, 12, 0, 1, 8, 3 };

        /// <summary>
        /// 重启
        /// </summary>
        public static byte[] reset = { 2, 0, 1, 4, 0, 0, 12, 0, 1, 8, 3 };

        /// <summary>
        /// 获取状态标志
        /// </summary>
        public static byte[] E00 = { 2, 1, 1, 4, 0, 14, 0, 0, 0, 10, 3 };

        /// <summary>
        /// 获取错误类型
        /// </summary>
        public static byte[] E02 = { 2, 1, 1, 4, 0, 14, 2, 0, 0, 8, 3 };

        /// <summary>
        /// 用于测试第一个字节是否为触发命令多条的标志
        /// </summary>
        public static byte[] E13 = { 2, 1, 1, 4, 0, 4, 19, 0, 0, 19, 3 };


        /// <summary>
        /// Holds the same single byte as _10 and the first byte of StartUpdate. These are separate
        /// array instances, so compare their contents with SequenceEqual; == on arrays compares
        /// references and returns false here.
        /// </summary>
        public static byte[] startByte = { 0x10 };

        /// <summary>
        /// 获取设备信息
        /// </summary>
        public static byte[] GetDeviceMes = { 2, 0, 1, 5, 0, 0, 79, 0, 0, 0xff, 0xb4, 3 };

        /// <summary>
        /// Same content as startByte, held in its own array instance.
        /// </summary>
        public static byte[] _10 = { 0x10 };

        /// <summary>
        /// HID设置 - 值1
        /// </summary>
        public static byte[] HIDSetting = { 2, 0, 1, 4, 0, 4, 49, 0, 1, 49, 3 };

        /// <summary>
        /// 设置波特率2m
        /// </summary>
        public static byte[] Baud2M = { 2, 0, 1, 7, 0, 0, 184, 0, 0, 0x0a, 0, 0, 180, 3 };

        /// <summary>
        /// 设置波特率921600
        /// </summary>
        public static byte[] Baud921600 = { 2, 0, 1, 7, 0, 0, 184, 0, 0, 0x09, 0, 0, 183, 3 };

        /// <summary>
        /// 设置波特率
        /// </summary>
        public static byte[] Baud57600 = { 2, 0, 1, 7, 0, 0, 184, 0, 0, 5, 0, 0, 187, 3 };

        /// <summary>
        /// 设置波特率
        /// </summary>
        public static byte[] Baud38400 = { 2, 0, 1, 7, 0, 0, 184, 0, 0, 4, 0, 0, 186, 3 };

        /// <summary>
        /// Same length and layout as the other Baud frames; only the setting bytes and the
        /// trailing value before ETX differ.
        /// </summary>
        public static byte[] Baud19200 = { 2, 0, 1, 7, 0, 0, 184, 0, 0, 3, 0, 0, 189, 3 };

        /// <summary>
        /// Differs from Baud19200 only at index 9, which holds 2 instead of 3, and at index 12,
        /// which holds 188 instead of 189.
        /// </summary>
        public static byte[] Baud9600 = { 2, 0, 1, 7, 0, 0, 184, 0, 0, 2, 0, 0, 188, 3 };

        /// <summary>
        ///  设置波特率
        /// </summary>
        public static byte[] Baud512000 = { 2, 0, 1, 7, 0, 0, 184, 0, 0x03, 0x08, 0, 0, 181, 3 };

        /// <summary>
        /// 蜂鸣器设置 - 点亮1个绿灯
        /// </summary>
        public static byte[] BeepVoice = { 0x02, 0, 0x01, 5, 0, 0, 0x91, 0, 0x00, 0x14, 0x81, 0x03 };

        /// <summary>
        /// 电机 设置
        /// </summary>
        public static byte[] MotorSetting = { 2, 0, 1, 4, 0, 4, 51, 0, 1, 51, 3 };

        /// <summary>
        /// 速度 设置HID
        /// </summary>
        public static byte[] HIDSpeedSetting = { 2, 0, 1, 4, 0, 4, 50, 0, 1, 50, 3 };

        /// <summary>
        /// 30s  设置
        /// </summary>
        public static byte[] _30Setting = { 2, 0, 1, 4, 0, 4, 48, 0, 1, 48, 3 };

        /// <summary>
        /// 灯光 设置
        /// </summary>
        public static byte[] LightSetting = { 2, 0, 1, 4, 0, 4, 40, 0, 1, 40, 3 };

        /// <summary>
        /// 获取设置
        /// </summary>
        public static byte[] GetAllSetting = { 2, 0, 1, 4, 0, 4, 18, 0, 1, 18, 3 };

        /// <summary>
        /// 获得条码设置
        /// </summary>
        public static byte[] GetAllCodeSetting = { 2, 0, 1, 4, 0, 4, 32, 0, 5, 36, 3 };

        /// <summary>
        /// 获得单个条码的设置
        /// </summary>
        public static byte[] GetSingleCodeSetting1 ={ 2, 0, 1, 159, 0, 4, 32, 0, 5, 77, 1, 0, 1, 1, 1, 2, 1, 3, 1, 4, 1, 5, 1, 6, 1, 7, 1, 8, 1, 9, 1, 10, 2, 0, 2, 1, 2, 2, 2, 3, 3, 0, 3, 1, 3, 2, 3, 3, 3, 4, 3, 5, 3, 6, 4, 0, 5, 0, 5, 1, 5, 2, 6, 0, 6, 1, 6, 2, 7, 0, 8, 0, 8, 1, 8, 2, 9, 0, 9, 1, 9, 2, 9, 3, 10, 0, 10, 1, 11, 0, 11, 1, 11, 2, 12, 0, 13, 0, 13, 1, 13, 2, 14, 0, 15, 0, 15, 1, 15, 2, 15, 3, 15, 4, 15, 5, 15, 6, 15, 7, 15, 8, 15, 9, 15, 10, 15, 11, 15, 12, 15, 13, 15, 14, 15, 15, 15, 16, 15, 17, 16, 0, 16, 1, 16, 2, 16, 3, 16, 4, 16, 5, 16, 6, 16, 7, 17, 0, 17, 1, 17, 2, 17, 3,243, 3 };





        /// <summary>
        /// 获取设置
        /// </summary>
        public static byte[] GetAreaAimmerOffset = { 2, 1, 1, 4, 0, 4, 60, 0, 1, 61, 3 };



        /// <summary>
        /// The 11-byte frames from here through ClearOemMes all open with 2, 1, 1, 4 and close with
        /// 3; they differ only in the bytes between.
        /// </summary>
        public static byte[] GetQrMasked = { 2, 1, 1, 4, 0, 4, 13, 0, 1, 12, 3 };

        public static byte[] GetCodeDataFormat = { 2, 1, 1, 4, 0, 4, 15, 0, 1, 14, 3 };

        /// <summary>
        /// Shares 148 at index 6 with InSensorSetting, OutSensorSetting and SensorIsMan. These four
        /// differ at index 8 (2 here, against 0, 1 and 8) and at index 9.
        /// </summary>
        public static byte[] GetSensorSetting = { 2, 1, 1, 4, 0, 0, 148, 0, 2, 146, 3 };

        public static byte[] GetDataFormat = { 2, 1, 1, 4, 0, 4, 12, 0, 1, 13, 3 };

        public static byte[] SensorIsMan = { 2, 1, 1, 4, 0, 0, 148, 0, 8, 152, 3 };
        /// <summary>
        /// GetOemMes and ClearOemMes differ only at index 8 (1 against 2) and index 9 (20 against
        /// 23).
        /// </summary>
        public static byte[] GetOemMes = { 2, 1, 1, 4, 0, 4, 21, 0, 1, 20, 3 };
        public static byte[] ClearOemMes = { 2, 1, 1, 4, 0, 4, 21, 0, 2, 23, 3 };

        /// <summary>
        /// Starts with the same run of byte pairs as GetSingleCodeSetting1 but carries more pairs
        /// before its last two bytes. Index 3 (177 against 159), index 9 (86 against 77) and the
        /// byte before the final 3 (211 against 243) also differ. Both arrays are built once, when
        /// the class is initialized.
        /// </summary>
        public static byte[] GetSingleCodeSetting = { 2, 0, 1, 177, 0, 4, 32, 0, 5, 86, 1, 0, 1, 1, 1, 2, 1, 3, 1, 4, 1, 5, 1, 6, 1, 7, 1, 8, 1, 9, 1, 10, 2, 0, 2, 1, 2, 2, 2, 3, 3, 0, 3, 1, 3, 2, 3, 3, 3, 4, 3, 5, 3, 6, 4, 0, 5, 0, 5, 1, 5, 2, 6, 0, 6, 1, 6, 2, 7, 0, 8, 0, 8, 1, 8, 2, 9, 0, 9, 1, 9, 2, 9, 3, 10, 0, 10, 1, 11, 0, 11, 1, 11, 2, 12, 0, 13, 0, 13, 1, 13, 2, 14, 0, 15, 0, 15, 1, 15, 2, 15, 3, 15, 4, 15, 5, 15, 6, 15, 7, 15, 8, 15, 9, 15, 10, 15, 11, 15, 12, 15, 13, 15, 14, 15, 15, 15, 16, 15, 17, 16, 0, 16, 1, 16, 2, 16, 3, 16, 4, 16, 5, 16, 6, 16, 7, 17, 0, 17, 1, 17, 2, 17, 3, 17, 4, 9, 4, 8, 3, 8, 4, 1, 11, 1, 12, 1, 13, 1, 14, 1, 15, 211, 3 };



        /// <summary>
        /// Has neither the leading 2 nor the trailing 3. Its first three bytes, 4, 32, 0, equal
        /// those at indexes 5 to 7 of GetAllCodeSetting.
        /// </summary>
        public static byte[] GetCodeSetting28={ 4,32,0,7,67,51,57,77,73,78,59,67,51,57,77,65,88,59,67,66,82,77,73,78,59,67,66,82,77,65,88,59,68,50,53,77,73,78,59,68,50,53,77,65,88,59,73,50,53,77,73,78,59,73,50,53,77,65,88,59,67,57,51,77,73,78,59,67,57,51,77,65,88,59,67,49,49,77,73,78,59,67,49,49,77,65,88,59,77,83,73,77,73,78,59,77,83,73,77,65,88,59,83,69,67,76,86,76,59,82,68,89,76,86,76,59,71,65,80,83,73,90,59,49,81,90,76,86,76,59,67,51,57,76,86,76,59,49,50,56,76,86,76,59,73,50,53,76,86,76,59,82,83,76,76,86,76,59,67,65,66,69,78,65,59,67,67,67,69,78,65,59,84,51,57,69,78,65,59,84,51,57,69,78,65,59,85,80,67,67,79,77,59,77,50,53,77,73,78,59,77,50,53,77,65,88,59,49,50,56,77,73,78,59,49,50,56,77,65,88,59,73,83,66,69,78,65,59,73,83,83,69,78,65,59,67,51,57,69,78,72,59,69,65,56,65,68,50,59,69,65,56,65,68,53,59,69,49,51,65,68,50,59,69,49,51,65,68,53,59,85,80,65,65,68,50,59,85,80,65,65,68,53,59,85,80,69,65,68,50,59,85,80,69,65,68,53,59,85,80,67,83,85,80,59,65,69,65,68,69,67,59,65,69,65,84,79,80,59,65,69,65,66,79,84,59,65,69,65,76,70,84,59,65,69,65,82,71,84,59 };

        /// <summary>
        /// Index 1 is 0 here, as in RestoreFactory and GetDeviceMes, whereas GetUid and the query
        /// frames above hold 1 there.
        /// </summary>
        public static byte[] GetManufacturer = { 2, 0, 1, 4, 0, 0, 75, 0, 0, 78, 3 };

        /// <summary>
        /// An 11-byte frame with 0 at index 1, laid out like GetAllSetting and MotorSetting, from
        /// which it differs at indexes 6 and 9.
        /// </summary>
        public static byte[] GetOutPutChannel = { 2, 0, 1, 4, 0, 4, 2, 0, 1, 2, 3 };
    }
}
