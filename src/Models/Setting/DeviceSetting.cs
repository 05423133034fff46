/*
 * Builds and holds every setting item of one scanner. The constructor creates each item through
 * the small Combo, Number, Text and Button helpers. These copy in the Command string, both texts,
 * the option table, the range, the default and the symbology id. Button frames are built once by
 * Frame or AsciiFrame and stored as dash-separated hex through Hex. InitSettingItems must run
 * after construction: it gathers the items into AllSettingItems and exctraSettingItems, attaches
 * OnLanguageChanged to ResourceHelper.LanguageChanged and calls UpdateAllTexts. UpdateAllTexts
 * walks both lists and then eight items named one by one, so any other item is never re-translated
 * by this class.
 */
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    /// <summary>
    /// The constructor fills each property once, except Device, which nothing in this class sets,
    /// and the two item lists, which InitSettingItems fills. The setters are plain auto-properties,
    /// so replacing an item through its setter raises no change notification even though the class
    /// derives from ObservableObject.
    /// </summary>
    public class DeviceSetting : ObservableObject
    {
        #region 构造：创建全部设置项

        /// <summary>
        /// Creates every setting item with what the rest of the code reads from it: Command, the
        /// Chinese and English texts, the options of a combo box (KeyValuePairs keyed by the
        /// Chinese option text, with EnglishTextMap for the English one), ranges, defaults and the
        /// symbology id in Specialdata (0-20, 0xFF for the general items; see
        /// DeviceHelper.GetPreAfter). Command forms: "0xNN" for a config tag item, "GGII" for the
        /// barcode items (written as 04 20 00 04 "GG II 01 value", DeviceHelper.GetSettingFrame), a
        /// six-letter ASCII name for the items read by name (DeviceHelper.ReadSettings.cs), and a dash-separated
        /// hex frame for the buttons that are sent as they are. Texts the code compares with (触发,
        /// 取消, 恢复出厂设置, 设置码开关, 追加前缀 ...) are used exactly: the buttons are dispatched
        /// by their ChineseText (Device.Frames.cs). Name starts as the Chinese text; InitSettingItems then
        /// sets the listed items to the current language.
        /// Buttons that no code sends or reads get no Command.
        /// </summary>
        public DeviceSetting()
        {
            // 动作按钮：命令为原样发送的整帧
            RestoreFactoryDefault = Button(Hex(ConstInfo.RestoreFactory), "恢复出厂设置", "Restore Factory Default");
            // ReSetAndReFactory gets the very same bytes as RestoreFactoryDefault, both taken from
            // ConstInfo.RestoreFactory, so their Command strings are equal. Only the texts and the
            // property tell the two buttons apart. Unlike RestoreFactoryDefault it is in neither
            // item list, so UpdateAllTexts never reaches it.
            ReSetAndReFactory = Button(Hex(ConstInfo.RestoreFactory), "复位并恢复出厂设置", "Reset And Restore Factory Default");
            // ReSet carries whatever frame ConstInfo.reset holds, turned into text by Hex. It is
            // one of the six buttons at the end of exctraSettingItems, together with
            // RestoreFactoryDefault, ToBoot, ToUVC, RestoreUserSetting and SaveUserSetting, so its
            // texts follow language changes.
            ReSet = Button(Hex(ConstInfo.reset), "复位", "Reset");
            // 猜测：代码中没有保存/恢复用户配置的帧，这里沿用 0x0C（重启类）命令的 P0 编号
            RestoreUserSetting = Button(Frame(0x00, 0x00, 0x0C, 0x02), "恢复为用户默认配置", "Restore User Default");
            // Worked frame: Frame(0x00, 0x00, 0x0C, 0x03) gives 02 00 01 04 00 00 0C 00 03. The
            // check byte is 00^01^04^00^00^0C^00^03 = 0x0A, and 03 follows, so Command is
            // "02-00-01-04-00-00-0C-00-03-0A-03". RestoreUserSetting on the line above uses P0
            // 0x02 instead, which turns the check byte into 0x0B. The two frames differ only in
            // those two bytes.
            SaveUserSetting = Button(Frame(0x00, 0x00, 0x0C, 0x03), "保存用户设置", "Save User Settings");
            // HIDRestoreFactoryDefault has a null Command, so no frame text exists for it. It sits
            // in neither item list, so UpdateAllTexts never changes the Chinese Name that Button
            // gave it.
            HIDRestoreFactoryDefault = Button(null, "HID恢复出厂设置", "HID Restore Factory Default");
            // ClearTemplate also has no Command and is also left out of both lists.
            ClearTemplate = Button(null, "清除模版", "Clear Template");
            // 模式切换：0x0B 的数据为目标模式（0 APP、1 BOOT、2 UVC，同 ParseTlvData 的标签 0x00）
            BootToApp = Button(Hex(ConstInfo.BootToApp), "Boot切换至APP模式", "Boot To APP Mode");
            // UVCToApp reuses the ConstInfo.BootToApp bytes, so BootToApp and UVCToApp hold the
            // same Command text and differ only in their texts.
            UVCToApp = Button(Hex(ConstInfo.BootToApp), "UVC切换至APP模式", "UVC To APP Mode");
            // Worked frame for ToBoot: the bytes are 02 00 01 05 00 00 0B 00 00 01. LEN 5 counts
            // CLA, INS, the 00 byte and P0 plus one data byte. The check byte is
            // 00^01^05^00^00^0B^00^00^01 = 0x0E, so Command is
            // "02-00-01-05-00-00-0B-00-00-01-0E-03".
            ToBoot = Button(Frame(0x00, 0x00, 0x0B, 0x00, 0x01), "切换至Boot模式", "Switch To Boot Mode");
            // ToUVC changes only the data byte to 0x02, which moves the check byte from 0x0E to
            // 0x0D, giving "02-00-01-05-00-00-0B-00-00-02-0D-03". ToBoot and ToUVC are both in
            // exctraSettingItems, while BootToApp and UVCToApp are in neither list.
            ToUVC = Button(Frame(0x00, 0x00, 0x0B, 0x00, 0x02), "切换至UVC模式", "Switch To UVC Mode");
            // 条码总开关：ASCII 设置帧（INS 0x20，P0 0x06，"命令+值;"）
            ALL1DC0 = Button(AsciiFrame("ALL1DC0;"), "所有一维码关闭", "Disable All 1D Barcodes");
            // Worked frame for ALL1DC0 on the line above. The eight ASCII bytes 41 4C 4C 31 44 43
            // 30 3B give LEN 4 + 8 = 0x0C. The header bytes after 02 XOR to 0x2E and the record
            // XORs to 0x7C, so the check byte is 0x2E^0x7C = 0x52. ALL1DC1 ends its record with
            // '1' (0x31) in place of '0' (0x30), which flips bit 0 of the check byte to 0x53.
            ALL1DC1 = Button(AsciiFrame("ALL1DC1;"), "所有一维码开启", "Enable All 1D Barcodes");
            // Every record on these six lines is eight characters long, so each frame is 19 bytes:
            // nine header bytes, eight data bytes, the check byte and 03. Changing a record's
            // length changes LEN and the check byte with it, since Frame derives both from the
            // data.
            ALL2DC0 = Button(AsciiFrame("ALL2DC0;"), "所有二维码关闭", "Disable All 2D Barcodes");
            // ALL2DC1 differs from ALL2DC0 in the same way as the 1D pair: the digit before ';' is
            // the only data difference, and the check byte moves by one bit.
            ALL2DC1 = Button(AsciiFrame("ALL2DC1;"), "所有二维码开启", "Enable All 2D Barcodes");
            // None of the six ALL* buttons is placed in AllSettingItems or exctraSettingItems, so
            // UpdateAllTexts leaves their Name at the Chinese text set by Button.
            ALLENA0 = Button(AsciiFrame("ALLENA0;"), "所有条码关闭", "Disable All Barcodes");
            ALLENA1 = Button(AsciiFrame("ALLENA1;"), "所有条码开启", "Enable All Barcodes");
            // 触发/取消、手动模式进出：按中文文本 ChineseText 分派（Device.Frames.cs）
            OtherTriggerSetting = Button(Hex(ConstInfo.trigger), "触发", "Trigger");
            // Worked frame for OtherCancelSetting: Frame(0x01, 0x04, 0x11, 0x00, 0x00) gives 02 01
            // 01 05 00 04 11 00 00 00. The check byte is 01^01^05^00^04^11^00^00^00 = 0x10, so
            // Command is "02-01-01-05-00-04-11-00-00-00-10-03".
            OtherCancelSetting = Button(Frame(0x01, 0x04, 0x11, 0x00, 0x00), "取消", "Cancel");
            // InSensorSetting and OutSensorSetting take their frames from ConstInfo. Both buttons
            // are outside the two item lists.
            InSensorSetting = Button(Hex(ConstInfo.InSensorSetting), "进入手动模式", "Enter Manual Mode");
            OutSensorSetting = Button(Hex(ConstInfo.OutSensorSetting), "退出手动模式", "Exit Manual Mode");
            // Decode has a null Command. Unlike the trigger and cancel buttons above it, its
            // property has no XmlIgnore.
            Decode = Button(null, "解码", "Decode");

            // 通用前后缀（标签 0x0B）
            PrefixSuffix = Combo("0x0B", "前后缀模式", "Prefix/Suffix Mode", 0x83, PrefixSuffixModes, 0xFF);
            // Prefix, Suffix, AddPrefix and AddSuffix all share Command "0x0B" and Specialdata
            // 0xFF, so neither value separates them; only the property and the texts do. The
            // ChineseText "自定义前缀" recurs on the Prefix item of all 21 symbology blocks, where
            // Specialdata 0 to 20 is what makes each one unique.
            Prefix = Text("0x0B", "自定义前缀", "Prefix", 0xFF);
            // Suffix likewise shares "自定义后缀" with every per-symbology Suffix item. Text starts
            // Value, OldValue and DefaultValue as empty strings, so a suffix that is never read
            // from the device stays empty.
            Suffix = Text("0x0B", "自定义后缀", "Suffix", 0xFF);
            // AddPrefix and AddSuffix go into AllSettingItems next to Prefix and Suffix, so all
            // four of these general texts are in the list that is not marked XmlIgnore.
            AddPrefix = Text("0x0B", "追加前缀", "add a prefix", 0xFF);
            AddSuffix = Text("0x0B", "追加后缀", "add a suffix", 0xFF);
            // ExtraSuffixAndPrefix is handled apart from the four texts above. It goes into
            // exctraSettingItems, the list marked XmlIgnore, not into AllSettingItems.
            ExtraSuffixAndPrefix = Text("0x0B", "通用前缀后缀", "General Prefix and Suffix", 0xFF);
            // Worked frame: Frame(0x00, 0x04, 0x0B, 0x00, 0x83) gives 02 00 01 05 00 04 0B 00 00
            // 83. The check byte is 00^01^05^00^04^0B^00^00^83 = 0x88, so Command is
            // "02-00-01-05-00-04-0B-00-00-83-88-03". The data byte 0x83 is the value of the "无"
            // option in PrefixSuffixModes, which is also the value PrefixSuffix starts with.
            ClearSuffixAndPrefix = Button(Frame(0x00, 0x04, 0x0B, 0x00, 0x83), "清除前后缀", "Clear Prefix and Suffix");
            // ClearPrefix, ClearSuffix, AddPre and AddSuf have no Command and appear in neither
            // item list. The same holds for the matching four buttons in every symbology block
            // below.
            ClearPrefix = Button(null, "清除前缀", "Clear Prefix");
            ClearSuffix = Button(null, "清除后缀", "Clear Suffix");
            AddPre = Button(null, "增加前缀", "Add Prefix");
            AddSuf = Button(null, "增加后缀", "Add Suffix");

            // 通用输出格式（04 0C：开关、切除左侧/右侧码字数）
            DataFormat = Combo("0x0C", "数据格式化", "Data Formatting", 0, OnOff, 0xFF);
            // The cut-count items take any int from 0 to short.MaxValue (32767) and start at 0.
            // DataFormat on the line above starts at 0, which is the "关闭" option of OnOff.
            DataFormatHeadRemoveCharsSetting = Number("0x0C", "数据格式化切除左侧码字数", "Data Formatting Cut Left Chars", 0, short.MaxValue, 0, 0xFF);
            // The head and tail counts share Command "0x0C" and Specialdata 0xFF with DataFormat
            // and ExtraDataFormat. The four general format items are therefore told apart by
            // property, not by Command.
            DataFormatTailRemoveCharsSetting = Number("0x0C", "数据格式化切除右侧码字数", "Data Formatting Cut Right Chars", 0, short.MaxValue, 0, 0xFF);
            // ExtraDataFormat opens the third group of exctraSettingItems, after the clear buttons
            // and the extra prefix/suffix texts.
            ExtraDataFormat = Text("0x0C", "通用数据格式化", "General Data Formatting", 0xFF);

            // 按码制的输出格式与前后缀（输出格式 04 0F，前后缀块标签 0x0E）
            // CODE39：条码类型标识 0
            Code39DataFormat = Combo("0x0F", "CODE39输出格式", "Code 39 Output Format", 0, OnOff, 0);
            // Specialdata 0 marks this whole block. However, 0 is also what Combo and Number give
            // every config tag item and barcode item that passes no specialdata. Specialdata alone
            // therefore cannot pick out a Code 39 item; the "0x0F" or "0x0E" Command has to be
            // checked as well.
            Code39DataFormatHeadRemoveCharsSetting = Number("0x0F", "CODE39切除左侧码字数", "Code 39 Cut Left Chars", 0, short.MaxValue, 0, 0);
            Code39DataFormatTailRemoveCharsSetting = Number("0x0F", "CODE39切除右侧码字数", "Code 39 Cut Right Chars", 0, short.MaxValue, 0, 0);
            // Code39ExtraDataFormat goes to exctraSettingItems. The DataFormat, head and tail
            // items of this block go to AllSettingItems.
            Code39ExtraDataFormat = Text("0x0F", "CODE39数据格式化", "Code 39 Data Formatting", 0);
            // Code39PrefixSuffix starts at 0x83, the "无" option, which matches the last data byte
            // of Code39ClearPrefixSuffix below.
            Code39PrefixSuffix = Combo("0x0E", "CODE39前后缀", "Code 39 Prefix/Suffix", 0x83, PrefixSuffixModes, 0);
            Code39Prefix = Text("0x0E", "自定义前缀", "Prefix", 0);
            Code39Suffix = Text("0x0E", "自定义后缀", "Suffix", 0);
            Code39AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 0);
            Code39AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 0);
            // Code39ExtraPrefixSuffix goes to exctraSettingItems. The combo and the four texts
            // above it go to AllSettingItems, in the same order as in this block.
            Code39ExtraPrefixSuffix = Text("0x0E", "CODE39前缀后缀", "Code 39 Prefix and Suffix", 0);
            // Worked frame: Frame(0x01, 0x04, 0x0E, 0x00, 0, 0x83) gives 02 01 01 06 00 04 0E 00
            // 00 00 83. The fixed bytes 01^01^06^00^04^0E^00^00^83 XOR to 0x8F, and XOR with id 0
            // leaves the check byte at 0x8F. Command is "02-01-01-06-00-04-0E-00-00-00-83-8F-03".
            // In every later block the check byte is 0x8F XOR the id.
            Code39ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 0, 0x83), "清除CODE39前后缀", "Clear Code 39 Prefix and Suffix");
            Code39ClearPrefix = Button(null, "清除CODE39前缀", "Clear Code 39 Prefix");
            Code39ClearSuffix = Button(null, "清除CODE39后缀", "Clear Code 39 Suffix");
            Code39AddPre = Button(null, "CODE39增加前缀", "Add Code 39 Prefix");
            Code39AddSuf = Button(null, "CODE39增加后缀", "Add Code 39 Suffix");

            // CODE32：条码类型标识 1
            Code32DataFormat = Combo("0x0F", "CODE32输出格式", "Code 32 Output Format", 0, OnOff, 1);
            // Code 32 gets its own format block with Specialdata 1, even though its barcode switch
            // CODE32 ("0302") lives in the Code 39 group 0x03.
            Code32DataFormatHeadRemoveCharsSetting = Number("0x0F", "CODE32切除左侧码字数", "Code 32 Cut Left Chars", 0, short.MaxValue, 0, 1);
            Code32DataFormatTailRemoveCharsSetting = Number("0x0F", "CODE32切除右侧码字数", "Code 32 Cut Right Chars", 0, short.MaxValue, 0, 1);
            Code32ExtraDataFormat = Text("0x0F", "CODE32数据格式化", "Code 32 Data Formatting", 1);
            Code32PrefixSuffix = Combo("0x0E", "CODE32前后缀", "Code 32 Prefix/Suffix", 0x83, PrefixSuffixModes, 1);
            Code32Prefix = Text("0x0E", "自定义前缀", "Prefix", 1);
            Code32Suffix = Text("0x0E", "自定义后缀", "Suffix", 1);
            Code32AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 1);
            Code32AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 1);
            Code32ExtraPrefixSuffix = Text("0x0E", "CODE32前缀后缀", "Code 32 Prefix and Suffix", 1);
            // With id 1 the check byte is 0x8F^0x01 = 0x8E, giving
            // "02-01-01-06-00-04-0E-00-00-01-83-8E-03".
            Code32ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 1, 0x83), "清除CODE32前后缀", "Clear Code 32 Prefix and Suffix");
            Code32ClearPrefix = Button(null, "清除CODE32前缀", "Clear Code 32 Prefix");
            Code32ClearSuffix = Button(null, "清除CODE32后缀", "Clear Code 32 Suffix");
            Code32AddPre = Button(null, "CODE32增加前缀", "Add Code 32 Prefix");
            Code32AddSuf = Button(null, "CODE32增加后缀", "Add Code 32 Suffix");

            // Code128：条码类型标识 2
            Code128DataFormat = Combo("0x0F", "Code128输出格式", "Code 128 Output Format", 0, OnOff, 2);
            // The head and tail counts here share Command "0x0F" and Specialdata 2 with
            // Code128DataFormat, so these three items differ only by property.
            Code128DataFormatHeadRemoveCharsSetting = Number("0x0F", "Code128切除左侧码字数", "Code 128 Cut Left Chars", 0, short.MaxValue, 0, 2);
            Code128DataFormatTailRemoveCharsSetting = Number("0x0F", "Code128切除右侧码字数", "Code 128 Cut Right Chars", 0, short.MaxValue, 0, 2);
            Code128ExtraDataFormat = Text("0x0F", "Code128数据格式化", "Code 128 Data Formatting", 2);
            Code128PrefixSuffix = Combo("0x0E", "Code128前后缀", "Code 128 Prefix/Suffix", 0x83, PrefixSuffixModes, 2);
            Code128Prefix = Text("0x0E", "自定义前缀", "Prefix", 2);
            Code128Suffix = Text("0x0E", "自定义后缀", "Suffix", 2);
            Code128AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 2);
            Code128AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 2);
            Code128ExtraPrefixSuffix = Text("0x0E", "Code128前缀后缀", "Code 128 Prefix and Suffix", 2);
            // With id 2 the check byte is 0x8F^0x02 = 0x8D, giving
            // "02-01-01-06-00-04-0E-00-00-02-83-8D-03".
            Code128ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 2, 0x83), "清除Code128前后缀", "Clear Code 128 Prefix and Suffix");
            Code128ClearPrefix = Button(null, "清除Code128前缀", "Clear Code 128 Prefix");
            Code128ClearSuffix = Button(null, "清除Code128后缀", "Clear Code 128 Suffix");
            Code128AddPre = Button(null, "Code128增加前缀", "Add Code 128 Prefix");
            Code128AddSuf = Button(null, "Code128增加后缀", "Add Code 128 Suffix");

            // GS1-128：条码类型标识 3
            GS1128DataFormat = Combo("0x0F", "GS1-128输出格式", "GS1-128 Output Format", 0, OnOff, 3);
            // GS1-128 takes id 3, right after Code 128's 2, and AllSettingItems keeps that order
            // for both the format and prefix/suffix groups.
            GS1128DataFormatHeadRemoveCharsSetting = Number("0x0F", "GS1-128切除左侧码字数", "GS1-128 Cut Left Chars", 0, short.MaxValue, 0, 3);
            GS1128DataFormatTailRemoveCharsSetting = Number("0x0F", "GS1-128切除右侧码字数", "GS1-128 Cut Right Chars", 0, short.MaxValue, 0, 3);
            GS1128ExtraDataFormat = Text("0x0F", "GS1-128数据格式化", "GS1-128 Data Formatting", 3);
            GS1128PrefixSuffix = Combo("0x0E", "GS1-128前后缀", "GS1-128 Prefix/Suffix", 0x83, PrefixSuffixModes, 3);
            GS1128Prefix = Text("0x0E", "自定义前缀", "Prefix", 3);
            GS1128Suffix = Text("0x0E", "自定义后缀", "Suffix", 3);
            GS1128AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 3);
            GS1128AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 3);
            GS1128ExtraPrefixSuffix = Text("0x0E", "GS1-128前缀后缀", "GS1-128 Prefix and Suffix", 3);
            // With id 3 the check byte is 0x8F^0x03 = 0x8C, giving
            // "02-01-01-06-00-04-0E-00-00-03-83-8C-03".
            GS1128ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 3, 0x83), "清除GS1-128前后缀", "Clear GS1-128 Prefix and Suffix");
            GS1128ClearPrefix = Button(null, "清除GS1-128前缀", "Clear GS1-128 Prefix");
            GS1128ClearSuffix = Button(null, "清除GS1-128后缀", "Clear GS1-128 Suffix");
            GS1128AddPre = Button(null, "GS1-128增加前缀", "Add GS1-128 Prefix");
            GS1128AddSuf = Button(null, "GS1-128增加后缀", "Add GS1-128 Suffix");

            // UPC-A：条码类型标识 4
            UpcaDataFormat = Combo("0x0F", "UPC-A输出格式", "UPC-A Output Format", 0, OnOff, 4);
            // UPC-A (id 4) opens the run of UPC/EAN ids 4 to 15, which covers the base codes and
            // their 2- and 5-digit add-on variants.
            UpcaDataFormatHeadRemoveCharsSetting = Number("0x0F", "UPC-A切除左侧码字数", "UPC-A Cut Left Chars", 0, short.MaxValue, 0, 4);
            UpcaDataFormatTailRemoveCharsSetting = Number("0x0F", "UPC-A切除右侧码字数", "UPC-A Cut Right Chars", 0, short.MaxValue, 0, 4);
            UpcaExtraDataFormat = Text("0x0F", "UPC-A数据格式化", "UPC-A Data Formatting", 4);
            UpcaPrefixSuffix = Combo("0x0E", "UPC-A前后缀", "UPC-A Prefix/Suffix", 0x83, PrefixSuffixModes, 4);
            UpcaPrefix = Text("0x0E", "自定义前缀", "Prefix", 4);
            UpcaSuffix = Text("0x0E", "自定义后缀", "Suffix", 4);
            UpcaAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 4);
            UpcaAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 4);
            UpcaExtraPrefixSuffix = Text("0x0E", "UPC-A前缀后缀", "UPC-A Prefix and Suffix", 4);
            // With id 4 the check byte is 0x8F^0x04 = 0x8B, giving
            // "02-01-01-06-00-04-0E-00-00-04-83-8B-03".
            UpcaClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 4, 0x83), "清除UPC-A前后缀", "Clear UPC-A Prefix and Suffix");
            UpcaClearPrefix = Button(null, "清除UPC-A前缀", "Clear UPC-A Prefix");
            UpcaClearSuffix = Button(null, "清除UPC-A后缀", "Clear UPC-A Suffix");
            UpcaAddPre = Button(null, "UPC-A增加前缀", "Add UPC-A Prefix");
            UpcaAddSuf = Button(null, "UPC-A增加后缀", "Add UPC-A Suffix");

            // UPC-E：条码类型标识 5
            UpceDataFormat = Combo("0x0F", "UPC-E输出格式", "UPC-E Output Format", 0, OnOff, 5);
            UpceDataFormatHeadRemoveCharsSetting = Number("0x0F", "UPC-E切除左侧码字数", "UPC-E Cut Left Chars", 0, short.MaxValue, 0, 5);
            UpceDataFormatTailRemoveCharsSetting = Number("0x0F", "UPC-E切除右侧码字数", "UPC-E Cut Right Chars", 0, short.MaxValue, 0, 5);
            UpceExtraDataFormat = Text("0x0F", "UPC-E数据格式化", "UPC-E Data Formatting", 5);
            UpcePrefixSuffix = Combo("0x0E", "UPC-E前后缀", "UPC-E Prefix/Suffix", 0x83, PrefixSuffixModes, 5);
            UpcePrefix = Text("0x0E", "自定义前缀", "Prefix", 5);
            UpceSuffix = Text("0x0E", "自定义后缀", "Suffix", 5);
            UpceAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 5);
            UpceAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 5);
            UpceExtraPrefixSuffix = Text("0x0E", "UPC-E前缀后缀", "UPC-E Prefix and Suffix", 5);
            // With id 5 the check byte is 0x8F^0x05 = 0x8A, giving
            // "02-01-01-06-00-04-0E-00-00-05-83-8A-03".
            UpceClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 5, 0x83), "清除UPC-E前后缀", "Clear UPC-E Prefix and Suffix");
            UpceClearPrefix = Button(null, "清除UPC-E前缀", "Clear UPC-E Prefix");
            UpceClearSuffix = Button(null, "清除UPC-E后缀", "Clear UPC-E Suffix");
            UpceAddPre = Button(null, "UPC-E增加前缀", "Add UPC-E Prefix");
            UpceAddSuf = Button(null, "UPC-E增加后缀", "Add UPC-E Suffix");

            // EAN-13：条码类型标识 6
            EAN13DataFormat = Combo("0x0F", "EAN-13输出格式", "EAN-13 Output Format", 0, OnOff, 6);
            EAN13DataFormatHeadRemoveCharsSetting = Number("0x0F", "EAN-13切除左侧码字数", "EAN-13 Cut Left Chars", 0, short.MaxValue, 0, 6);
            EAN13DataFormatTailRemoveCharsSetting = Number("0x0F", "EAN-13切除右侧码字数", "EAN-13 Cut Right Chars", 0, short.MaxValue, 0, 6);
            EAN13ExtraDataFormat = Text("0x0F", "EAN-13数据格式化", "EAN-13 Data Formatting", 6);
            EAN13PrefixSuffix = Combo("0x0E", "EAN-13前后缀", "EAN-13 Prefix/Suffix", 0x83, PrefixSuffixModes, 6);
            EAN13Prefix = Text("0x0E", "自定义前缀", "Prefix", 6);
            EAN13Suffix = Text("0x0E", "自定义后缀", "Suffix", 6);
            EAN13AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 6);
            EAN13AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 6);
            EAN13ExtraPrefixSuffix = Text("0x0E", "EAN-13前缀后缀", "EAN-13 Prefix and Suffix", 6);
            // With id 6 the check byte is 0x8F^0x06 = 0x89, giving
            // "02-01-01-06-00-04-0E-00-00-06-83-89-03".
            EAN13ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 6, 0x83), "清除EAN-13前后缀", "Clear EAN-13 Prefix and Suffix");
            EAN13ClearPrefix = Button(null, "清除EAN-13前缀", "Clear EAN-13 Prefix");
            EAN13ClearSuffix = Button(null, "清除EAN-13后缀", "Clear EAN-13 Suffix");
            EAN13AddPre = Button(null, "EAN-13增加前缀", "Add EAN-13 Prefix");
            EAN13AddSuf = Button(null, "EAN-13增加后缀", "Add EAN-13 Suffix");

            // EAN-8：条码类型标识 7
            EAN8DataFormat = Combo("0x0F", "EAN-8输出格式", "EAN-8 Output Format", 0, OnOff, 7);
            EAN8DataFormatHeadRemoveCharsSetting = Number("0x0F", "EAN-8切除左侧码字数", "EAN-8 Cut Left Chars", 0, short.MaxValue, 0, 7);
            EAN8DataFormatTailRemoveCharsSetting = Number("0x0F", "EAN-8切除右侧码字数", "EAN-8 Cut Right Chars", 0, short.MaxValue, 0, 7);
            EAN8ExtraDataFormat = Text("0x0F", "EAN-8数据格式化", "EAN-8 Data Formatting", 7);
            EAN8PrefixSuffix = Combo("0x0E", "EAN-8前后缀", "EAN-8 Prefix/Suffix", 0x83, PrefixSuffixModes, 7);
            EAN8Prefix = Text("0x0E", "自定义前缀", "Prefix", 7);
            EAN8Suffix = Text("0x0E", "自定义后缀", "Suffix", 7);
            EAN8AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 7);
            EAN8AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 7);
            EAN8ExtraPrefixSuffix = Text("0x0E", "EAN-8前缀后缀", "EAN-8 Prefix and Suffix", 7);
            // With id 7 the check byte is 0x8F^0x07 = 0x88, giving
            // "02-01-01-06-00-04-0E-00-00-07-83-88-03".
            EAN8ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 7, 0x83), "清除EAN-8前后缀", "Clear EAN-8 Prefix and Suffix");
            EAN8ClearPrefix = Button(null, "清除EAN-8前缀", "Clear EAN-8 Prefix");
            EAN8ClearSuffix = Button(null, "清除EAN-8后缀", "Clear EAN-8 Suffix");
            EAN8AddPre = Button(null, "EAN-8增加前缀", "Add EAN-8 Prefix");
            EAN8AddSuf = Button(null, "EAN-8增加后缀", "Add EAN-8 Suffix");

            // EAN-13+2：条码类型标识 8
            EAN132DigitsDataFormat = Combo("0x0F", "EAN-13+2输出格式", "EAN-13+2 Output Format", 0, OnOff, 8);
            // The add-on variants take ids 8 to 15 in pairs, +2 then +5: EAN-13 8/9, EAN-8 10/11,
            // UPC-A 12/13, UPC-E 14/15.
            EAN132DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "EAN-13+2切除左侧码字数", "EAN-13+2 Cut Left Chars", 0, short.MaxValue, 0, 8);
            EAN132DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "EAN-13+2切除右侧码字数", "EAN-13+2 Cut Right Chars", 0, short.MaxValue, 0, 8);
            EAN132DigitsExtraDataFormat = Text("0x0F", "EAN-13+2数据格式化", "EAN-13+2 Data Formatting", 8);
            EAN132DigitsPrefixSuffix = Combo("0x0E", "EAN-13+2前后缀", "EAN-13+2 Prefix/Suffix", 0x83, PrefixSuffixModes, 8);
            EAN132DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 8);
            EAN132DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 8);
            EAN132DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 8);
            EAN132DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 8);
            EAN132DigitsExtraPrefixSuffix = Text("0x0E", "EAN-13+2前缀后缀", "EAN-13+2 Prefix and Suffix", 8);
            // With id 8 the check byte is 0x8F^0x08 = 0x87, giving
            // "02-01-01-06-00-04-0E-00-00-08-83-87-03".
            EAN132DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 8, 0x83), "清除EAN-13+2前后缀", "Clear EAN-13+2 Prefix and Suffix");
            EAN132DigitsClearPrefix = Button(null, "清除EAN-13+2前缀", "Clear EAN-13+2 Prefix");
            EAN132DigitsClearSuffix = Button(null, "清除EAN-13+2后缀", "Clear EAN-13+2 Suffix");
            EAN132DigitsAddPre = Button(null, "EAN-13+2增加前缀", "Add EAN-13+2 Prefix");
            EAN132DigitsAddSuf = Button(null, "EAN-13+2增加后缀", "Add EAN-13+2 Suffix");

            // EAN-13+5：条码类型标识 9
            EAN135DigitsDataFormat = Combo("0x0F", "EAN-13+5输出格式", "EAN-13+5 Output Format", 0, OnOff, 9);
            EAN135DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "EAN-13+5切除左侧码字数", "EAN-13+5 Cut Left Chars", 0, short.MaxValue, 0, 9);
            EAN135DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "EAN-13+5切除右侧码字数", "EAN-13+5 Cut Right Chars", 0, short.MaxValue, 0, 9);
            EAN135DigitsExtraDataFormat = Text("0x0F", "EAN-13+5数据格式化", "EAN-13+5 Data Formatting", 9);
            EAN135DigitsPrefixSuffix = Combo("0x0E", "EAN-13+5前后缀", "EAN-13+5 Prefix/Suffix", 0x83, PrefixSuffixModes, 9);
            EAN135DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 9);
            EAN135DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 9);
            EAN135DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 9);
            EAN135DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 9);
            EAN135DigitsExtraPrefixSuffix = Text("0x0E", "EAN-13+5前缀后缀", "EAN-13+5 Prefix and Suffix", 9);
            // With id 9 the check byte is 0x8F^0x09 = 0x86, giving
            // "02-01-01-06-00-04-0E-00-00-09-83-86-03".
            EAN135DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 9, 0x83), "清除EAN-13+5前后缀", "Clear EAN-13+5 Prefix and Suffix");
            EAN135DigitsClearPrefix = Button(null, "清除EAN-13+5前缀", "Clear EAN-13+5 Prefix");
            EAN135DigitsClearSuffix = Button(null, "清除EAN-13+5后缀", "Clear EAN-13+5 Suffix");
            EAN135DigitsAddPre = Button(null, "EAN-13+5增加前缀", "Add EAN-13+5 Prefix");
            EAN135DigitsAddSuf = Button(null, "EAN-13+5增加后缀", "Add EAN-13+5 Suffix");

            // EAN-8+2：条码类型标识 10
            EAN82DigitsDataFormat = Combo("0x0F", "EAN-8+2输出格式", "EAN-8+2 Output Format", 0, OnOff, 10);
            EAN82DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "EAN-8+2切除左侧码字数", "EAN-8+2 Cut Left Chars", 0, short.MaxValue, 0, 10);
            EAN82DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "EAN-8+2切除右侧码字数", "EAN-8+2 Cut Right Chars", 0, short.MaxValue, 0, 10);
            EAN82DigitsExtraDataFormat = Text("0x0F", "EAN-8+2数据格式化", "EAN-8+2 Data Formatting", 10);
            EAN82DigitsPrefixSuffix = Combo("0x0E", "EAN-8+2前后缀", "EAN-8+2 Prefix/Suffix", 0x83, PrefixSuffixModes, 10);
            EAN82DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 10);
            EAN82DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 10);
            EAN82DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 10);
            EAN82DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 10);
            EAN82DigitsExtraPrefixSuffix = Text("0x0E", "EAN-8+2前缀后缀", "EAN-8+2 Prefix and Suffix", 10);
            // With id 10 (0x0A) the check byte is 0x8F^0x0A = 0x85, giving
            // "02-01-01-06-00-04-0E-00-00-0A-83-85-03".
            EAN82DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 10, 0x83), "清除EAN-8+2前后缀", "Clear EAN-8+2 Prefix and Suffix");
            EAN82DigitsClearPrefix = Button(null, "清除EAN-8+2前缀", "Clear EAN-8+2 Prefix");
            EAN82DigitsClearSuffix = Button(null, "清除EAN-8+2后缀", "Clear EAN-8+2 Suffix");
            EAN82DigitsAddPre = Button(null, "EAN-8+2增加前缀", "Add EAN-8+2 Prefix");
            EAN82DigitsAddSuf = Button(null, "EAN-8+2增加后缀", "Add EAN-8+2 Suffix");

            // EAN-8+5：条码类型标识 11
            EAN85DigitsDataFormat = Combo("0x0F", "EAN-8+5输出格式", "EAN-8+5 Output Format", 0, OnOff, 11);
            EAN85DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "EAN-8+5切除左侧码字数", "EAN-8+5 Cut Left Chars", 0, short.MaxValue, 0, 11);
            EAN85DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "EAN-8+5切除右侧码字数", "EAN-8+5 Cut Right Chars", 0, short.MaxValue, 0, 11);
            EAN85DigitsExtraDataFormat = Text("0x0F", "EAN-8+5数据格式化", "EAN-8+5 Data Formatting", 11);
            EAN85DigitsPrefixSuffix = Combo("0x0E", "EAN-8+5前后缀", "EAN-8+5 Prefix/Suffix", 0x83, PrefixSuffixModes, 11);
            EAN85DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 11);
            EAN85DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 11);
            EAN85DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 11);
            EAN85DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 11);
            EAN85DigitsExtraPrefixSuffix = Text("0x0E", "EAN-8+5前缀后缀", "EAN-8+5 Prefix and Suffix", 11);
            // With id 11 (0x0B) the check byte is 0x8F^0x0B = 0x84, giving
            // "02-01-01-06-00-04-0E-00-00-0B-83-84-03".
            EAN85DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 11, 0x83), "清除EAN-8+5前后缀", "Clear EAN-8+5 Prefix and Suffix");
            EAN85DigitsClearPrefix = Button(null, "清除EAN-8+5前缀", "Clear EAN-8+5 Prefix");
            EAN85DigitsClearSuffix = Button(null, "清除EAN-8+5后缀", "Clear EAN-8+5 Suffix");
            EAN85DigitsAddPre = Button(null, "EAN-8+5增加前缀", "Add EAN-8+5 Prefix");
            EAN85DigitsAddSuf = Button(null, "EAN-8+5增加后缀", "Add EAN-8+5 Suffix");

            // UPC-A+2：条码类型标识 12
            Upca2DigitsDataFormat = Combo("0x0F", "UPC-A+2输出格式", "UPC-A+2 Output Format", 0, OnOff, 12);
            Upca2DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "UPC-A+2切除左侧码字数", "UPC-A+2 Cut Left Chars", 0, short.MaxValue, 0, 12);
            Upca2DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "UPC-A+2切除右侧码字数", "UPC-A+2 Cut Right Chars", 0, short.MaxValue, 0, 12);
            Upca2DigitsExtraDataFormat = Text("0x0F", "UPC-A+2数据格式化", "UPC-A+2 Data Formatting", 12);
            Upca2DigitsPrefixSuffix = Combo("0x0E", "UPC-A+2前后缀", "UPC-A+2 Prefix/Suffix", 0x83, PrefixSuffixModes, 12);
            Upca2DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 12);
            Upca2DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 12);
            Upca2DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 12);
            Upca2DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 12);
            Upca2DigitsExtraPrefixSuffix = Text("0x0E", "UPC-A+2前缀后缀", "UPC-A+2 Prefix and Suffix", 12);
            // With id 12 (0x0C) the check byte is 0x8F^0x0C = 0x83, the same value as the data
            // byte before it: "02-01-01-06-00-04-0E-00-00-0C-83-83-03".
            Upca2DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 12, 0x83), "清除UPC-A+2前后缀", "Clear UPC-A+2 Prefix and Suffix");
            Upca2DigitsClearPrefix = Button(null, "清除UPC-A+2前缀", "Clear UPC-A+2 Prefix");
            Upca2DigitsClearSuffix = Button(null, "清除UPC-A+2后缀", "Clear UPC-A+2 Suffix");
            Upca2DigitsAddPre = Button(null, "UPC-A+2增加前缀", "Add UPC-A+2 Prefix");
            Upca2DigitsAddSuf = Button(null, "UPC-A+2增加后缀", "Add UPC-A+2 Suffix");

            // UPC-A+5：条码类型标识 13
            Upca5DigitsDataFormat = Combo("0x0F", "UPC-A+5输出格式", "UPC-A+5 Output Format", 0, OnOff, 13);
            Upca5DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "UPC-A+5切除左侧码字数", "UPC-A+5 Cut Left Chars", 0, short.MaxValue, 0, 13);
            Upca5DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "UPC-A+5切除右侧码字数", "UPC-A+5 Cut Right Chars", 0, short.MaxValue, 0, 13);
            Upca5DigitsExtraDataFormat = Text("0x0F", "UPC-A+5数据格式化", "UPC-A+5 Data Formatting", 13);
            Upca5DigitsPrefixSuffix = Combo("0x0E", "UPC-A+5前后缀", "UPC-A+5 Prefix/Suffix", 0x83, PrefixSuffixModes, 13);
            Upca5DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 13);
            Upca5DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 13);
            Upca5DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 13);
            Upca5DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 13);
            Upca5DigitsExtraPrefixSuffix = Text("0x0E", "UPC-A+5前缀后缀", "UPC-A+5 Prefix and Suffix", 13);
            // With id 13 (0x0D) the check byte is 0x8F^0x0D = 0x82, giving
            // "02-01-01-06-00-04-0E-00-00-0D-83-82-03".
            Upca5DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 13, 0x83), "清除UPC-A+5前后缀", "Clear UPC-A+5 Prefix and Suffix");
            Upca5DigitsClearPrefix = Button(null, "清除UPC-A+5前缀", "Clear UPC-A+5 Prefix");
            Upca5DigitsClearSuffix = Button(null, "清除UPC-A+5后缀", "Clear UPC-A+5 Suffix");
            Upca5DigitsAddPre = Button(null, "UPC-A+5增加前缀", "Add UPC-A+5 Prefix");
            Upca5DigitsAddSuf = Button(null, "UPC-A+5增加后缀", "Add UPC-A+5 Suffix");

            // UPC-E+2：条码类型标识 14
            Upce2DigitsDataFormat = Combo("0x0F", "UPC-E+2输出格式", "UPC-E+2 Output Format", 0, OnOff, 14);
            Upce2DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "UPC-E+2切除左侧码字数", "UPC-E+2 Cut Left Chars", 0, short.MaxValue, 0, 14);
            Upce2DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "UPC-E+2切除右侧码字数", "UPC-E+2 Cut Right Chars", 0, short.MaxValue, 0, 14);
            Upce2DigitsExtraDataFormat = Text("0x0F", "UPC-E+2数据格式化", "UPC-E+2 Data Formatting", 14);
            Upce2DigitsPrefixSuffix = Combo("0x0E", "UPC-E+2前后缀", "UPC-E+2 Prefix/Suffix", 0x83, PrefixSuffixModes, 14);
            Upce2DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 14);
            Upce2DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 14);
            Upce2DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 14);
            Upce2DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 14);
            Upce2DigitsExtraPrefixSuffix = Text("0x0E", "UPC-E+2前缀后缀", "UPC-E+2 Prefix and Suffix", 14);
            // With id 14 (0x0E) the check byte is 0x8F^0x0E = 0x81, giving
            // "02-01-01-06-00-04-0E-00-00-0E-83-81-03".
            Upce2DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 14, 0x83), "清除UPC-E+2前后缀", "Clear UPC-E+2 Prefix and Suffix");
            Upce2DigitsClearPrefix = Button(null, "清除UPC-E+2前缀", "Clear UPC-E+2 Prefix");
            Upce2DigitsClearSuffix = Button(null, "清除UPC-E+2后缀", "Clear UPC-E+2 Suffix");
            Upce2DigitsAddPre = Button(null, "UPC-E+2增加前缀", "Add UPC-E+2 Prefix");
            Upce2DigitsAddSuf = Button(null, "UPC-E+2增加后缀", "Add UPC-E+2 Suffix");

            // UPC-E+5：条码类型标识 15
            Upce5DigitsDataFormat = Combo("0x0F", "UPC-E+5输出格式", "UPC-E+5 Output Format", 0, OnOff, 15);
            Upce5DigitsDataFormatHeadRemoveCharsSetting = Number("0x0F", "UPC-E+5切除左侧码字数", "UPC-E+5 Cut Left Chars", 0, short.MaxValue, 0, 15);
            Upce5DigitsDataFormatTailRemoveCharsSetting = Number("0x0F", "UPC-E+5切除右侧码字数", "UPC-E+5 Cut Right Chars", 0, short.MaxValue, 0, 15);
            Upce5DigitsExtraDataFormat = Text("0x0F", "UPC-E+5数据格式化", "UPC-E+5 Data Formatting", 15);
            Upce5DigitsPrefixSuffix = Combo("0x0E", "UPC-E+5前后缀", "UPC-E+5 Prefix/Suffix", 0x83, PrefixSuffixModes, 15);
            Upce5DigitsPrefix = Text("0x0E", "自定义前缀", "Prefix", 15);
            Upce5DigitsSuffix = Text("0x0E", "自定义后缀", "Suffix", 15);
            Upce5DigitsAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 15);
            Upce5DigitsAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 15);
            Upce5DigitsExtraPrefixSuffix = Text("0x0E", "UPC-E+5前缀后缀", "UPC-E+5 Prefix and Suffix", 15);
            // With id 15 (0x0F) the check byte is 0x8F^0x0F = 0x80, giving
            // "02-01-01-06-00-04-0E-00-00-0F-83-80-03".
            Upce5DigitsClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 15, 0x83), "清除UPC-E+5前后缀", "Clear UPC-E+5 Prefix and Suffix");
            Upce5DigitsClearPrefix = Button(null, "清除UPC-E+5前缀", "Clear UPC-E+5 Prefix");
            Upce5DigitsClearSuffix = Button(null, "清除UPC-E+5后缀", "Clear UPC-E+5 Suffix");
            Upce5DigitsAddPre = Button(null, "UPC-E+5增加前缀", "Add UPC-E+5 Prefix");
            Upce5DigitsAddSuf = Button(null, "UPC-E+5增加后缀", "Add UPC-E+5 Suffix");

            // Code93：条码类型标识 16
            Code93DataFormat = Combo("0x0F", "Code93输出格式", "Code 93 Output Format", 0, OnOff, 16);
            // Code 93 is id 16 here. This format block is separate from the barcode switch CODE93
            // ("0400") and from the number CODE93Blank ("C93BLK").
            Code93DataFormatHeadRemoveCharsSetting = Number("0x0F", "Code93切除左侧码字数", "Code 93 Cut Left Chars", 0, short.MaxValue, 0, 16);
            Code93DataFormatTailRemoveCharsSetting = Number("0x0F", "Code93切除右侧码字数", "Code 93 Cut Right Chars", 0, short.MaxValue, 0, 16);
            Code93ExtraDataFormat = Text("0x0F", "Code93数据格式化", "Code 93 Data Formatting", 16);
            Code93PrefixSuffix = Combo("0x0E", "Code93前后缀", "Code 93 Prefix/Suffix", 0x83, PrefixSuffixModes, 16);
            Code93Prefix = Text("0x0E", "自定义前缀", "Prefix", 16);
            Code93Suffix = Text("0x0E", "自定义后缀", "Suffix", 16);
            Code93AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 16);
            Code93AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 16);
            Code93ExtraPrefixSuffix = Text("0x0E", "Code93前缀后缀", "Code 93 Prefix and Suffix", 16);
            // Id 16 (0x10) is the first id with bit 4 set, so the check byte jumps to 0x8F^0x10 =
            // 0x9F, giving "02-01-01-06-00-04-0E-00-00-10-83-9F-03".
            Code93ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 16, 0x83), "清除Code93前后缀", "Clear Code 93 Prefix and Suffix");
            Code93ClearPrefix = Button(null, "清除Code93前缀", "Clear Code 93 Prefix");
            Code93ClearSuffix = Button(null, "清除Code93后缀", "Clear Code 93 Suffix");
            Code93AddPre = Button(null, "Code93增加前缀", "Add Code 93 Prefix");
            Code93AddSuf = Button(null, "Code93增加后缀", "Add Code 93 Suffix");

            // 交叉25码：条码类型标识 17
            I25DataFormat = Combo("0x0F", "交叉25码输出格式", "Interleaved 2 of 5 Output Format", 0, OnOff, 17);
            // Interleaved 2 of 5 is id 17 here. Its length pair and security level are the
            // ASCII-name items I25MIN, I25MAX and I25LVL.
            I25DataFormatHeadRemoveCharsSetting = Number("0x0F", "交叉25码切除左侧码字数", "Interleaved 2 of 5 Cut Left Chars", 0, short.MaxValue, 0, 17);
            I25DataFormatTailRemoveCharsSetting = Number("0x0F", "交叉25码切除右侧码字数", "Interleaved 2 of 5 Cut Right Chars", 0, short.MaxValue, 0, 17);
            I25ExtraDataFormat = Text("0x0F", "交叉25码数据格式化", "Interleaved 2 of 5 Data Formatting", 17);
            I25PrefixSuffix = Combo("0x0E", "交叉25码前后缀", "Interleaved 2 of 5 Prefix/Suffix", 0x83, PrefixSuffixModes, 17);
            I25Prefix = Text("0x0E", "自定义前缀", "Prefix", 17);
            I25Suffix = Text("0x0E", "自定义后缀", "Suffix", 17);
            I25AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 17);
            I25AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 17);
            I25ExtraPrefixSuffix = Text("0x0E", "交叉25码前缀后缀", "Interleaved 2 of 5 Prefix and Suffix", 17);
            // With id 17 (0x11) the check byte is 0x8F^0x11 = 0x9E, giving
            // "02-01-01-06-00-04-0E-00-00-11-83-9E-03".
            I25ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 17, 0x83), "清除交叉25码前后缀", "Clear Interleaved 2 of 5 Prefix and Suffix");
            I25ClearPrefix = Button(null, "清除交叉25码前缀", "Clear Interleaved 2 of 5 Prefix");
            I25ClearSuffix = Button(null, "清除交叉25码后缀", "Clear Interleaved 2 of 5 Suffix");
            I25AddPre = Button(null, "交叉25码增加前缀", "Add Interleaved 2 of 5 Prefix");
            I25AddSuf = Button(null, "交叉25码增加后缀", "Add Interleaved 2 of 5 Suffix");

            // QR：条码类型标识 18
            QRDataFormat = Combo("0x0F", "QR输出格式", "QR Output Format", 0, OnOff, 18);
            // QR, DM and PDF417 take ids 18, 19 and 20, the last three. The general items use
            // 0xFF, outside the 0 to 20 range.
            QRDataFormatHeadRemoveCharsSetting = Number("0x0F", "QR切除左侧码字数", "QR Cut Left Chars", 0, short.MaxValue, 0, 18);
            QRDataFormatTailRemoveCharsSetting = Number("0x0F", "QR切除右侧码字数", "QR Cut Right Chars", 0, short.MaxValue, 0, 18);
            QRExtraDataFormat = Text("0x0F", "QR数据格式化", "QR Data Formatting", 18);
            QRPrefixSuffix = Combo("0x0E", "QR前后缀", "QR Prefix/Suffix", 0x83, PrefixSuffixModes, 18);
            QRPrefix = Text("0x0E", "自定义前缀", "Prefix", 18);
            QRSuffix = Text("0x0E", "自定义后缀", "Suffix", 18);
            QRAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 18);
            QRAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 18);
            QRExtraPrefixSuffix = Text("0x0E", "QR前缀后缀", "QR Prefix and Suffix", 18);
            // With id 18 (0x12) the check byte is 0x8F^0x12 = 0x9D, giving
            // "02-01-01-06-00-04-0E-00-00-12-83-9D-03".
            QRClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 18, 0x83), "清除QR前后缀", "Clear QR Prefix and Suffix");
            QRClearPrefix = Button(null, "清除QR前缀", "Clear QR Prefix");
            QRClearSuffix = Button(null, "清除QR后缀", "Clear QR Suffix");
            QRAddPre = Button(null, "QR增加前缀", "Add QR Prefix");
            QRAddSuf = Button(null, "QR增加后缀", "Add QR Suffix");

            // DM：条码类型标识 19
            DMDataFormat = Combo("0x0F", "DM输出格式", "Data Matrix Output Format", 0, OnOff, 19);
            DMDataFormatHeadRemoveCharsSetting = Number("0x0F", "DM切除左侧码字数", "Data Matrix Cut Left Chars", 0, short.MaxValue, 0, 19);
            DMDataFormatTailRemoveCharsSetting = Number("0x0F", "DM切除右侧码字数", "Data Matrix Cut Right Chars", 0, short.MaxValue, 0, 19);
            DMExtraDataFormat = Text("0x0F", "DM数据格式化", "Data Matrix Data Formatting", 19);
            DMPrefixSuffix = Combo("0x0E", "DM前后缀", "Data Matrix Prefix/Suffix", 0x83, PrefixSuffixModes, 19);
            DMPrefix = Text("0x0E", "自定义前缀", "Prefix", 19);
            DMSuffix = Text("0x0E", "自定义后缀", "Suffix", 19);
            DMAddPrefix = Text("0x0E", "追加前缀", "add a prefix", 19);
            DMAddSuffix = Text("0x0E", "追加后缀", "add a suffix", 19);
            DMExtraPrefixSuffix = Text("0x0E", "DM前缀后缀", "Data Matrix Prefix and Suffix", 19);
            // With id 19 (0x13) the check byte is 0x8F^0x13 = 0x9C, giving
            // "02-01-01-06-00-04-0E-00-00-13-83-9C-03".
            DMClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 19, 0x83), "清除DM前后缀", "Clear Data Matrix Prefix and Suffix");
            DMClearPrefix = Button(null, "清除DM前缀", "Clear Data Matrix Prefix");
            DMClearSuffix = Button(null, "清除DM后缀", "Clear Data Matrix Suffix");
            DMAddPre = Button(null, "DM增加前缀", "Add Data Matrix Prefix");
            DMAddSuf = Button(null, "DM增加后缀", "Add Data Matrix Suffix");

            // PDF417：条码类型标识 20
            PDF417DataFormat = Combo("0x0F", "PDF417输出格式", "PDF417 Output Format", 0, OnOff, 20);
            // PDF417 has the highest id, 20 (0x14), so the Specialdata values used in this class
            // are 0 to 20 and 0xFF.
            PDF417DataFormatHeadRemoveCharsSetting = Number("0x0F", "PDF417切除左侧码字数", "PDF417 Cut Left Chars", 0, short.MaxValue, 0, 20);
            PDF417DataFormatTailRemoveCharsSetting = Number("0x0F", "PDF417切除右侧码字数", "PDF417 Cut Right Chars", 0, short.MaxValue, 0, 20);
            PDF417ExtraDataFormat = Text("0x0F", "PDF417数据格式化", "PDF417 Data Formatting", 20);
            PDF417PrefixSuffix = Combo("0x0E", "PDF417前后缀", "PDF417 Prefix/Suffix", 0x83, PrefixSuffixModes, 20);
            PDF417Prefix = Text("0x0E", "自定义前缀", "Prefix", 20);
            PDF417Suffix = Text("0x0E", "自定义后缀", "Suffix", 20);
            PDF417AddPrefix = Text("0x0E", "追加前缀", "add a prefix", 20);
            PDF417AddSuffix = Text("0x0E", "追加后缀", "add a suffix", 20);
            PDF417ExtraPrefixSuffix = Text("0x0E", "PDF417前缀后缀", "PDF417 Prefix and Suffix", 20);
            // With id 20 (0x14) the check byte is 0x8F^0x14 = 0x9B, giving
            // "02-01-01-06-00-04-0E-00-00-14-83-9B-03".
            PDF417ClearPrefixSuffix = Button(Frame(0x01, 0x04, 0x0E, 0x00, 20, 0x83), "清除PDF417前后缀", "Clear PDF417 Prefix and Suffix");
            PDF417ClearPrefix = Button(null, "清除PDF417前缀", "Clear PDF417 Prefix");
            PDF417ClearSuffix = Button(null, "清除PDF417后缀", "Clear PDF417 Suffix");
            PDF417AddPre = Button(null, "PDF417增加前缀", "Add PDF417 Prefix");
            PDF417AddSuf = Button(null, "PDF417增加后缀", "Add PDF417 Suffix");
            // 配置标签项（"0xNN"，GetAllSetting 的 TLV 标签）
            CodeSwitch = Combo("0x01", "设置码开关", "Setting Code", 0, OnOff);
            // OutputChannel starts at 0x00, the "USB键盘" option. Its option values are not
            // contiguous (0x00, 0x01, 0x02, 0x12, 0x22, 0x32), so a value cannot serve as an index
            // into the option list.
            OutputChannel = Combo("0x02", "解码结果输出", "Output Channel", 0x00, OutputChannels);
            // BackLight and the other single-byte numbers in this group accept 0 to 255
            // (byte.MaxValue) and start at 0.
            BackLight = Number("0x03", "背景亮度判断阈值", "Backlight Threshold", 0, byte.MaxValue, 0);
            BeepVolume = Number("0x04", "提示音量", "Beep Volume", 0, byte.MaxValue, 0);
            // StartVoice, QrIdentifyVoice and QrSettingVoice share Command "0x05", so the three
            // values sit under one tag and only the property tells them apart.
            StartVoice = Combo("0x05", "启动音", "Startup Beep", 0, OnOff);
            QrIdentifyVoice = Combo("0x05", "识别成功提示音", "Good Read Beep", 0, OnOff);
            QrSettingVoice = Combo("0x05", "配置成功提示音", "Good Set Beep", 0, OnOff);
            // ModeSet starts at 0, the "连续模式" option. TriggerModes has five entries with values 0,
            // 2, 3, 6 and 8, so a value outside those has no option text in KeyValuePairs.
            ModeSet = Combo("0x06", "触发模式", "Trigger Mode", 0, TriggerModes);
            // InverseColorRecognition, like most switches here, uses OnOff: 0 is "关闭" and 1 is
            // "开启".
            InverseColorRecognition = Combo("0x07", "反色识别开关", "Inverse Color Recognition", 0, OnOff);
            // "0x08" 与 "40" 是 NumberSettingItem.ToString 认得的命令
            TimeOutSet = Number("0x08", "全局解码超时时间(*100ms)", "Global Decoding Timeout(*100ms)", 0, byte.MaxValue, 0);
            TimeOutSetData1 = Number("40", "单次解码超时时间(*100ms)", "Once Decoding Timeout(*100ms)", 0, byte.MaxValue, 0);
            // LEDBlinkTimer accepts 0 to 255. Its texts give no unit, unlike the two timeouts
            // above, whose texts state units of 100 ms.
            LEDBlinkTimer = Number("0x09", "LED闪烁时长", "LED Blink Time", 0, byte.MaxValue, 0);
            InfoOutputSet = Combo("0x0A", "开机信息输出", "Power On Info Out Set", 0, OnOff);
            // The three serial items share Command "0x11". The baud rate starts at 2, which is the
            // "9600 bps" entry; the values run from 2 to 10, with 7 absent.
            SerialPortBaudRateSetting = Combo("0x11", "波特率", "Baud Rate", 2, BaudRates);
            // In StopBits, value 0 is the "2位" entry and 1 is the "1位" entry, so the starting
            // value 0 selects two stop bits.
            SerialPortStopBitsSetting = Combo("0x11", "停止位", "Stop Bits", 0, StopBits);
            // The parity starts at 0, which in Parities is "奇校验" (odd); "无校验" is 4.
            SerialPortParitySetting = Combo("0x11", "校验位", "Check Bits", 0, Parities);
            // LengthOutputData0 to LengthOutputData3 share Command "0x21". Items 0 and 2 are OnOff
            // switches, 1 and 3 are Modes01 choices, and all four start at 0.
            LengthOutputData0 = Combo("0x21", "条码长度输出", "Barcode Length Prefix", 0, OnOff);
            LengthOutputData1 = Combo("0x21", "字节高低位", "Endianess", 0, Modes01);
            LengthOutputData2 = Combo("0x21", "输出CRC校验", "CRC Check Suffix", 0, OnOff);
            LengthOutputData3 = Combo("0x21", "CRC校验格式", "CRC Checksum Format", 0, Modes01);
            // ContinuousInterval, Sensitive and FocLight are plain 0 to 255 numbers, each under
            // its own tag.
            ContinuousInterval = Number("0x22", "每次读码间隔时间", "Continuous Reading Interval", 0, byte.MaxValue, 0);
            Sensitive = Number("0x25", "传感器灵敏度", "Sensitivity", 0, byte.MaxValue, 0);
            FocLight = Number("0x27", "自动模式下补光灯开关状态", "Fill Light In Auto Mode", 0, byte.MaxValue, 0);
            AutoBrightPloyCfg = Combo("0x28", "曝光补光策略", "Exposure And Fill Light Policy", 0, Modes01);
            // "2900" 与 "2901" 是 NumberSettingItem.ToString 认得的命令（标签 0x29 的第 2、3 字节）
            PowMode = Combo("0x29", "功耗模式", "Pow Mode", 0, PowModes);
            // SleepTime and DecodeMode are both 0 to 255 numbers that start at 0. PowMode above
            // starts at 0, the "正常模式" entry of PowModes.
            SleepTime = Number("2900", "sleep模式间隔时间(*100ms)", "Sleep Interval Time(*100ms)", 0, byte.MaxValue, 0);
            DecodeMode = Number("2901", "解码模式", "Decode Mode", 0, byte.MaxValue, 0);
            NGsw = Combo("0x2C", "NG输出音", "NG Output Beep", 0, OnOff);
            // HidKeyBoard and CodePage share Command "0x31". HidKeyBoard starts at 1, the "美国英语"
            // entry, not at 0 like CodePage, whose 0 is "Windows-1250".
            HidKeyBoard = Combo("0x31", "HID键盘配置", "Keyboard Country", 1, KeyboardLayouts);
            CodePage = Combo("0x31", "Code Page", "Code Page", 0, CodePages);
            // HidPolling and Motor are 0 to 255 numbers listed in AllSettingItems.
            HidPolling = Number("0x32", "强制轮询", "HID Polling", 0, byte.MaxValue, 0);
            Motor = Number("0x33", "红色激光电机控制", "Red Laser Motor", 0, byte.MaxValue, 0);
            LumColor = Combo("0x35", "对距除噪", "Lum Color", 0, OnOff);
            KeyboardCharConvert = Combo("0x37", "键盘字符转换", "Keyboard Char Convert", 0, OnOff);
            KeyboardControlChar = Combo("0x39", "控制字符", "Keyboard Control Char", 0, OnOff);
            // GSOutput ("0x3A") and UartGSOutput ("0x3B") are separate switches. GS1Output among
            // the barcode items ("1102") is a third item with its own Command.
            GSOutput = Combo("0x3A", "GS1输出开关", "GS1 Output Switch", 0, OnOff);
            UartGSOutput = Combo("0x3B", "串口GS1输出开关", "UART GS1 Output Switch", 0, OnOff);
            // AreaDecAimmerOffsetX and AreaDecAimmerOffsetY share Command "0x3C". They are the
            // only items in this class with a negative lower bound: -1000 to 1000, starting at 0.
            AreaDecAimmerOffsetX = Number("0x3C", "瞄准中心点X偏差", "Aimer Offset X", -1000, 1000, 0);
            AreaDecAimmerOffsetY = Number("0x3C", "瞄准中心点Y偏差", "Aimer Offset Y", -1000, 1000, 0);
            // OEMmes is a text item with Specialdata 0xFF and Command "0x15", kept in
            // AllSettingItems.
            OEMmes = Text("0x15", "自定义OEM代码", "Custom OEM Info", 0xFF);
            HidOverride = Combo("0x2E", "HID Override串口", "HID Override Serial Port", 0, OnOff);
            // DFM_EN ("0x40") and DFM_Switch ("0x41") are separate OnOff items. AllSettingItems
            // lists DFM_Switch before DFM_EN.
            DFM_EN = Combo("0x40", "报文识别使能", "DFM Enable", 0, OnOff);
            DFM_Switch = Combo("0x41", "报文识别开关", "DFM Switch", 0, OnOff);
            // The four template texts share Command "0x43" and Specialdata 0xFF. The property, or
            // its "模版N" text, is the only thing that tells DFM0 to DFM3 apart.
            DFM0 = Text("0x43", "模版0", "Template 0", 0xFF);
            DFM1 = Text("0x43", "模版1", "Template 1", 0xFF);
            DFM2 = Text("0x43", "模版2", "Template 2", 0xFF);
            DFM3 = Text("0x43", "模版3", "Template 3", 0xFF);
            // OCR is under tag "0xF1". OCRTemplate and OCRScanDirection below share "0xF0", and
            // both use Modes01.
            OCR = Combo("0xF1", "OCR开关", "OCR", 0, OnOff);
            OCRTemplate = Combo("0xF0", "OCR模版", "OCR Template", 0, Modes01);
            OCRScanDirection = Combo("0xF0", "OCR扫描方向", "OCR Scan Direction", 0, Modes01);

            // 条码参数（"GGII"，与 ConstInfo.GetSingleCodeSetting 的 (组, 项) 对一致）
            UPC_A = Combo("0100", "UPC-A", "UPC-A", 0, OnOff);
            // The four-character barcode Commands read as group then item in hex: "0101" is group
            // 0x01, item 0x01. Group 0x01 runs through items 00 to 0F without a gap, from UPC_A to
            // UPCE1syschar.
            UPC_E = Combo("0101", "UPC-E", "UPC-E", 0, OnOff);
            UPC_E1 = Combo("0102", "UPC-E1", "UPC-E1", 0, OnOff);
            EAN8_JAN8 = Combo("0103", "EAN-8/JAN-8", "EAN-8/JAN-8", 0, OnOff);
            EAN13_JAN13 = Combo("0104", "EAN-13/JAN-13", "EAN-13/JAN-13", 0, OnOff);
            ISBN = Combo("0105", "ISBN", "ISBN", 0, OnOff);
            UPC_A_Check = Combo("0106", "UPC-A校验位", "UPC-A Check Digit", 0, OnOff);
            UPC_E_Check = Combo("0107", "UPC-E校验位", "UPC-E Check Digit", 0, OnOff);
            UPC_E1_Check = Combo("0108", "UPC-E1校验位", "UPC-E1 Check Digit", 0, OnOff);
            UPCEANJANextend = Combo("0109", "UPC/EAN/JAN扩展码", "UPC/EAN/JAN Extend", 0, OnOff);
            // "010A" is item 0x0A (10) of group 0x01; the letters in these Commands are hex
            // digits.
            UPCEANJANsup = Combo("010A", "UPC/EAN/JAN补充码", "UPC/EAN/JAN Supplemental", 0, OnOff);
            UPCEToUPCA = Combo("010B", "UPC-E转UPC-A", "UPC-E To UPC-A", 0, OnOff);
            UPCE1ToUPCA = Combo("010C", "UPC-E1转UPC-A", "UPC-E1 To UPC-A", 0, OnOff);
            UPCAsyschar = Combo("010D", "UPC-A系统字符", "UPC-A System Character", 0, OnOff);
            UPCEsyschar = Combo("010E", "UPC-E系统字符", "UPC-E System Character", 0, OnOff);
            UPCE1syschar = Combo("010F", "UPC-E1系统字符", "UPC-E1 System Character", 0, OnOff);
            // Group 0x02 holds items 00 to 03. CODE128 here is a barcode switch, separate from the
            // Code128 format block, which uses Specialdata 2 under "0x0F" and "0x0E".
            CODE128 = Combo("0200", "Code 128", "Code 128", 0, OnOff);
            GS1_128 = Combo("0201", "GS1-128", "GS1-128", 0, OnOff);
            GS1_128output = Combo("0202", "GS1-128输出", "GS1-128 Output", 0, OnOff);
            CODE128_outout = Combo("0203", "Code 128输出", "Code 128 Output", 0, OnOff);
            // Group 0x03 covers Code 39 and Code 32 together in items 00 to 06, with CODE32 at
            // "0302".
            CODE39 = Combo("0300", "Code 39", "Code 39", 0, OnOff);
            CODE39_Trioptic = Combo("0301", "Trioptic Code 39", "Trioptic Code 39", 0, OnOff);
            CODE32 = Combo("0302", "Code 32", "Code 32", 0, OnOff);
            CODE32Prefix = Combo("0303", "Code 32前缀字符", "Code 32 Prefix Character", 0, OnOff);
            CODE39_Check = Combo("0304", "Code 39校验", "Code 39 Check", 0, OnOff);
            CODE39_OutputCheck = Combo("0305", "Code 39输出校验位", "Code 39 Output Check Digit", 0, OnOff);
            CODE39_Ascii = Combo("0306", "Code 39全ASCII", "Code 39 Full ASCII", 0, OnOff);
            CODE93 = Combo("0400", "Code 93", "Code 93", 0, OnOff);
            CODE11 = Combo("0500", "Code 11", "Code 11", 0, OnOff);
            CODE11_Check = Combo("0501", "Code 11校验", "Code 11 Check", 0, OnOff);
            CODE11_Output_Check = Combo("0502", "Code 11输出校验位", "Code 11 Output Check Digit", 0, OnOff);
            I25 = Combo("0600", "交叉25码", "Interleaved 2 of 5", 0, OnOff);
            I25Check = Combo("0601", "交叉25码校验", "Interleaved 2 of 5 Check", 0, OnOff);
            I25OutputCheck = Combo("0602", "交叉25码输出校验位", "Interleaved 2 of 5 Output Check Digit", 0, OnOff);
            D25 = Combo("0700", "D25", "Discrete 2 of 5", 0, OnOff);
            CODABAR = Combo("0800", "Codabar", "Codabar", 0, OnOff);
            Codabar_notis = Combo("0801", "Codabar起止符", "Codabar Start/Stop", 0, OnOff);
            Codabar_char = Combo("0802", "Codabar字符", "Codabar Characters", 0, OnOff);
            Codabar_check = Combo("0803", "Codabar校验", "Codabar Check", 0, OnOff);
            Codabar_output_check = Combo("0804", "Codabar输出校验位", "Codabar Output Check Digit", 0, OnOff);
            MSI = Combo("0900", "MSI", "MSI", 0, OnOff);
            MSICheckDegit = Combo("0901", "MSI校验位", "MSI Check Digit", 0, OnOff);
            MSIOutputCheck = Combo("0902", "MSI输出校验位", "MSI Output Check Digit", 0, OnOff);
            // MSIAlgorithm, and C25Length in group 0x0A, use Modes01.
            // OneDimensionalGlobalMaxLength is a Number. Every other four-character item on these
            // lines is an OnOff combo.
            MSIAlgorithm = Combo("0903", "MSI校验算法", "MSI Check Algorithm", 0, Modes01);
            MSICheck = Combo("0904", "MSI校验", "MSI Check", 0, OnOff);
            C25 = Combo("0A00", "C25", "Chinese 2 of 5", 0, OnOff);
            C25Length = Combo("0A01", "C25长度", "Chinese 2 of 5 Length", 0, Modes01);
            M25 = Combo("0B00", "M25", "Matrix 2 of 5", 0, OnOff);
            M25Check = Combo("0B01", "M25校验", "Matrix 2 of 5 Check", 0, OnOff);
            M25OutputCheck = Combo("0B02", "M25输出校验位", "Matrix 2 of 5 Output Check Digit", 0, OnOff);
            K35 = Combo("0C00", "K35", "Korea 3 of 5", 0, OnOff);
            GS1_DATABAR_OMNI = Combo("0D00", "GS1 DataBar全向", "GS1 DataBar Omnidirectional", 0, OnOff);
            GS1_DATABAR_Limited = Combo("0D01", "GS1 DataBar限制式", "GS1 DataBar Limited", 0, OnOff);
            GS1_DATABAR_Expanded = Combo("0D02", "GS1 DataBar扩展式", "GS1 DataBar Expanded", 0, OnOff);
            // OneDimensionalGlobalMaxLength is the only Number among the four-character barcode
            // items: 0 to 255, starting at 0.
            OneDimensionalGlobalMaxLength = Number("0E00", "一维码全局最大长度", "1D Global Max Length", 0, byte.MaxValue, 0);
            // Group 0x0F runs from "0F00" to "0F11", eighteen items without a gap. The inverse and
            // FNC1 switches come at the end rather than next to their symbology.
            PDF417 = Combo("0F00", "PDF417", "PDF417", 0, OnOff);
            MicroPDF417 = Combo("0F01", "Micro PDF417", "Micro PDF417", 0, OnOff);
            DM = Combo("0F02", "Data Matrix", "Data Matrix", 0, OnOff);
            GS1_DM = Combo("0F03", "GS1 Data Matrix", "GS1 Data Matrix", 0, OnOff);
            Maxicode = Combo("0F04", "MaxiCode", "MaxiCode", 0, OnOff);
            QR = Combo("0F05", "QR码", "QR Code", 0, OnOff);
            GS1_QR = Combo("0F06", "GS1 QR码", "GS1 QR Code", 0, OnOff);
            MicroQR = Combo("0F07", "Micro QR码", "Micro QR Code", 0, OnOff);
            Aztec = Combo("0F08", "Aztec码", "Aztec", 0, OnOff);
            HanXin = Combo("0F09", "汉信码", "Han Xin", 0, OnOff);
            GridMatrix = Combo("0F0A", "网格矩阵码", "Grid Matrix", 0, OnOff);
            AztecInverse = Combo("0F0B", "Aztec码反色", "Aztec Inverse", 0, OnOff);
            GMInverse = Combo("0F0C", "网格矩阵码反色", "Grid Matrix Inverse", 0, OnOff);
            HanXinInverse = Combo("0F0D", "汉信码反色", "Han Xin Inverse", 0, OnOff);
            DMInverse = Combo("0F0E", "Data Matrix反色", "Data Matrix Inverse", 0, OnOff);
            GS1_QR_FNC1 = Combo("0F0F", "GS1 QR码FNC1", "GS1 QR Code FNC1", 0, OnOff);
            GS1_DM_FNC1 = Combo("0F10", "GS1 Data Matrix FNC1", "GS1 Data Matrix FNC1", 0, OnOff);
            GS1_AZ_FNC1 = Combo("0F11", "GS1 Aztec FNC1", "GS1 Aztec FNC1", 0, OnOff);
            // Group 0x10 holds the eight postal switches, items 00 to 07.
            Mailmark = Combo("1000", "Mailmark", "Mailmark", 0, OnOff);
            US_Postnet = Combo("1001", "美国Postnet", "US Postnet", 0, OnOff);
            US_Planet = Combo("1002", "美国Planet", "US Planet", 0, OnOff);
            UK_Postal = Combo("1003", "英国邮政码", "UK Postal", 0, OnOff);
            USPS_4CB = Combo("1004", "USPS 4CB", "USPS 4CB", 0, OnOff);
            Japan_Postal = Combo("1005", "日本邮政码", "Japan Postal", 0, OnOff);
            Australia_Post = Combo("1006", "澳大利亚邮政码", "Australia Post", 0, OnOff);
            KIX_CODE = Combo("1007", "KIX码", "KIX Code", 0, OnOff);
            // Group 0x11 uses items 00, 01, 02 and 04 here; no item 03 is built.
            AIMID = Combo("1100", "AIM ID输出", "AIM ID Output", 0, OnOff);
            OneDimensionalInverse = Combo("1101", "一维码反色解码", "1D Inverse Decoding", 0, OnOff);
            GS1Output = Combo("1102", "GS1输出格式", "GS1 Output Format", 0, OnOff);
            // Every four-character barcode item from "0100" through "1104" is placed in
            // AllSettingItems.
            CodeID = Combo("1104", "条码ID", "Code ID", 0, OnOff);

            // 按 ASCII 名读写的项（六个字符的命令，见 ConstInfo.GetCodeSetting28 与 DeviceHelper.ReadSettings.cs）
            CODE39MinLenSetting = Number("C39MIN", "CODE39最小长度", "Code 39 Min Length", 1, byte.MaxValue, 1);
            // The min/max length pairs all accept 1 to 255. The Min item starts at 1 and the Max
            // item at 255, so a fresh pair spans the whole range. Each Command here is exactly six
            // ASCII characters.
            CODE39MaxLenSetting = Number("C39MAX", "CODE39最大长度", "Code 39 Max Length", 1, byte.MaxValue, byte.MaxValue);
            CODABARMinLenSetting = Number("CBRMIN", "CODABAR最小长度", "Codabar Min Length", 1, byte.MaxValue, 1);
            CODABARMaxLenSetting = Number("CBRMAX", "CODABAR最大长度", "Codabar Max Length", 1, byte.MaxValue, byte.MaxValue);
            D25MinLenSetting = Number("D25MIN", "D25最小长度", "D25 Min Length", 1, byte.MaxValue, 1);
            D25MaxLenSetting = Number("D25MAX", "D25最大长度", "D25 Max Length", 1, byte.MaxValue, byte.MaxValue);
            I25MinLenSetting = Number("I25MIN", "I25最小长度", "I25 Min Length", 1, byte.MaxValue, 1);
            I25MaxLenSetting = Number("I25MAX", "I25最大长度", "I25 Max Length", 1, byte.MaxValue, byte.MaxValue);
            CODE93MinLenSetting = Number("C93MIN", "CODE93最小长度", "Code 93 Min Length", 1, byte.MaxValue, 1);
            CODE93MaxLenSetting = Number("C93MAX", "CODE93最大长度", "Code 93 Max Length", 1, byte.MaxValue, byte.MaxValue);
            CODE11MinLenSetting = Number("C11MIN", "CODE11最小长度", "Code 11 Min Length", 1, byte.MaxValue, 1);
            CODE11MaxLenSetting = Number("C11MAX", "CODE11最大长度", "Code 11 Max Length", 1, byte.MaxValue, byte.MaxValue);
            MSIMinLenSetting = Number("MSIMIN", "MSI最小长度", "MSI Min Length", 1, byte.MaxValue, 1);
            MSIMaxLenSetting = Number("MSIMAX", "MSI最大长度", "MSI Max Length", 1, byte.MaxValue, byte.MaxValue);
            // The four global levels and the four per-symbology levels below use Levels (0 to 3)
            // and start at 0, the "等级0" entry.
            SafeLevel = Combo("SECLVL", "安全等级", "Security Level", 0, Levels);
            RedundanceLevel = Combo("RDYLVL", "反复读取等级", "Redundancy Level", 0, Levels);
            CharacterGapSize = Combo("GAPSIZ", "字符间隙差等级", "Character Gap Level", 0, Levels);
            BarcodeBlankLevel = Combo("1QZLVL", "条码空白等级", "Quiet Zone Level", 0, Levels);
            CODE39SafeLevel = Combo("C39LVL", "CODE39安全等级", "Code 39 Security Level", 0, Levels);
            CODE128SafeLevel = Combo("128LVL", "CODE128安全等级", "Code 128 Security Level", 0, Levels);
            I25SafeLevel = Combo("I25LVL", "I25安全等级", "I25 Security Level", 0, Levels);
            GS1_DATABAR_Limited_Safe_Level = Combo("RSLLVL", "GS1 DataBar Limited安全等级", "GS1 DataBar Limited Security Level", 0, Levels);
            // The composite switches CC_AB, CC_C, TLC_39, UCC_EANCode128 and UPCCOM are OnOff
            // items listed together in AllSettingItems.
            CC_AB = Combo("CABENA", "CC-A/B复合码", "CC-A/B Composite", 0, OnOff);
            CC_C = Combo("CCCENA", "CC-C复合码", "CC-C Composite", 0, OnOff);
            TLC_39 = Combo("T39ENA", "TLC-39复合码", "TLC-39 Composite", 0, OnOff);
            // 猜测：GetCodeSetting28 在此位置重复了 T39ENA，真实名称未知
            UCC_EANCode128 = Combo("UCCENA", "UCC/EAN-128复合码", "UCC/EAN-128 Composite", 0, OnOff);
            UPCCOM = Combo("UPCCOM", "UPC复合码", "UPC Composite", 0, OnOff);
            // The M25 and CODE128 length pairs follow the same 1 to 255 scheme as the pairs above.
            // AllSettingItems lists them after the composite switches.
            M25MinLenSetting = Number("M25MIN", "M25最小长度", "M25 Min Length", 1, byte.MaxValue, 1);
            M25MaxLenSetting = Number("M25MAX", "M25最大长度", "M25 Max Length", 1, byte.MaxValue, byte.MaxValue);
            CODE128MinLenSetting = Number("128MIN", "CODE128最小长度", "Code 128 Min Length", 1, byte.MaxValue, 1);
            CODE128MaxLenSetting = Number("128MAX", "CODE128最大长度", "Code 128 Max Length", 1, byte.MaxValue, byte.MaxValue);
            // ISSN and ISBN1 are ASCII-name switches, separate from the barcode item ISBN
            // ("0105").
            ISSN = Combo("ISSENA", "ISSN", "ISSN", 0, OnOff);
            ISBN1 = Combo("ISBENA", "ISBN使能", "ISBN Enable", 0, OnOff);
            Code39Safty = Combo("C39ENH", "CODE39增强", "Code 39 Enhanced", 0, OnOff);
            // The eight add-on switches cover EAN-8, EAN-13, UPC-A and UPC-E, each with a 2-digit
            // and a 5-digit Command.
            EAN82bits = Combo("EA8AD2", "EAN-8两位附加码", "EAN-8 2-Digit Add-on", 0, OnOff);
            EAN85bits = Combo("EA8AD5", "EAN-8五位附加码", "EAN-8 5-Digit Add-on", 0, OnOff);
            EAN132bits = Combo("E13AD2", "EAN-13两位附加码", "EAN-13 2-Digit Add-on", 0, OnOff);
            EAN135bits = Combo("E13AD5", "EAN-13五位附加码", "EAN-13 5-Digit Add-on", 0, OnOff);
            UPCA2bits = Combo("UPAAD2", "UPC-A两位附加码", "UPC-A 2-Digit Add-on", 0, OnOff);
            UPCA5bits = Combo("UPAAD5", "UPC-A五位附加码", "UPC-A 5-Digit Add-on", 0, OnOff);
            UPCE2bits = Combo("UPEAD2", "UPC-E两位附加码", "UPC-E 2-Digit Add-on", 0, OnOff);
            UPCE5bits = Combo("UPEAD5", "UPC-E五位附加码", "UPC-E 5-Digit Add-on", 0, OnOff);
            // 这个中文名被 DeviceHelper.ReadSettings.cs 比较，用来同步 UPCEANJANsup
            UPCEANJANsup1 = Combo("UPCSUP", "UPC/EAN/JAN补充条码", "UPC/EAN/JAN Supplemental Code", 0, OnOff);
            // QYDecode is an OnOff item. The four crop factors after it are 0 to 255 numbers that
            // start at 0, listed in AllSettingItems in the order MidRight, MidTop, MidBot,
            // MidLeft.
            QYDecode = Combo("AEADEC", "启用译驱", "Enable Area Decode", 0, OnOff);
            MidTop = Number("AEATOP", "译码小图上裁剪系数", "Decode Crop Top", 0, byte.MaxValue, 0);
            MidBot = Number("AEABOT", "译码小图下裁剪系数", "Decode Crop Bottom", 0, byte.MaxValue, 0);
            MidLeft = Number("AEALFT", "译码小图左裁剪系数", "Decode Crop Left", 0, byte.MaxValue, 0);
            MidRight = Number("AEARGT", "译码小图右裁剪系数", "Decode Crop Right", 0, byte.MaxValue, 0);
            // 以下按固件版本追加查询的项在代码中没有 ASCII 名：ECI 取属性名本身，其余为猜测
            QRCECI = Combo("QRCECI", "QR码ECI模式", "QR ECI Mode", 0, OnOff);
            DMCECI = Combo("DMCECI", "DM码ECI模式", "DM ECI Mode", 0, OnOff);
            AZCECI = Combo("AZCECI", "Aztec码ECI模式", "Aztec ECI Mode", 0, OnOff);
            GMCECI = Combo("GMCECI", "GM码ECI模式", "GM ECI Mode", 0, OnOff);
            HXCECI = Combo("HXCECI", "汉信码ECI模式", "Han Xin ECI Mode", 0, OnOff);
            MAXECI = Combo("MAXECI", "MaxiCode ECI模式", "MaxiCode ECI Mode", 0, OnOff);
            PDFECI = Combo("PDFECI", "PDF417 ECI模式", "PDF417 ECI Mode", 0, OnOff);
            // The four reverse-decoding switches sit together here. AllSettingItems lists them in
            // the order MicroPDF417Reverse, MicroQRReverse, PDF417Reverse, QrReverse.
            QrReverse = Combo("QRCREV", "QR码逆序解码", "QR Reverse Decoding", 0, OnOff);
            MicroQRReverse = Combo("MQRREV", "Micro QR码逆序解码", "Micro QR Reverse Decoding", 0, OnOff);
            PDF417Reverse = Combo("PDFREV", "PDF417码逆序解码", "PDF417 Reverse Decoding", 0, OnOff);
            MicroPDF417Reverse = Combo("MPDREV", "Micro PDF417码逆序解码", "Micro PDF417 Reverse Decoding", 0, OnOff);
            EANATOEAN13 = Combo("EANA13", "EAN码EAN13格式输出", "EAN As EAN-13 Output", 0, OnOff);
            Febraban = Combo("FEBENA", "Febraban模式", "Febraban Mode", 0, OnOff);
            // CODE93Blank is a 0 to 255 number, not an OnOff switch like the items around it.
            CODE93Blank = Number("C93BLK", "CODE93空白区", "Code 93 Blank", 0, byte.MaxValue, 0);
            // The three DotCode items share the "DCC" start in their Commands and come last among
            // the ASCII-name items.
            DC = Combo("DCCENA", "DotCode", "DotCode", 0, OnOff);
            DCReverse = Combo("DCCREV", "DotCode反色", "DotCode Reverse", 0, OnOff);
            DCMirror = Combo("DCCMIR", "DotCode镜像", "DotCode Mirror", 0, OnOff);

            // 传感器参数（CLA 0x00 INS 0x94，由 GetSensor/SetSensor 按型号读写，不走 Command）
            Expo = Number(null, "曝光时间", "Exposure", 0, short.MaxValue, 0);
            // The sensor items have null Commands. Expo, Expo1 and Expo2 share the text "曝光时间",
            // and Gain and Gain2 share "增益" with Gain1, so texts cannot tell them apart. These
            // seven and Lum are in neither list; UpdateAllTexts calls UpdateLanguage on each by
            // name.
            Gain = Number(null, "增益", "Gain", 0, short.MaxValue, 0);
            Expo1 = Number(null, "曝光时间", "Exposure", 0, short.MaxValue, 0);
            // Gain1 is built directly because the Number helper only makes int-bounded
            // NumberSettingItem objects, and this item needs 1.0 to 7.75 as doubles, starting at
            // 1.0. Command and Specialdata are not set here.
            Gain1 = new NumberSettingItemDouble { ChineseText = "增益", EnglishText = "Gain", Name = "增益", Min = 1.0, Max = 7.75, DefaultValue = 1.0, Value = 1.0, OldValue = 1.0 };
            Expo2 = Number(null, "曝光时间", "Exposure", 0, short.MaxValue, 0);
            Gain2 = Number(null, "增益", "Gain", 0, short.MaxValue, 0);
            Lum = Number(null, "亮度", "Brightness", 0, short.MaxValue, 0);
            // ImageRunType is a Combo with no options, so its KeyValuePairs and EnglishTextMap are
            // empty dictionaries. Its value 0 has no option text.
            ImageRunType = Combo(null, "图像运行模式", "Image Run Type", 0);
            // KeyBoardCharDelaySetting accepts 0 to 255 and starts at 0.
            KeyBoardCharDelaySetting = Number(null, "字符输出间隔时间", "Character Output Delay", 0, byte.MaxValue, 0);
        }

        // 选项表：(中文选项文本, 英文选项文本, 设备字节)。中文文本是 KeyValuePairs 的键，英文经 EnglishTextMap 显示
        private static readonly (string Zh, string En, byte Value)[] OnOff = { ("关闭", "Off", 0), ("开启", "On", 1) };

        // 取值含义在代码中无从得知的两值项
        private static readonly (string Zh, string En, byte Value)[] Modes01 = { ("模式0", "Mode 0", 0), ("模式1", "Mode 1", 1) };

        /// <summary>
        /// The option tables are static, so they are filled before any constructor runs and are
        /// shared by all instances. Combo copies them into new dictionaries, so an item's maps
        /// never alias these arrays. Levels gives four steps, values 0 to 3.
        /// </summary>
        private static readonly (string Zh, string En, byte Value)[] Levels =
            { ("等级0", "Level 0", 0), ("等级1", "Level 1", 1), ("等级2", "Level 2", 2), ("等级3", "Level 3", 3) };

        // 前后缀模式：1 仅前缀、2 仅后缀、3 前后缀、0x83 无（DeviceHelper.ReadSettings.cs 标签 0x0B，BarcodeSettingsParser，SettingDialogViewModel.PrefixSuffixAndQrImage.cs）
        private static readonly (string Zh, string En, byte Value)[] PrefixSuffixModes =
            { ("仅前缀", "Prefix Only", 0x01), ("仅后缀", "Suffix Only", 0x02), ("前缀和后缀", "Prefix and Suffix", 0x03), ("无", "None", 0x83) };

        // 输出通道：取值同 ScanSerialPortModel 对 GetOutPutChannel 回复的判断
        private static readonly (string Zh, string En, byte Value)[] OutputChannels =
        {
            ("USB键盘", "USB Keyboard", 0x00), ("串口", "Serial Port", 0x01), ("HID", "USB HID", 0x02),
            ("USB虚拟Com", "USB Virtual COM", 0x12), ("HUB透传", "HUB Transmission", 0x22), ("UARTHID透传", "UART HID Transmission", 0x32)
        };

        // 触发模式：ScanSettingConverter 认得的取值（0 与 8 显示连续读码项，8 另显示感应项，2/3/6 显示读码超时时间）
        private static readonly (string Zh, string En, byte Value)[] TriggerModes =
        {
            ("连续模式", "Continuous", 0), ("触发模式2", "Trigger Mode 2", 2), ("触发模式3", "Trigger Mode 3", 3),
            ("触发模式6", "Trigger Mode 6", 6), ("感应模式", "Sensing", 8)
        };

        // 波特率：0xB8 帧的波特率编号（ConstInfo 的 Baud115200 与其余 Baud* 帧）；键以数字开头，Device.SettingsAndCapture.cs 按空格前的数字设串口
        private static readonly (string Zh, string En, byte Value)[] BaudRates =
        {
            ("9600 bps", "9600 bps", 2), ("19200 bps", "19200 bps", 3), ("38400 bps", "38400 bps", 4), ("57600 bps", "57600 bps", 5),
            ("115200 bps", "115200 bps", 6), ("512000 bps", "512000 bps", 8), ("921600 bps", "921600 bps", 9), ("2000000 bps", "2000000 bps", 10)
        };

        // 停止位与校验位：编号同 ConstInfo.StopBitsDic 与 ConstInfo.ParityDic
        private static readonly (string Zh, string En, byte Value)[] StopBits = { ("2位", "2", 0), ("1位", "1", 1) };

        /// <summary>
        /// Parities values run from 0 to 4. The English texts hold only the choice in parentheses,
        /// for example "(Odd)" for value 0.
        /// </summary>
        private static readonly (string Zh, string En, byte Value)[] Parities =
            { ("奇校验", "(Odd)", 0), ("空格校验", "(Space)", 1), ("偶校验", "(Even)", 2), ("标记校验", "(Mark)", 3), ("无校验", "(None)", 4) };

        // 功耗模式：Device.Frames.cs 把 1 当作低功耗
        private static readonly (string Zh, string En, byte Value)[] PowModes = { ("正常模式", "Normal", 0), ("低功耗模式", "Low Power", 1) };

        // 键盘布局：取值为 DeviceHelper.ReadSettings.cs 读标签 0x31 前 4 字节得到的编号（0 为 09-08，即英国）
        private static readonly (string Zh, string En, byte Value)[] KeyboardLayouts =
        {
            ("英国英语", "English (UK)", 0), ("美国英语", "English (US)", 1), ("比利时法语", "French (Belgium)", 2),
            ("巴西葡萄牙语", "Portuguese (Brazil)", 3), ("加拿大法语", "French (Canada)", 4), ("捷克语", "Czech", 5),
            ("丹麦语", "Danish", 6), ("荷兰语", "Dutch", 7), ("芬兰语", "Finnish", 8), ("法语", "French (France)", 9),
            ("德语", "German", 10), ("希腊语", "Greek", 11), ("匈牙利语", "Hungarian", 12), ("希伯来语", "Hebrew", 13),
            ("意大利语", "Italian", 14), ("日语", "Japanese", 15), ("墨西哥西班牙语", "Spanish (Mexico)", 16),
            ("挪威语", "Norwegian", 17), ("波兰语", "Polish", 18), ("葡萄牙语", "Portuguese (Portugal)", 19),
            ("俄语", "Russian", 20), ("罗马尼亚语", "Romanian", 21), ("西班牙语", "Spanish (Spain)", 22), ("瑞典语", "Swedish", 23),
            ("斯洛伐克语", "Slovak", 24), ("瑞士德语", "German (Switzerland)", 25), ("土耳其语F", "Turkish F", 26), ("土耳其语Q", "Turkish Q", 27)
        };

        // 代码页：标签 0x31 后 2 字节的编号
        private static readonly (string Zh, string En, byte Value)[] CodePages =
        {
            ("Windows-1250", "Windows-1250", 0), ("Windows-1251", "Windows-1251", 1), ("Windows-1252", "Windows-1252", 2),
            ("Windows-1253", "Windows-1253", 3), ("Windows-1254", "Windows-1254", 4), ("Windows-1255", "Windows-1255", 5),
            ("GBK(936)", "GBK(936)", 6), ("UTF-8", "UTF-8", 7)
        };

        /// <summary>
        /// Builds a combo item. KeyValuePairs maps each Chinese option text to its device byte, and
        /// EnglishTextMap maps the same Chinese text to its English one. DefaultValue, Value and
        /// OldValue all start at defaultValue. specialdata is 0 when a call leaves it out, as every
        /// config tag item and barcode item does. Example: the baud rate call yields
        /// KeyValuePairs["9600 bps"] = 2, the starting value.
        /// </summary>
        private static ComboBoxSettingItem Combo(string command, string zh, string en, byte defaultValue,
            (string Zh, string En, byte Value)[] options = null, byte specialdata = 0)
        {
            // A null options table becomes an empty array. ToDictionary then still has a source,
            // and an item such as ImageRunType ends up with empty maps instead of an
            // ArgumentNullException.
            options ??= [];
            // ToDictionary throws ArgumentException on a repeated key, so every Zh text within one
            // option table must be unique. Each call creates fresh dictionaries, and
            // ChineseTextMap always starts empty here.
            return new ComboBoxSettingItem
            {
                Command = command, ChineseText = zh, EnglishText = en, Name = zh,
                KeyValuePairs = options.ToDictionary(o => o.Zh, o => o.Value),
                ChineseTextMap = new Dictionary<string, string>(),
                EnglishTextMap = options.ToDictionary(o => o.Zh, o => o.En),
                DefaultValue = defaultValue, Value = defaultValue, OldValue = defaultValue, Specialdata = specialdata
            };
        }

        /// <summary>
        /// Builds an int-bounded number item. The caller keeps defaultValue within min..max; this
        /// helper copies it as given. Upper bounds passed in this class are byte.MaxValue (255),
        /// short.MaxValue (32767) and 1000 for the aimer offsets.
        /// </summary>
        private static NumberSettingItem Number(string command, string zh, string en, int min, int max, int defaultValue, byte specialdata = 0)
        {
            // Value and OldValue are set in the same initializer as DefaultValue, so all three
            // start equal.
            var item = new NumberSettingItem
            {
                Command = command, ChineseText = zh, EnglishText = en, Name = zh,
                Min = min, Max = max, DefaultValue = defaultValue, Value = defaultValue, OldValue = defaultValue, Specialdata = specialdata
            };
            // 构造时赋初值不算用户修改
            item.IsModified = false;
            return item;
        }

        /// <summary>
        /// Builds a text item. Unlike Combo and Number, specialdata has no default, so each call
        /// states 0xFF or a symbology id from 0 to 20.
        /// </summary>
        private static TextSettingItem Text(string command, string zh, string en, byte specialdata) =>
            new TextSettingItem { Command = command, ChineseText = zh, EnglishText = en, Name = zh, DefaultValue = "", Value = "", OldValue = "", Specialdata = specialdata };

        /// <summary>
        /// Builds a button with only Command, both texts and Name. It sets no value or default, and
        /// a null command is stored as null.
        /// </summary>
        private static ButtonSettingItem Button(string command, string zh, string en) =>
            new ButtonSettingItem { Command = command, ChineseText = zh, EnglishText = en, Name = zh };

        /// <summary>
        /// BitConverter.ToString writes each byte as two uppercase hex digits joined by '-'; for
        /// example { 0x02, 0x0B } becomes "02-0B". An empty array gives an empty string.
        /// </summary>
        private static string Hex(byte[] frame) => BitConverter.ToString(frame);

        /// <summary>
        /// 02 SEQ 01 LEN(2, little-endian) CLA INS 00 P0 data BCC 03, BCC = XOR of SEQ up to the
        /// last data byte; the same layout as MessageBuilder and ConstInfo.
        /// </summary>
        private static string Frame(byte seq, byte cla, byte ins, byte p0, params byte[] data)
        {
            // The list starts with nine bytes: start byte, seq, the fixed 0x01, the low length
            // byte, a fixed 0 high length byte, cla, ins, a fixed 0x00 and p0. The low length byte
            // is 4 + data.Length, which counts CLA, INS, the 0x00 and P0. The (byte) cast keeps
            // only the low eight bits of that sum.
            var frame = new List<byte> { 0x02, seq, 0x01, (byte)(4 + data.Length), 0x00, cla, ins, 0x00, p0 };
            // Data bytes go in as given; the ASCII records from AsciiFrame land here unchanged.
            frame.AddRange(data);
            // Skip(1) leaves out the 0x02 start byte, and the check byte is computed before the
            // 0x03 end byte is added, so neither end marker enters the XOR. Example: seq 00, INS
            // 0x0C, P0 0x03 and no data XOR to 0x0A.
            frame.Add(frame.Skip(1).Aggregate((byte)0, (bcc, b) => (byte)(bcc ^ b)));
            // The end byte follows the check byte, so every frame is 11 bytes plus the data
            // length.
            frame.Add(0x03);
            // The conversion happens here, so each Command holds the finished frame text rather
            // than bytes.
            return Hex(frame.ToArray());
        }

        // ASCII 设置帧：与 SettingDialogViewModel.SettingCodes.cs 的 BuildMessage(0x04, 0x20, 0x00, 0x06, "命令+值;") 相同
        private static string AsciiFrame(string records) => Frame(0x01, 0x04, 0x20, 0x06, Encoding.ASCII.GetBytes(records));

        #endregion

        /// <summary>
        /// Device is not set anywhere in this class, and its XmlIgnore keeps it out of
        /// XmlSerializer output.
        /// </summary>
        [XmlIgnore]
        public Device Device { get; set; }

        /// <summary>
        /// RestoreFactoryDefault is XmlIgnore and sits in exctraSettingItems, which is XmlIgnore as
        /// well.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem RestoreFactoryDefault { get; set; }

        /// <summary>
        /// ClearTemplate carries no XmlIgnore, unlike RestoreFactoryDefault and
        /// HIDRestoreFactoryDefault on either side of it.
        /// </summary>
        public ButtonSettingItem ClearTemplate { get; set; }

        /// <summary>
        /// HIDRestoreFactoryDefault is XmlIgnore; its Command is null.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem HIDRestoreFactoryDefault { get; set; }

        /// <summary>
        /// InSensorSetting and OutSensorSetting are both XmlIgnore and are outside both item lists.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem InSensorSetting { get; set; }

        [XmlIgnore]
        public ButtonSettingItem OutSensorSetting { get; set; }

        /// <summary>
        /// SaveUserSetting is XmlIgnore but RestoreUserSetting below is not, although both are in
        /// exctraSettingItems.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem SaveUserSetting { get; set; }

        public ButtonSettingItem RestoreUserSetting { get; set; }

        /// <summary>
        /// ReSet and ReSetAndReFactory carry no XmlIgnore; only ReSet is in exctraSettingItems.
        /// </summary>
        public ButtonSettingItem ReSet { get; set; }
        public ButtonSettingItem ReSetAndReFactory { get; set; }

        // 清除前缀
        public ButtonSettingItem ClearPrefix { get; set; }

        // 清除后缀
        public ButtonSettingItem ClearSuffix { get; set; }

        // 清除前后缀
        public ButtonSettingItem ClearSuffixAndPrefix { get; set; }

        // 增加 前缀
        public ButtonSettingItem AddPre { get; set; }

        // 增加 后缀
        public ButtonSettingItem AddSuf { get; set; }

        /// <summary>
        /// All four mode-switch buttons are XmlIgnore. ToBoot and ToUVC are in exctraSettingItems;
        /// BootToApp and UVCToApp are in neither list.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem BootToApp { get; set; }

        /// <summary>
        /// UVCToApp holds the same Command text as BootToApp.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem UVCToApp { get; set; }

        [XmlIgnore]
        public ButtonSettingItem ToBoot { get; set; }

        [XmlIgnore]
        public ButtonSettingItem ToUVC { get; set; }

        #region 一维码
        // 1D Global Max Length Setting
        public NumberSettingItem OneDimensionalGlobalMaxLength { get; set; }

        // 1D AIMID Output Setting
        public ComboBoxSettingItem AIMID { get; set; }
            
        /// <summary>
        /// ImageRunType is outside both lists and is updated by name at the end of UpdateAllTexts;
        /// its combo has no options.
        /// </summary>
        public ComboBoxSettingItem ImageRunType { get; set; }

        // 1D Inverse Setting
        public ComboBoxSettingItem OneDimensionalInverse { get; set; }
        
        // GS1 Output
        public ComboBoxSettingItem GS1Output { get; set; }

        /// <summary>
        /// UPC_A ("0100") is the first barcode item in AllSettingItems, and UPC_A_Check follows it.
        /// </summary>
        public ComboBoxSettingItem UPC_A { get; set; }

        /// <summary>
        /// In group 0x01 each check item is its base item plus 6: "0100" to "0106", "0101" to
        /// "0107", "0102" to "0108".
        /// </summary>
        public ComboBoxSettingItem UPC_A_Check { get; set; }

        /// <summary>
        /// UPC_E is "0101"; UPC_E_Check ("0107") follows it in AllSettingItems.
        /// </summary>
        public ComboBoxSettingItem UPC_E { get; set; }

        public ComboBoxSettingItem UPC_E_Check { get; set; }
            
        /// <summary>
        /// UPC_E1 is "0102", paired with UPC_E1_Check ("0108").
        /// </summary>
        public ComboBoxSettingItem UPC_E1 { get; set; }

        public ComboBoxSettingItem UPC_E1_Check { get; set; }

        /// <summary>
        /// UPCEANJANextend ("0109") and UPCEANJANsup ("010A") close the run of group 0x01 items at
        /// the head of AllSettingItems.
        /// </summary>
        public ComboBoxSettingItem UPCEANJANextend { get; set; }
            
        /// <summary>
        /// UPCEANJANsup is "010A". The separate item UPCEANJANsup1 carries the ASCII name "UPCSUP".
        /// </summary>
        public ComboBoxSettingItem UPCEANJANsup { get; set; }

        /// <summary>
        /// UPCEANJANsup1 is listed much further down AllSettingItems than UPCEANJANsup.
        /// </summary>
        public ComboBoxSettingItem UPCEANJANsup1 { get; set; }

        /// <summary>
        /// EAN8_JAN8 ("0103") and EAN13_JAN13 ("0104") sit between UPC_E1 and ISBN in the group
        /// numbering.
        /// </summary>
        public ComboBoxSettingItem EAN8_JAN8 { get; set; }
            
        public ComboBoxSettingItem EAN13_JAN13 { get; set; }

        /// <summary>
        /// ISBN is barcode item "0105"; ISBN1 and ISSN are separate ASCII-name switches.
        /// </summary>
        public ComboBoxSettingItem ISBN { get; set; }
            
        /// <summary>
        /// CODE128 ("0200") is a barcode switch; the Code128 format and prefix items use
        /// Specialdata 2 instead.
        /// </summary>
        public ComboBoxSettingItem CODE128 { get; set; }
            
        public ComboBoxSettingItem CODE128_outout { get; set; }

        /// <summary>
        /// GS1_128 ("0201") and GS1_128output ("0202") are both OnOff and start at 0.
        /// </summary>
        public ComboBoxSettingItem GS1_128 { get; set; }

        public ComboBoxSettingItem GS1_128output { get; set; }

        /// <summary>
        /// CODE39 is item 00 of group 0x03; CODE39_Check and CODE39_OutputCheck are items 04 and
        /// 05.
        /// </summary>
        public ComboBoxSettingItem CODE39 { get; set; }

        public ComboBoxSettingItem CODE39_Check { get; set; }

        public ComboBoxSettingItem CODE39_OutputCheck { get; set; }

        public ComboBoxSettingItem CODE39_Ascii { get; set; }

        /// <summary>
        /// CODE39_Trioptic is "0301", between CODE39 and CODE32.
        /// </summary>
        public ComboBoxSettingItem CODE39_Trioptic { get; set; }

        public ComboBoxSettingItem CODE32 { get; set; }

        /// <summary>
        /// CODE32Prefix ("0303") is an OnOff switch, not a text item.
        /// </summary>
        public ComboBoxSettingItem CODE32Prefix { get; set; }

        public ComboBoxSettingItem CODE93 { get; set; }

        /// <summary>
        /// Group 0x05 for CODE11 has items 00 to 02; its length pair uses C11MIN and C11MAX.
        /// </summary>
        public ComboBoxSettingItem CODE11 { get; set; }
            
        public ComboBoxSettingItem CODE11_Check { get; set; }

        public ComboBoxSettingItem CODE11_Output_Check { get; set; }

        /// <summary>
        /// Group 0x06 holds the I25 switch and two check items; the I25 format block uses id 17.
        /// </summary>
        public ComboBoxSettingItem I25 { get; set; }

        public ComboBoxSettingItem I25Check { get; set; }

        public ComboBoxSettingItem I25OutputCheck { get; set; }

        /// <summary>
        /// D25 is the only item in group 0x07.
        /// </summary>
        public ComboBoxSettingItem D25 { get; set; }

        /// <summary>
        /// Group 0x08 for CODABAR runs from 00 to 04, with the check items last.
        /// </summary>
        public ComboBoxSettingItem CODABAR { get; set; }
            
        public ComboBoxSettingItem Codabar_notis { get; set; }

        public ComboBoxSettingItem Codabar_char { get; set; }

        public ComboBoxSettingItem Codabar_check { get; set; }
            
        public ComboBoxSettingItem Codabar_output_check { get; set; }

        /// <summary>
        /// Group 0x09 for MSI runs from 00 to 04; MSIAlgorithm (03) uses Modes01.
        /// </summary>
        public ComboBoxSettingItem MSI { get; set; }

        public ComboBoxSettingItem MSICheckDegit { get; set; }

        public ComboBoxSettingItem MSIOutputCheck { get; set; }
            
        /// <summary>
        /// MSIAlgorithm is listed near the top of AllSettingItems, right after UPCEANJANsup, away
        /// from the other MSI items.
        /// </summary>
        public ComboBoxSettingItem MSIAlgorithm { get; set; }

        public ComboBoxSettingItem MSICheck { get; set; }
            
        /// <summary>
        /// C25 is "0A00" and C25Length is "0A01"; C25Length uses Modes01.
        /// </summary>
        public ComboBoxSettingItem C25 { get; set; }
            
        public ComboBoxSettingItem C25Length { get; set; }

        /// <summary>
        /// Group 0x0B has the M25 switch and two check items; its length pair is M25MIN and M25MAX.
        /// </summary>
        public ComboBoxSettingItem M25 { get; set; }
            
        public ComboBoxSettingItem M25Check { get; set; }

        public ComboBoxSettingItem M25OutputCheck { get; set; }
            
        /// <summary>
        /// K35 is the only item in group 0x0C.
        /// </summary>
        public ComboBoxSettingItem K35 { get; set; }
            
        /// <summary>
        /// The three GS1 DataBar switches are group 0x0D, items 00 to 02. The Limited one also has
        /// the level item GS1_DATABAR_Limited_Safe_Level ("RSLLVL").
        /// </summary>
        public ComboBoxSettingItem GS1_DATABAR_OMNI { get; set; }

        public ComboBoxSettingItem GS1_DATABAR_Limited { get; set; }
            
        public ComboBoxSettingItem GS1_DATABAR_Expanded { get; set; }

        /// <summary>
        /// PDF417 ("0F00") is the switch; the PDF417 format block with id 20 is separate from it.
        /// </summary>
        public ComboBoxSettingItem PDF417 { get; set; }

        /// <summary>
        /// UPCEToUPCA ("010B") and UPCE1ToUPCA ("010C") are listed in AllSettingItems after
        /// Codabar_output_check, apart from the other group 0x01 items.
        /// </summary>
        public ComboBoxSettingItem UPCEToUPCA { get; set; }

        public ComboBoxSettingItem UPCE1ToUPCA { get; set; }

        /// <summary>
        /// The three system-character switches are "010D" to "010F"; AllSettingItems lists
        /// UPCE1syschar before UPCEsyschar.
        /// </summary>
        public ComboBoxSettingItem UPCAsyschar { get; set; }

        public ComboBoxSettingItem UPCEsyschar { get; set; }
            
        public ComboBoxSettingItem UPCE1syschar { get; set; }

        public ComboBoxSettingItem MicroPDF417 { get; set; }
            
        /// <summary>
        /// DM ("0F02") is a switch; DMInverse is "0F0E", and the DM format block uses id 19.
        /// </summary>
        public ComboBoxSettingItem DM { get; set; }

        public ComboBoxSettingItem DMInverse { get; set; }
            
        /// <summary>
        /// GS1_DM is "0F03"; its FNC1 switch GS1_DM_FNC1 is "0F10".
        /// </summary>
        public ComboBoxSettingItem GS1_DM { get; set; }

        public ComboBoxSettingItem GS1_DM_FNC1 { get; set; }

        /// <summary>
        /// Maxicode is "0F04"; its ECI switch is the ASCII item MAXECI.
        /// </summary>
        public ComboBoxSettingItem Maxicode { get; set; }

        #endregion

        #region 二维码
        // QR code
        public ComboBoxSettingItem QR { get; set; }
        
        /// <summary>
        /// GS1_QR is "0F06"; GS1_QR_FNC1 is "0F0F".
        /// </summary>
        public ComboBoxSettingItem GS1_QR { get; set; }
        
        public ComboBoxSettingItem GS1_QR_FNC1 { get; set; }
        
        /// <summary>
        /// MicroQR is "0F07"; its reverse switch is MicroQRReverse ("MQRREV").
        /// </summary>
        public ComboBoxSettingItem MicroQR { get; set; }

        /// <summary>
        /// Aztec ("0F08") has AztecInverse ("0F0B"), GS1_AZ_FNC1 ("0F11") and the ECI item AZCECI.
        /// </summary>
        public ComboBoxSettingItem Aztec { get; set; }

        public ComboBoxSettingItem GS1_AZ_FNC1 { get; set; }
        
        public ComboBoxSettingItem AztecInverse { get; set; }
        
        /// <summary>
        /// HanXin is "0F09"; HanXinInverse is "0F0D".
        /// </summary>
        public ComboBoxSettingItem HanXin { get; set; }

        public ComboBoxSettingItem HanXinInverse { get; set; }
        
        /// <summary>
        /// GridMatrix is "0F0A"; GMInverse is "0F0C".
        /// </summary>
        public ComboBoxSettingItem GridMatrix { get; set; }
        
        public ComboBoxSettingItem GMInverse { get; set; }
        
        #endregion

        #region 邮码等
        /// <summary>
        /// Mailmark is "1000", the first item of group 0x10.
        /// </summary>
        public ComboBoxSettingItem Mailmark { get; set; }
        
        public ComboBoxSettingItem US_Postnet { get; set; }
    
        public ComboBoxSettingItem US_Planet { get; set; }
        
        public ComboBoxSettingItem UK_Postal { get; set; }
        
        public ComboBoxSettingItem USPS_4CB { get; set; }

        /// <summary>
        /// Japan_Postal is "1005". Australia_Post ("1006") and KIX_CODE ("1007") are declared in
        /// the next region.
        /// </summary>
        public ComboBoxSettingItem Japan_Postal { get; set; }
        #endregion

        #region 规则信息配置

        /// <summary>
        /// Australia_Post
        /// </summary>
        public ComboBoxSettingItem Australia_Post { get; set; }
        
        /// <summary>
        /// KIX_CODE
        /// </summary>
        public ComboBoxSettingItem KIX_CODE { get; set; }


        // CODE39 最小长度设定
        public NumberSettingItem CODE39MinLenSetting { get; set; }

        // CODE39 最大长度设定
        public NumberSettingItem CODE39MaxLenSetting { get; set; }

        // CODE93 最小长度设定
        public NumberSettingItem CODE93MinLenSetting { get; set; }

        // CODE93 最大长度设定
        public NumberSettingItem CODE93MaxLenSetting { get; set; }

        // CODABAR 最小长度设定
        public NumberSettingItem CODABARMinLenSetting { get; set; }

        // CODABAR 最大长度设定
        public NumberSettingItem CODABARMaxLenSetting { get; set; }

        // D25 最小长度设定
        public NumberSettingItem D25MinLenSetting { get; set; }

        // D25 最大长度设定
        public NumberSettingItem D25MaxLenSetting { get; set; }

        // I25 最小长度设定
        public NumberSettingItem I25MinLenSetting { get; set; }

        // I25 最大长度设定
        public NumberSettingItem I25MaxLenSetting { get; set; }

        // CODE11 最小长度设定
        public NumberSettingItem CODE11MinLenSetting { get; set; }

        // CODE11 最大长度设定
        public NumberSettingItem CODE11MaxLenSetting { get; set; }

        // MSI 最小长度设定
        public NumberSettingItem MSIMinLenSetting { get; set; }

        // MSI 最大长度设定
        public NumberSettingItem MSIMaxLenSetting { get; set; }


        // 安全等级设定
        public ComboBoxSettingItem SafeLevel { get; set; }

        // 反复读取等级设定
        public ComboBoxSettingItem RedundanceLevel { get; set; }

        // 字符间隙差等级设定
        public ComboBoxSettingItem CharacterGapSize { get; set; }

        // 条码空白等级设定
        public ComboBoxSettingItem BarcodeBlankLevel { get; set; }
      
        // CODE39 安全等级设定
        public ComboBoxSettingItem CODE39SafeLevel { get; set; }
      
        // CODE128 安全等级设定
        public ComboBoxSettingItem CODE128SafeLevel { get; set; }
      
        // I25 安全等级设定
        public ComboBoxSettingItem I25SafeLevel { get; set; }
       
        // GS1 DATABAR Limited 安全等级设定
        public ComboBoxSettingItem GS1_DATABAR_Limited_Safe_Level { get; set; }
      
        /// <summary>
        /// CC_AB is "CABENA"; like every ASCII-name item built here, it is in AllSettingItems.
        /// </summary>
        public ComboBoxSettingItem CC_AB { get; set; }

        /// <summary>
        /// DC, DCReverse and DCMirror are the three DotCode items, with Commands DCCENA, DCCREV and
        /// DCCMIR.
        /// </summary>
        public ComboBoxSettingItem DC { get; set; }

        public ComboBoxSettingItem DCReverse { get; set; }

        public ComboBoxSettingItem DCMirror { get; set; }

        public ComboBoxSettingItem CC_C { get; set; }

        /// <summary>
        /// TLC_39 is "T39ENA".
        /// </summary>
        public ComboBoxSettingItem TLC_39 { get; set; }

        public ComboBoxSettingItem UCC_EANCode128 { get; set; }

        /// <summary>
        /// ISSN is "ISSENA" and ISBN1 is "ISBENA".
        /// </summary>
        public ComboBoxSettingItem ISSN { get; set; }

        public ComboBoxSettingItem ISBN1 { get; set; }
     
        /// <summary>
        /// Code39Safty is "C39ENH", an OnOff item.
        /// </summary>
        public ComboBoxSettingItem Code39Safty { get; set; }

        // 描边补偿EAN82BIT
        public ComboBoxSettingItem EAN82bits { get; set; }

        // 描边补偿EAN85BIT
        public ComboBoxSettingItem EAN85bits { get; set; }

        // 描边补偿EAN132BIT
        public ComboBoxSettingItem EAN132bits { get; set; }

        // 描边补偿EAN135BIT
        public ComboBoxSettingItem EAN135bits { get; set; }

        // 描边补偿UPCA_2_bit
        public ComboBoxSettingItem UPCA2bits { get; set; }

        // 描边补偿UPCA_5_bit
        public ComboBoxSettingItem UPCA5bits { get; set; }

        // 描边补偿UPCE_2_bit
        public ComboBoxSettingItem UPCE2bits { get; set; }

        // 描边补偿UPCE_5_bit
        public ComboBoxSettingItem UPCE5bits { get; set; }
    
        /// <summary>
        /// Like the seven ECI items below, UPCCOM has a property name equal to its Command.
        /// </summary>
        public ComboBoxSettingItem UPCCOM { get; set; }
      
        //QR码ECI模式
        public ComboBoxSettingItem QRCECI { get; set; }

        //DM码ECI模式
        public ComboBoxSettingItem DMCECI { get; set; }

        //Aztec码ECI模式
        public ComboBoxSettingItem AZCECI { get; set; }

        //GM码ECI模式
        public ComboBoxSettingItem GMCECI { get; set; }

        //HX码ECI模式
        public ComboBoxSettingItem HXCECI { get; set; }

        //MAXI ECI模式
        public ComboBoxSettingItem MAXECI { get; set; }

        //PDF ECI模式
        public ComboBoxSettingItem PDFECI { get; set; }
            
        //启用译驱
        public ComboBoxSettingItem QYDecode { get; set; }

        // 译码小图裁剪上裁剪系数
        public NumberSettingItem MidTop { get; set; }

        // 译码小图裁剪下裁剪系数
        public NumberSettingItem MidBot { get; set; } 
        
        // 译码小图裁剪左裁剪系数
        public NumberSettingItem MidLeft { get; set; }

        // 译码小图裁剪右裁剪系数
        public NumberSettingItem MidRight { get; set; }

        // M25 最小长度设定
        public NumberSettingItem M25MinLenSetting { get; set; }

        // M25 最大长度设定
        public NumberSettingItem M25MaxLenSetting { get; set; }

        // CODE128 最小长度设定
        public NumberSettingItem CODE128MinLenSetting { get; set; }

        // CODE128 最大长度设定
        public NumberSettingItem CODE128MaxLenSetting { get; set; }



        #endregion

        #region 规则信息配置

        //QR码逆序解码
        public ComboBoxSettingItem QrReverse { get; set; }

        //Micro QR码逆序解码
        public ComboBoxSettingItem MicroQRReverse { get; set; }

        //PDF417码逆序解码
        public ComboBoxSettingItem PDF417Reverse { get; set; }

        //Micro PDF417码逆序解码
        public ComboBoxSettingItem MicroPDF417Reverse { get; set; }

        //EAN码EAN13格式输出
        public ComboBoxSettingItem EANATOEAN13 { get; set; }

        //Febraban 模式
        public ComboBoxSettingItem Febraban { get; set; }


        //CODE93 Blank
        public NumberSettingItem CODE93Blank { get; set; }

        #endregion



        //Turn on/off all 1D Barcode Code ID
        public ButtonSettingItem ALL1DC0 { get; set; }

        /// <summary>
        /// None of the six ALL* buttons carries XmlIgnore.
        /// </summary>
        public ButtonSettingItem ALL1DC1 { get; set; }
        //Turn on/off all 2D Barcode Code ID
        public ButtonSettingItem ALL2DC0 { get; set; }

        public ButtonSettingItem ALL2DC1 { get; set; }
        //Turn on/off all EAN System Barcode Code ID

        public ButtonSettingItem ALLENA0 { get; set; }

        public ButtonSettingItem ALLENA1 { get; set; }
        // Serial Port Baud Rate
        public ComboBoxSettingItem SerialPortBaudRateSetting { get; set; }

        /// <summary>
        /// SerialPortStopBitsSetting and SerialPortParitySetting come right after the baud rate,
        /// which is the first entry of AllSettingItems.
        /// </summary>
        public ComboBoxSettingItem SerialPortStopBitsSetting { get; set; }

        public ComboBoxSettingItem SerialPortParitySetting { get; set; }

        /// <summary>
        /// LengthOutputData0 is the first of four items under "0x21"; they follow the serial items
        /// in AllSettingItems.
        /// </summary>
        public ComboBoxSettingItem LengthOutputData0 { get; set; }

        public ComboBoxSettingItem LengthOutputData1 { get; set; }

        public ComboBoxSettingItem LengthOutputData2 { get; set; }

        public ComboBoxSettingItem LengthOutputData3 { get; set; }

        // 每次读码间隔时间 Continuous reading mode data interval
        public NumberSettingItem ContinuousInterval { get; set; }

        // Sensitive 传感器灵敏度
        public NumberSettingItem Sensitive { get; set; }

        // FocLight 自动模式下补光灯开关状态
        public NumberSettingItem FocLight { get; set; }

        // BackLight 阈值 设置自动补光环境亮暗的判断阈值
        public NumberSettingItem BackLight { get; set; }

        // 修正使用瞄准小图基于自身的中心点偏差
        public NumberSettingItem AreaDecAimmerOffsetX { get; set; }

        // 修正使用瞄准小图基于自身的中心点偏差
        public NumberSettingItem AreaDecAimmerOffsetY { get; set; }

        // AutoBrightPloyCfg 曝光补光策略
        public ComboBoxSettingItem AutoBrightPloyCfg { get; set; }

        // OutputChannel 解码结果输出设定
        public ComboBoxSettingItem OutputChannel { get; set; }

        // BeepVolume 提示音量设置
        public NumberSettingItem BeepVolume { get; set; }

        // StartVoice 启动播报
        public ComboBoxSettingItem StartVoice { get; set; }

        // NG输出音
        public ComboBoxSettingItem NGsw { get; set; }

        // QrIdentifyVoice 未识别到条码时是否播报
        public ComboBoxSettingItem QrIdentifyVoice { get; set; }

        // QrSettingVoice 设置条码时的提示音播报
        public ComboBoxSettingItem QrSettingVoice { get; set; }

        // ModeSet 触发模式设定
        public ComboBoxSettingItem ModeSet { get; set; }

        // InverseColorRecognition 反色识别开关
        public ComboBoxSettingItem InverseColorRecognition { get; set; }

        // TimeOutSet 解码超时值设置
        public NumberSettingItem TimeOutSet { get; set; }

        // TimeOutSetData1 解码超时值设置
        public NumberSettingItem TimeOutSetData1 { get; set; }

        // LEDBlinkTimer  LED闪烁时长
        public NumberSettingItem LEDBlinkTimer { get; set; }

        // InfoOutputSet 是否输出门机条码
        public ComboBoxSettingItem InfoOutputSet { get; set; }

        // GSOutput GS1输出开关
        public ComboBoxSettingItem GSOutput { get; set; }

        // UartGSOutput GS1输出开关
        public ComboBoxSettingItem UartGSOutput { get; set; }

        // KeyboardCharConvert 
        public ComboBoxSettingItem KeyboardCharConvert { get; set; }

        // KeyboardControlChar
        public ComboBoxSettingItem KeyboardControlChar { get; set; }

        // 码制信息开关
        public ComboBoxSettingItem CodeSwitch { get; set; }

        // 条码编码前后缀设定
        public ComboBoxSettingItem PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Prefix { get; set; }

        // 后缀
        public TextSettingItem Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem AddPrefix { get; set; }

        // 自定义OEM代码设定
        public TextSettingItem OEMmes { get; set; }

        // 强制轮询
        public NumberSettingItem HidPolling { get; set; }

        // 红色激光电机控制
        public NumberSettingItem Motor { get; set; }

        // 键盘模式
        public ComboBoxSettingItem HidKeyBoard { get; set; }

        // CodePage 即键盘布局
        public ComboBoxSettingItem CodePage { get; set; }

        // CodeID
        public ComboBoxSettingItem CodeID { get; set; }

        // 字符输出间隔时间
        public NumberSettingItem KeyBoardCharDelaySetting { get; set; }

        // 电源模式
        public ComboBoxSettingItem PowMode { get; set; }

        // HID Override串口
        public ComboBoxSettingItem HidOverride { get; set; }

        // 置时间
        public NumberSettingItem SleepTime { get; set; }

        // 解码模式时间
        public NumberSettingItem DecodeMode { get; set; }
        
        // 辅助触发信号开关
        [XmlIgnore]
        public ButtonSettingItem OtherTriggerSetting { get; set; }

        // 辅助触发取消信号开关
        [XmlIgnore]
        public ButtonSettingItem OtherCancelSetting { get; set; }

        // 解码
        public ButtonSettingItem Decode { get; set; }

        // 曝光时间
        public NumberSettingItem Expo { get; set; }

        // Gain
        public NumberSettingItem Gain { get; set; }

        // 图片模式 曝光间隔1
        public NumberSettingItem Expo1 { get; set; }

        // 图片模式 增益1
        public NumberSettingItemDouble Gain1 { get; set; }

        // 图片模式 曝光间隔2
        public NumberSettingItem Expo2 { get; set; }

        // 图片模式 增益2
        public NumberSettingItem Gain2 { get; set; }

        //OEM LUM
        public NumberSettingItem Lum { get; set; }

        //对距除噪LumColor lum
        public ComboBoxSettingItem LumColor { get; set; }

        // 输出格式设定 ComboBox
        public ComboBoxSettingItem DataFormat { get; set; }
        
        // 1D切除左侧设定码字数
        public NumberSettingItem DataFormatHeadRemoveCharsSetting { get; set; }
        
        // 1D切除右侧设定码字数
        public NumberSettingItem DataFormatTailRemoveCharsSetting { get; set; }

        // CODE39 输出格式设定
        public ComboBoxSettingItem Code39DataFormat { get; set; }

        // CODE39 切除左侧设定码字数
        public NumberSettingItem Code39DataFormatHeadRemoveCharsSetting { get; set; }

        // CODE39 切除右侧设定码字数
        public NumberSettingItem Code39DataFormatTailRemoveCharsSetting { get; set; }

        // CODE32 输出格式设定
        public ComboBoxSettingItem Code32DataFormat { get; set; }

        // CODE32 切除左侧设定码字数
        public NumberSettingItem Code32DataFormatHeadRemoveCharsSetting { get; set; }

        // CODE32 切除右除设定码字数
        public NumberSettingItem Code32DataFormatTailRemoveCharsSetting { get; set; }

        // UPCA 输出格式设定
        public ComboBoxSettingItem UpcaDataFormat { get; set; }

        // UPCA 切除左侧设定码字数
        public NumberSettingItem UpcaDataFormatHeadRemoveCharsSetting { get; set; }

        // UPCA 切除右边设定码字数
        public NumberSettingItem UpcaDataFormatTailRemoveCharsSetting { get; set; }

        // UPCE 输出格式设定
        public ComboBoxSettingItem UpceDataFormat { get; set; }

        // UPCE 切除左侧设定码字数
        public NumberSettingItem UpceDataFormatHeadRemoveCharsSetting { get; set; }

        // UPCE 切除右侧设定码字数
        public NumberSettingItem UpceDataFormatTailRemoveCharsSetting { get; set; }

        // EAN13 输出格式设定
        public ComboBoxSettingItem EAN13DataFormat { get; set; }

        // EAN13 切除左侧设定码字数
        public NumberSettingItem EAN13DataFormatHeadRemoveCharsSetting { get; set; }

        // EAN13 切除右侧设定码字数
        public NumberSettingItem EAN13DataFormatTailRemoveCharsSetting { get; set; }

        // EAN8 输出格式设定
        public ComboBoxSettingItem EAN8DataFormat { get; set; }

        // EAN8 切除左侧设定码字数
        public NumberSettingItem EAN8DataFormatHeadRemoveCharsSetting { get; set; }

        // EAN8 切除右侧设定码字数
        public NumberSettingItem EAN8DataFormatTailRemoveCharsSetting { get; set; }

        // Upca2Digits 输出格式设定
        public ComboBoxSettingItem Upca2DigitsDataFormat { get; set; }
        
        // Upca2Digits 切除左侧设定码字数
        public NumberSettingItem Upca2DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upca2Digits 切除右侧设定码字数
        public NumberSettingItem Upca2DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // Upce2Digits 输出格式设定
        public ComboBoxSettingItem Upce2DigitsDataFormat { get; set; }
        
        // Upce2Digits 切除左侧设定码字数
        public NumberSettingItem Upce2DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upce2Digits 切除右侧设定码字数
        public NumberSettingItem Upce2DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN13_2Digits 输出格式设定
        public ComboBoxSettingItem EAN132DigitsDataFormat { get; set; }
        
        // EAN13_2Digits 切除左侧设定码字数
        public NumberSettingItem EAN132DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN13_2Digits 切除右侧设定码字数
        public NumberSettingItem EAN132DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN8_2Digits 输出格式设定
        public ComboBoxSettingItem EAN82DigitsDataFormat { get; set; }
        
        // EAN8_2Digits 切除左侧设定码字数
        public NumberSettingItem EAN82DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN8_2Digits 切除右侧设定码字数
        public NumberSettingItem EAN82DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // Upca5Digits 输出格式设定
        public ComboBoxSettingItem Upca5DigitsDataFormat { get; set; }
        
        // Upca5Digits 切除左侧设定码字数
        public NumberSettingItem Upca5DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upca5Digits 切除右侧设定码字数
        public NumberSettingItem Upca5DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // Upce5Digits 输出格式设定
        public ComboBoxSettingItem Upce5DigitsDataFormat { get; set; }
        
        // Upce5Digits 切除左侧设定码字数
        public NumberSettingItem Upce5DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upce5Digits 切除右侧设定码字数
        public NumberSettingItem Upce5DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN13_5Digits 输出格式设定
        public ComboBoxSettingItem EAN135DigitsDataFormat { get; set; }
        
        // EAN13_5Digits 切除左侧设定码字数
        public NumberSettingItem EAN135DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN13_5Digits 切除右侧设定码字数
        public NumberSettingItem EAN135DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN8_5Digits 输出格式设定
        public ComboBoxSettingItem EAN85DigitsDataFormat { get; set; }
        
        // EAN8_5Digits 切除左侧设定码字数
        public NumberSettingItem EAN85DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN8_5Digits 切除右侧设定码字数
        public NumberSettingItem EAN85DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // CODE93 输出格式设定
        public ComboBoxSettingItem Code93DataFormat { get; set; }

        // CODE93 切除左侧设定码字数
        public NumberSettingItem Code93DataFormatHeadRemoveCharsSetting { get; set; }

        // CODE93 切除右侧设定码字数
        public NumberSettingItem Code93DataFormatTailRemoveCharsSetting { get; set; }

        // I25 输出格式设定
        public ComboBoxSettingItem I25DataFormat { get; set; }

        // I25 切除左侧设定码字数
        public NumberSettingItem I25DataFormatHeadRemoveCharsSetting { get; set; }

        // I25 切除右侧设定码字数
        public NumberSettingItem I25DataFormatTailRemoveCharsSetting { get; set; }

        // QR 输出格式设定
        public ComboBoxSettingItem QRDataFormat { get; set; }

        // QR 切除左侧设定码字数
        public NumberSettingItem QRDataFormatHeadRemoveCharsSetting { get; set; }

        // QR 切除右侧设定码字数
        public NumberSettingItem QRDataFormatTailRemoveCharsSetting { get; set; }

        // DM 输出格式设定
        public ComboBoxSettingItem DMDataFormat { get; set; }

        // DM 切除左侧设定码字数
        public NumberSettingItem DMDataFormatHeadRemoveCharsSetting { get; set; }

        // DM 切除右侧设定码字数
        public NumberSettingItem DMDataFormatTailRemoveCharsSetting { get; set; }

        // PDF417 输出格式设定
        public ComboBoxSettingItem PDF417DataFormat { get; set; }

        // PDF417 切除左侧设定码字数
        public NumberSettingItem PDF417DataFormatHeadRemoveCharsSetting { get; set; }

        // PDF417 切除右侧设定码字数
        public NumberSettingItem PDF417DataFormatTailRemoveCharsSetting { get; set; }

        // Code128 输出格式设定
        public ComboBoxSettingItem Code128DataFormat { get; set; }

        // Code128 切除左侧设定码字数
        public NumberSettingItem Code128DataFormatHeadRemoveCharsSetting { get; set; }

        // Code128 切除右侧设定码字数
        public NumberSettingItem Code128DataFormatTailRemoveCharsSetting { get; set; }

        // GS1128 输出格式设定
        public ComboBoxSettingItem GS1128DataFormat { get; set; }

        #region 前后缀
        // CODE39 前后缀
        public ComboBoxSettingItem Code39PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code39Prefix { get; set; }

        // 后缀
        public TextSettingItem Code39Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code39AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code39AddPrefix { get; set; }

        // CODE39 增加 前缀
        public ButtonSettingItem Code39AddPre { get; set; }

        // CODE39 增加 后缀
        public ButtonSettingItem Code39AddSuf { get; set; }



        // CODE32 前后缀
        public ComboBoxSettingItem Code32PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code32Prefix { get; set; }

        // 后缀
        public TextSettingItem Code32Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code32AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code32AddPrefix { get; set; }

        // CODE32 增加 前缀
        public ButtonSettingItem Code32AddPre { get; set; }

        // CODE32 增加 后缀
        public ButtonSettingItem Code32AddSuf { get; set; }



        // Code128 前后缀
        public ComboBoxSettingItem Code128PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code128Prefix { get; set; }

        // 后缀
        public TextSettingItem Code128Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code128AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code128AddPrefix { get; set; }

        // Code128 增加 前缀
        public ButtonSettingItem Code128AddPre { get; set; }

        // Code128 增加 后缀
        public ButtonSettingItem Code128AddSuf { get; set; }



        // GS1128 前后缀
        public ComboBoxSettingItem GS1128PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem GS1128Prefix { get; set; }

        // 后缀
        public TextSettingItem GS1128Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem GS1128AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem GS1128AddPrefix { get; set; }

        // GS1128 增加 前缀
        public ButtonSettingItem GS1128AddPre { get; set; }

        // GS1128 增加 后缀
        public ButtonSettingItem GS1128AddSuf { get; set; }



        // UPCA 前后缀
        public ComboBoxSettingItem UpcaPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem UpcaPrefix { get; set; }

        // 后缀
        public TextSettingItem UpcaSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem UpcaAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem UpcaAddPrefix { get; set; }

        // UPCA 增加 前缀
        public ButtonSettingItem UpcaAddPre { get; set; }

        // UPCA 增加 后缀
        public ButtonSettingItem UpcaAddSuf { get; set; }



        // UPCE 前后缀
        public ComboBoxSettingItem UpcePrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem UpcePrefix { get; set; }

        // 后缀
        public TextSettingItem UpceSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem UpceAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem UpceAddPrefix { get; set; }

        // UPCE 增加 前缀
        public ButtonSettingItem UpceAddPre { get; set; }

        // UPCE 增加 后缀
        public ButtonSettingItem UpceAddSuf { get; set; }



        // EAN13 前后缀
        public ComboBoxSettingItem EAN13PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN13Prefix { get; set; }

        // 后缀
        public TextSettingItem EAN13Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN13AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN13AddPrefix { get; set; }

        // EAN13 增加 前缀
        public ButtonSettingItem EAN13AddPre { get; set; }

        // EAN13 增加 后缀
        public ButtonSettingItem EAN13AddSuf { get; set; }



        // EAN8 前后缀
        public ComboBoxSettingItem EAN8PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN8Prefix { get; set; }

        // 后缀
        public TextSettingItem EAN8Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN8AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN8AddPrefix { get; set; }

        // EAN8 增加 前缀
        public ButtonSettingItem EAN8AddPre { get; set; }

        // EAN8 增加 后缀
        public ButtonSettingItem EAN8AddSuf { get; set; }




        // EAN132Digits 前后缀
        public ComboBoxSettingItem EAN132DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN132DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN132DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN132DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN132DigitsAddPrefix { get; set; }

        // EAN132Digits 增加 前缀
        public ButtonSettingItem EAN132DigitsAddPre { get; set; }

        // EAN132Digits 增加 后缀
        public ButtonSettingItem EAN132DigitsAddSuf { get; set; }

        // EAN135Digits 前后缀
        public ComboBoxSettingItem EAN135DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN135DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN135DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN135DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN135DigitsAddPrefix { get; set; }

        // EAN135Digits 增加 前缀
        public ButtonSettingItem EAN135DigitsAddPre { get; set; }

        // EAN135Digits 增加 后缀
        public ButtonSettingItem EAN135DigitsAddSuf { get; set; }

        // EAN82Digits 前后缀
        public ComboBoxSettingItem EAN82DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN82DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN82DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN82DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN82DigitsAddPrefix { get; set; }

        // EAN82Digits 增加 前缀
        public ButtonSettingItem EAN82DigitsAddPre { get; set; }

        // EAN82Digits 增加 后缀
        public ButtonSettingItem EAN82DigitsAddSuf { get; set; }

        // EAN85Digits 前后缀
        public ComboBoxSettingItem EAN85DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN85DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN85DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN85DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN85DigitsAddPrefix { get; set; }

        // EAN85Digits 增加 前缀
        public ButtonSettingItem EAN85DigitsAddPre { get; set; }

        // EAN85Digits 增加 后缀
        public ButtonSettingItem EAN85DigitsAddSuf { get; set; }


        // Upca2Digits 前后缀
        public ComboBoxSettingItem Upca2DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upca2DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upca2DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upca2DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upca2DigitsAddPrefix { get; set; }

        // Upca2Digits 增加 前缀
        public ButtonSettingItem Upca2DigitsAddPre { get; set; }

        // Upca2Digits 增加 后缀
        public ButtonSettingItem Upca2DigitsAddSuf { get; set; }

        // Upca5Digits 前后缀
        public ComboBoxSettingItem Upca5DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upca5DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upca5DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upca5DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upca5DigitsAddPrefix { get; set; }

        // Upca5Digits 增加 前缀
        public ButtonSettingItem Upca5DigitsAddPre { get; set; }

        // Upca5Digits 增加 后缀
        public ButtonSettingItem Upca5DigitsAddSuf { get; set; }

        // Upce2Digits 前后缀
        public ComboBoxSettingItem Upce2DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upce2DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upce2DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upce2DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upce2DigitsAddPrefix { get; set; }

        // Upce2Digits 增加 前缀
        public ButtonSettingItem Upce2DigitsAddPre { get; set; }

        // Upce2Digits 增加 后缀
        public ButtonSettingItem Upce2DigitsAddSuf { get; set; }

        // Upce5Digits 前后缀
        public ComboBoxSettingItem Upce5DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upce5DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upce5DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upce5DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upce5DigitsAddPrefix { get; set; }

        // Upce5Digits 增加 前缀
        public ButtonSettingItem Upce5DigitsAddPre { get; set; }

        // Upce5Digits 增加 后缀
        public ButtonSettingItem Upce5DigitsAddSuf { get; set; }


        // CODE93 前后缀
        public ComboBoxSettingItem Code93PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code93Prefix { get; set; }

        // 后缀
        public TextSettingItem Code93Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code93AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code93AddPrefix { get; set; }

        // CODE93 增加 前缀
        public ButtonSettingItem Code93AddPre { get; set; }

        // CODE93 增加 后缀
        public ButtonSettingItem Code93AddSuf { get; set; }



        // I25 前后缀
        public ComboBoxSettingItem I25PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem I25Prefix { get; set; }

        // 后缀
        public TextSettingItem I25Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem I25AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem I25AddPrefix { get; set; }

        // I25 增加 前缀
        public ButtonSettingItem I25AddPre { get; set; }

        // I25 增加 后缀
        public ButtonSettingItem I25AddSuf { get; set; }



        // QR 前后缀
        public ComboBoxSettingItem QRPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem QRPrefix { get; set; }

        // 后缀
        public TextSettingItem QRSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem QRAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem QRAddPrefix { get; set; }

        // QR 增加 前缀
        public ButtonSettingItem QRAddPre { get; set; }

        // QR 增加 后缀
        public ButtonSettingItem QRAddSuf { get; set; }



        // DM 前后缀
        public ComboBoxSettingItem DMPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem DMPrefix { get; set; }

        // 后缀
        public TextSettingItem DMSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem DMAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem DMAddPrefix { get; set; }

        // DM 增加 前缀
        public ButtonSettingItem DMAddPre { get; set; }

        // DM 增加 后缀
        public ButtonSettingItem DMAddSuf { get; set; }



        // PDF417 前后缀
        public ComboBoxSettingItem PDF417PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem PDF417Prefix { get; set; }

        // 后缀
        public TextSettingItem PDF417Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem PDF417AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem PDF417AddPrefix { get; set; }

        // PDF417 增加 前缀
        public ButtonSettingItem PDF417AddPre { get; set; }

        // PDF417 增加 后缀
        public ButtonSettingItem PDF417AddSuf { get; set; }

        // GS1128 切除左侧设定码字数
        public NumberSettingItem GS1128DataFormatHeadRemoveCharsSetting { get; set; }

        // GS1128 切除右侧设定码字数
        public NumberSettingItem GS1128DataFormatTailRemoveCharsSetting { get; set; }

        // 清除CODE39前缀
        public ButtonSettingItem Code39ClearPrefix { get; set; }

        // 清除CODE39后缀
        public ButtonSettingItem Code39ClearSuffix { get; set; }

        // 清除CODE32前缀
        public ButtonSettingItem Code32ClearPrefix { get; set; }

        // 清除CODE32后缀
        public ButtonSettingItem Code32ClearSuffix { get; set; }

        // 清除CODE128前缀
        public ButtonSettingItem Code128ClearPrefix { get; set; }

        // 清除CODE128后缀
        public ButtonSettingItem Code128ClearSuffix { get; set; }

        // 清除GS1128前缀
        public ButtonSettingItem GS1128ClearPrefix { get; set; }

        // 清除GS1128后缀
        public ButtonSettingItem GS1128ClearSuffix { get; set; }

        // 清除UPCA前缀
        public ButtonSettingItem UpcaClearPrefix { get; set; }

        // 清除UPCA后缀
        public ButtonSettingItem UpcaClearSuffix { get; set; }

        // 清除UPCE前缀
        public ButtonSettingItem UpceClearPrefix { get; set; }

        // 清除UPCE后缀
        public ButtonSettingItem UpceClearSuffix { get; set; }

        // 清除EAN13前缀
        public ButtonSettingItem EAN13ClearPrefix { get; set; }

        // 清除EAN13后缀
        public ButtonSettingItem EAN13ClearSuffix { get; set; }

        // 清除EAN8前缀
        public ButtonSettingItem EAN8ClearPrefix { get; set; }

        // 清除EAN8后缀
        public ButtonSettingItem EAN8ClearSuffix { get; set; }

        // 清除EAN132前缀
        public ButtonSettingItem EAN132DigitsClearPrefix { get; set; }

        // 清除EAN132后缀
        public ButtonSettingItem EAN132DigitsClearSuffix { get; set; }

        // 清除EAN135前缀
        public ButtonSettingItem EAN135DigitsClearPrefix { get; set; }

        // 清除EAN135后缀
        public ButtonSettingItem EAN135DigitsClearSuffix { get; set; }

        // 清除EAN82前缀
        public ButtonSettingItem EAN82DigitsClearPrefix { get; set; }

        // 清除EAN82后缀
        public ButtonSettingItem EAN82DigitsClearSuffix { get; set; }

        // 清除EAN85前缀
        public ButtonSettingItem EAN85DigitsClearPrefix { get; set; }

        // 清除EAN85后缀
        public ButtonSettingItem EAN85DigitsClearSuffix { get; set; }

        // 清除Upca2前缀
        public ButtonSettingItem Upca2DigitsClearPrefix { get; set; }

        // 清除Upca2后缀
        public ButtonSettingItem Upca2DigitsClearSuffix { get; set; }

        // 清除Upca5前缀
        public ButtonSettingItem Upca5DigitsClearPrefix { get; set; }

        // 清除Upca5后缀
        public ButtonSettingItem Upca5DigitsClearSuffix { get; set; }

        // 清除Upce2前缀
        public ButtonSettingItem Upce2DigitsClearPrefix { get; set; }

        // 清除Upce2后缀
        public ButtonSettingItem Upce2DigitsClearSuffix { get; set; }

        // 清除Upce5前缀
        public ButtonSettingItem Upce5DigitsClearPrefix { get; set; }

        // 清除Upce5后缀
        public ButtonSettingItem Upce5DigitsClearSuffix { get; set; }

        // 清除CODE93前缀
        public ButtonSettingItem Code93ClearPrefix { get; set; }

        // 清除CODE93后缀
        public ButtonSettingItem Code93ClearSuffix { get; set; }

        // 清除I25前缀
        public ButtonSettingItem I25ClearPrefix { get; set; }

        // 清除I25后缀
        public ButtonSettingItem I25ClearSuffix { get; set; }

        // 清除QR前缀
        public ButtonSettingItem QRClearPrefix { get; set; }

        // 清除QR后缀
        public ButtonSettingItem QRClearSuffix { get; set; }

        // 清除DM前缀
        public ButtonSettingItem DMClearPrefix { get; set; }

        // 清除DM后缀
        public ButtonSettingItem DMClearSuffix { get; set; }

        // 清除PDF417前缀
        public ButtonSettingItem PDF417ClearPrefix { get; set; }

        // 清除PDF417后缀
        public ButtonSettingItem PDF417ClearSuffix { get; set; }



        // 清除CODE39前后缀
        public ButtonSettingItem Code39ClearPrefixSuffix { get; set; }

        // 清除CODE32前后缀
        public ButtonSettingItem Code32ClearPrefixSuffix { get; set; }

        // 清除CODE128前后缀
        public ButtonSettingItem Code128ClearPrefixSuffix { get; set; }

        // 清除GS1128前后缀
        public ButtonSettingItem GS1128ClearPrefixSuffix { get; set; }

        // 清除UPCA前后缀
        public ButtonSettingItem UpcaClearPrefixSuffix { get; set; }

        // 清除UPCE前后缀
        public ButtonSettingItem UpceClearPrefixSuffix { get; set; }

        // 清除EAN13前后缀
        public ButtonSettingItem EAN13ClearPrefixSuffix { get; set; }

        // 清除EAN8前后缀
        public ButtonSettingItem EAN8ClearPrefixSuffix { get; set; }

        // 清除EAN132前后缀
        public ButtonSettingItem EAN132DigitsClearPrefixSuffix { get; set; }

        // 清除EAN135前后缀
        public ButtonSettingItem EAN135DigitsClearPrefixSuffix { get; set; }

        // 清除EAN82前后缀
        public ButtonSettingItem EAN82DigitsClearPrefixSuffix { get; set; }

        // 清除EAN85前后缀
        public ButtonSettingItem EAN85DigitsClearPrefixSuffix { get; set; }

        // 清除Upca2前后缀
        public ButtonSettingItem Upca2DigitsClearPrefixSuffix { get; set; }

        // 清除Upca5前后缀
        public ButtonSettingItem Upca5DigitsClearPrefixSuffix { get; set; }

        // 清除Upce2前后缀
        public ButtonSettingItem Upce2DigitsClearPrefixSuffix { get; set; }

        // 清除Upce5前后缀
        public ButtonSettingItem Upce5DigitsClearPrefixSuffix { get; set; }

        // 清除CODE93前后缀
        public ButtonSettingItem Code93ClearPrefixSuffix { get; set; }

        // 清除I25前后缀
        public ButtonSettingItem I25ClearPrefixSuffix { get; set; }

        // 清除QR前后缀
        public ButtonSettingItem QRClearPrefixSuffix { get; set; }

        // 清除DM前后缀
        public ButtonSettingItem DMClearPrefixSuffix { get; set; }

        // 清除PDF417前后缀
        public ButtonSettingItem PDF417ClearPrefixSuffix { get; set; }



        // 追加 通用前后缀
        public TextSettingItem ExtraSuffixAndPrefix { get; set; }

        // 追加 CODE39 前后缀
        public TextSettingItem Code39ExtraPrefixSuffix { get; set; }

        // 追加 CODE32 前后缀
        public TextSettingItem Code32ExtraPrefixSuffix { get; set; }

        // 追加 Code128 前后缀
        public TextSettingItem Code128ExtraPrefixSuffix { get; set; }

        // 追加 GS1128 前后缀
        public TextSettingItem GS1128ExtraPrefixSuffix { get; set; }

        // 追加 UPCA 前后缀
        public TextSettingItem UpcaExtraPrefixSuffix { get; set; }

        // 追加 UPCE 前后缀
        public TextSettingItem UpceExtraPrefixSuffix { get; set; }

        // 追加 EAN13 前后缀
        public TextSettingItem EAN13ExtraPrefixSuffix { get; set; }

        // 追加 EAN8 前后缀
        public TextSettingItem EAN8ExtraPrefixSuffix { get; set; }

        // 追加 EAN132 前后缀
        public TextSettingItem EAN132DigitsExtraPrefixSuffix { get; set; }

        // 追加 EAN135 前后缀
        public TextSettingItem EAN135DigitsExtraPrefixSuffix { get; set; }

        // 追加 EAN82 前后缀
        public TextSettingItem EAN82DigitsExtraPrefixSuffix { get; set; }

        // 追加 EAN85 前后缀
        public TextSettingItem EAN85DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upca2 前后缀
        public TextSettingItem Upca2DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upca5 前后缀
        public TextSettingItem Upca5DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upce2 前后缀
        public TextSettingItem Upce2DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upce5 前后缀
        public TextSettingItem Upce5DigitsExtraPrefixSuffix { get; set; }

        // 追加 CODE93 前后缀
        public TextSettingItem Code93ExtraPrefixSuffix { get; set; }

        // 追加 I25 前后缀
        public TextSettingItem I25ExtraPrefixSuffix { get; set; }

        // 追加 QR 前后缀
        public TextSettingItem QRExtraPrefixSuffix { get; set; }

        // 追加 DM 前后缀
        public TextSettingItem DMExtraPrefixSuffix { get; set; }

        // 追加 PDF417 前后缀
        public TextSettingItem PDF417ExtraPrefixSuffix { get; set; }
        #endregion

        /// <summary>
        /// DFM_EN ("0x40") is listed in AllSettingItems after DFM_Switch.
        /// </summary>
        public ComboBoxSettingItem DFM_EN { get; set; }

        public ComboBoxSettingItem DFM_Switch { get; set; }

        /// <summary>
        /// DFM0
        /// </summary>
        public TextSettingItem DFM0 { get; set; }

        /// <summary>
        /// DFM1
        /// </summary>
        public TextSettingItem DFM1 { get; set; }

        /// <summary>
        /// DFM2
        /// </summary>
        public TextSettingItem DFM2 { get; set; }

        /// <summary>
        /// DFM3
        /// </summary>
        public TextSettingItem DFM3 { get; set; }

        /// <summary>
        /// OCR is tag "0xF1"; OCRTemplate and OCRScanDirection share "0xF0".
        /// </summary>
        public ComboBoxSettingItem OCR { get; set; }

        public ComboBoxSettingItem OCRTemplate { get; set; }

        public ComboBoxSettingItem OCRScanDirection { get; set; }

        #region 消息
        // 追加 通用输出格式
        public TextSettingItem ExtraDataFormat { get; set; }

        // 追加 CODE39 输出格式
        public TextSettingItem Code39ExtraDataFormat { get; set; }

        // 追加 CODE32 输出格式
        public TextSettingItem Code32ExtraDataFormat { get; set; }

        // 追加 Code128 输出格式
        public TextSettingItem Code128ExtraDataFormat { get; set; }

        // 追加 GS1128 输出格式
        public TextSettingItem GS1128ExtraDataFormat { get; set; }

        // 追加 UPCA 输出格式
        public TextSettingItem UpcaExtraDataFormat { get; set; }

        // 追加 UPCE 输出格式
        public TextSettingItem UpceExtraDataFormat { get; set; }

        // 追加 EAN13 输出格式
        public TextSettingItem EAN13ExtraDataFormat { get; set; }

        // 追加 EAN8 输出格式
        public TextSettingItem EAN8ExtraDataFormat { get; set; }

        // 追加 EAN132 输出格式
        public TextSettingItem EAN132DigitsExtraDataFormat { get; set; }

        // 追加 EAN135 输出格式
        public TextSettingItem EAN135DigitsExtraDataFormat { get; set; }

        // 追加 EAN82 输出格式
        public TextSettingItem EAN82DigitsExtraDataFormat { get; set; }

        // 追加 EAN85 输出格式
        public TextSettingItem EAN85DigitsExtraDataFormat { get; set; }

        // 追加 Upca2 输出格式
        public TextSettingItem Upca2DigitsExtraDataFormat { get; set; }

        // 追加 Upca5 输出格式
        public TextSettingItem Upca5DigitsExtraDataFormat { get; set; }

        // 追加 Upce2 输出格式
        public TextSettingItem Upce2DigitsExtraDataFormat { get; set; }

        // 追加 Upce5 输出格式
        public TextSettingItem Upce5DigitsExtraDataFormat { get; set; }

        // 追加 CODE93 输出格式
        public TextSettingItem Code93ExtraDataFormat { get; set; }

        // 追加 I25 输出格式
        public TextSettingItem I25ExtraDataFormat { get; set; }

        // 追加 QR 输出格式
        public TextSettingItem QRExtraDataFormat { get; set; }

        // 追加 DM 输出格式
        public TextSettingItem DMExtraDataFormat { get; set; }

        // 追加 PDF417 输出格式
        public TextSettingItem PDF417ExtraDataFormat { get; set; }
        #endregion

        // xml 序列化时忽略 更新列表
        [XmlIgnore]
        public List<SettingItemBase> exctraSettingItems { get; set; }

        /// <summary>
        /// AllSettingItems has no XmlIgnore, unlike exctraSettingItems. It stays null until
        /// InitSettingItems runs, and its order is the order in which UpdateAllTexts visits items.
        /// The per-symbology format and prefix/suffix groups appear in id order, 0 to 20.
        /// </summary>
        public List<SettingItemBase> AllSettingItems { get; set; }

        /// <summary>
        /// Must run after construction, before UpdateAllTexts or anything that reads the lists.
        /// Each call replaces both lists with new ones and returns this, so it can be chained as
        /// new DeviceSetting().InitSettingItems().
        /// </summary>
        public DeviceSetting InitSettingItems()
        {
            // The lists hold the item references current at this moment. An item property replaced
            // before this call is picked up; one replaced afterwards is not.
            exctraSettingItems = new List<SettingItemBase>
            {
                ClearSuffixAndPrefix, // 去除前后缀
                Code39ClearPrefixSuffix, // 清空 CODE39 前后缀
                Code32ClearPrefixSuffix, // 清空 CODE32 前后缀
                Code128ClearPrefixSuffix, // 清空 Code128 前后缀
                GS1128ClearPrefixSuffix, // 清空 GS1128 前后缀
                UpcaClearPrefixSuffix, // 清空 UPCA 前后缀
                UpceClearPrefixSuffix, // 清空 UPCE 前后缀
                EAN13ClearPrefixSuffix, // 清空 EAN13 前后缀
                EAN8ClearPrefixSuffix, // 清空 EAN8 前后缀
                EAN132DigitsClearPrefixSuffix, // 清空 EAN132 前后缀
                EAN135DigitsClearPrefixSuffix, // 清空 EAN135 前后缀
                EAN82DigitsClearPrefixSuffix, // 清空 EAN82 前后缀
                EAN85DigitsClearPrefixSuffix, // 清空 EAN85 前后缀
                Upca2DigitsClearPrefixSuffix, // 清空 Upca2 前后缀
                Upca5DigitsClearPrefixSuffix, // 清空 Upca5 前后缀
                Upce2DigitsClearPrefixSuffix, // 清空 Upce2 前后缀
                Upce5DigitsClearPrefixSuffix, // 清空 Upce5 前后缀
                Code93ClearPrefixSuffix, // 清空 Code93 前后缀
                I25ClearPrefixSuffix, // 清空 I25 前后缀
                QRClearPrefixSuffix, // 清空 QR 前后缀
                DMClearPrefixSuffix, // 清空 DM 前后缀
                PDF417ClearPrefixSuffix, // 清空 PDF417 前后缀

                ExtraSuffixAndPrefix, // 追加 通用前后缀
                Code39ExtraPrefixSuffix, // 追加 CODE39 前后缀
                Code32ExtraPrefixSuffix, // 追加 CODE32 前后缀
                Code128ExtraPrefixSuffix, // 追加 Code128 前后缀
                GS1128ExtraPrefixSuffix, // 追加 GS1128 前后缀
                UpcaExtraPrefixSuffix, // 追加 UPCA 前后缀
                UpceExtraPrefixSuffix, // 追加 UPCE 前后缀
                EAN13ExtraPrefixSuffix, // 追加 EAN13 前后缀
                EAN8ExtraPrefixSuffix, // 追加 EAN8 前后缀
                EAN132DigitsExtraPrefixSuffix, // 追加 EAN132 前后缀
                EAN135DigitsExtraPrefixSuffix, // 追加 EAN135 前后缀
                EAN82DigitsExtraPrefixSuffix, // 追加 EAN82 前后缀
                EAN85DigitsExtraPrefixSuffix, // 追加 EAN85 前后缀
                Upca2DigitsExtraPrefixSuffix, // 追加 Upca2 前后缀
                Upca5DigitsExtraPrefixSuffix, // 追加 Upca5 前后缀
                Upce2DigitsExtraPrefixSuffix, // 追加 Upce2 前后缀
                Upce5DigitsExtraPrefixSuffix, // 追加 Upce5 前后缀
                Code93ExtraPrefixSuffix, // 追加 Code93 前后缀
                I25ExtraPrefixSuffix, // 追加 I25 前后缀
                QRExtraPrefixSuffix, // 追加 QR 前后缀
                DMExtraPrefixSuffix, // 追加 DM 前后缀
                PDF417ExtraPrefixSuffix, // 追加 PDF417 前后缀

                ExtraDataFormat, // 追加 通用输出格式
                Code39ExtraDataFormat, // 追加 CODE39 输出格式
                Code32ExtraDataFormat, // 追加 CODE32 输出格式
                Code128ExtraDataFormat, // 追加 Code128 输出格式
                GS1128ExtraDataFormat, // 追加 GS1128 输出格式
                UpcaExtraDataFormat, // 追加 UPCA 输出格式
                UpceExtraDataFormat, // 追加 UPCE 输出格式
                EAN13ExtraDataFormat, // 追加 EAN13 输出格式
                EAN8ExtraDataFormat, // 追加 EAN8 输出格式
                EAN132DigitsExtraDataFormat, // 追加 EAN132 输出格式
                EAN135DigitsExtraDataFormat, // 追加 EAN135 输出格式
                EAN82DigitsExtraDataFormat, // 追加 EAN82 输出格式
                EAN85DigitsExtraDataFormat, // 追加 EAN85 输出格式
                Upca2DigitsExtraDataFormat, // 追加 Upca2 输出格式
                Upca5DigitsExtraDataFormat, // 追加 Upca5 输出格式
                Upce2DigitsExtraDataFormat, // 追加 Upce2 输出格式
                Upce5DigitsExtraDataFormat, // 追加 Upce5 输出格式
                Code93ExtraDataFormat, // 追加 Code93 输出格式
                I25ExtraDataFormat, // 追加 I25 输出格式
                QRExtraDataFormat, // 追加 QR 输出格式
                DMExtraDataFormat, // 追加 DM 输出格式
                PDF417ExtraDataFormat, // 追加 PDF417 输出格式
                ReSet, //恢复所有工作设定，保存用户设定保存到参数文件
                RestoreFactoryDefault,
                ToBoot,
                ToUVC,
                RestoreUserSetting,
                SaveUserSetting //保存用户设置
            };

            // xml 序列化中保留的列表
            AllSettingItems = new List<SettingItemBase>
            {
                SerialPortBaudRateSetting, // 波特率设定
                SerialPortStopBitsSetting, // 停止位设定
                SerialPortParitySetting, // 奇偶校验位设定
                LengthOutputData0, // 置首标志符设定
                LengthOutputData1, // AIM符号设定
                LengthOutputData2, // 尾随码设定
                LengthOutputData3, // 字符间间隙
                ContinuousInterval, // 每次读码间隔时间
                Sensitive, // 传感异常识别灵敏度设定
                FocLight, // 自动模式下补光灯开关状态
                AutoBrightPloyCfg, //曝光补光策略
                OutputChannel, // 解码结果输出
                BackLight, // 背景亮度判断
                BeepVolume, // 提示音音量设置
                ModeSet, // 触发模式设置
                InverseColorRecognition, // 反色码识别开关
                TimeOutSet, // 解码超时值设置
                TimeOutSetData1, // 解码超时值设置
                LEDBlinkTimer, // LED闪烁时长
                InfoOutputSet, // 信息输出设定
                GSOutput, // GS1条码输出格式控制开关
                UartGSOutput, // GS1条码输出格式控制开关
                KeyboardCharConvert, // 小键盘、数字键盘
                KeyboardControlChar, // 控制字符
                PrefixSuffix, // 前缀后缀开关
                HidPolling,
                Motor,
                HidKeyBoard, // 键盘模式
                CodePage, // 键盘布局
                OneDimensionalGlobalMaxLength, // 一维码 全局最大长度
                UPC_A, // 一维码 UPC/EAN/JAN
                UPC_A_Check,
                UPC_E,
                UPC_E_Check,
                UPC_E1,
                UPC_E1_Check,
                UPCEANJANextend,
                UPCEANJANsup,
                MSIAlgorithm,
                C25, // 一维码 C25设定
                C25Length, // 一维码 C25设定
                M25, // 一维码 M25设定
                M25Check,
                M25OutputCheck,
                K35, // 一维码 K35 设定
                GS1_DATABAR_OMNI, // 一维码 GS1_DATABAR系列设定
                GS1_DATABAR_Limited,
                GS1_DATABAR_Expanded,
                PDF417, // 二维码 PDF417
                MicroPDF417, // 二维码 Micro PDF417
                DM, // 二维码  DM
                DMInverse,
                GS1_DM, // 二维码 GS1 DM
                GS1_DM_FNC1,
                Maxicode,
                QR,
                GS1_QR, // 二维码 GS1 QR码设定
                GS1_QR_FNC1,
                MicroQR, // 二维码 Micro QR码设定
                Aztec, // 二维码 AZTEC码
                GS1_AZ_FNC1,
                AztecInverse,
                HanXin, // 二维码 汉信码
                HanXinInverse,
                GridMatrix,
                GMInverse,
                Mailmark,
                US_Postnet,
                US_Planet,
                UK_Postal,
                USPS_4CB,
                Japan_Postal,
                CODE39_OutputCheck, // 一维码 CODE39设定
                CODE39_Ascii,
                CODE39_Trioptic,
                CODE32,
                CODE32Prefix,
                CODE93, // 一维码 CODE93设定
                CODE11, // 一维码 CODE11设定
                CODE11_Check,
                CODE11_Output_Check,
                I25, // 一维码 I25设定
                I25Check,
                I25OutputCheck,
                D25, // 一维码 D25设定
                CODABAR, // 一维码 CODABAR设定
                Codabar_notis,
                Codabar_char,
                MSI, // 一维码 MSI设定
                MSICheck,
                MSIOutputCheck,
                EAN8_JAN8, // 一维码 EAN-8/JAN-8设定
                EAN13_JAN13, // 一维码 EAN-13/JAN-13设定
                ISBN, // 一维码 ISBN/ISSN设定
                CODE128, // 一维码 CODE-128设定
                CODE128_outout,
                GS1_128, // 一维码 GS1-128设定
                GS1_128output,
                CODE39, // 一维码 CODE39设定
                CODE39_Check,
                Australia_Post,
                KIX_CODE,

                AIMID, //一维码 AIMID输出控制
                OneDimensionalInverse, // 一维条码反色解码
                GS1Output, // GS1条码输出格式控制开关
                OneDimensionalGlobalMaxLength, // 一维码 全局最大长度
                Prefix, // 开始符
                Suffix, // 终止符
                AddPrefix, // 增加头码
                AddSuffix, // 增加尾码              
                OEMmes, // OEM消息

                CodeSwitch, // 码制信息开关
                StartVoice, // 启动声音
                NGsw, // NG声音
                QrIdentifyVoice, // 识码提示
                QrSettingVoice, // 定制模式
                CodeID, //条码ID
                MSICheckDegit,
                Codabar_check,
                Codabar_output_check,
                UPCEToUPCA,
                UPCE1ToUPCA,
                UPCAsyschar,
                UPCE1syschar,
                UPCEsyschar,
                PowMode, // 电源模式
                SleepTime, // 置时间

                DecodeMode, // 解码模式
                CODE39MinLenSetting, // CODE39 最小长度设定
                CODE39MaxLenSetting, // CODE39 最大长度设定
                CODABARMinLenSetting, // CODABAR 最小长度设定
                CODABARMaxLenSetting, // CODABAR 最大长度设定
                D25MinLenSetting, // D25 最小长度设定
                D25MaxLenSetting, // D25 最大长度设定
                I25MinLenSetting, // I25 最小长度设定
                I25MaxLenSetting, // I25 最大长度设定
                CODE93MinLenSetting, // CODE93 最小长度设定
                CODE93MaxLenSetting, // CODE93 最大长度设定
                CODE11MinLenSetting, // CODE11 最小长度设定
                CODE11MaxLenSetting, // CODE11 最大长度设定
                MSIMinLenSetting, // MSI 最小长度设定
                MSIMaxLenSetting, // MSI 最大长度设定
                SafeLevel, // 安全等级设定
                RedundanceLevel, // 反复读取等级设定
                CharacterGapSize, // 字符间隙差等级设定
                BarcodeBlankLevel, // 条码空白等级设定
                CODE39SafeLevel, // CODE39 安全等级设定
                CODE128SafeLevel, // CODE128 安全等级设定
                I25SafeLevel, // I25 安全等级设定
                GS1_DATABAR_Limited_Safe_Level, // GS1 DATABAR Limited 安全等级设定
                CC_AB,
                CC_C,
                TLC_39,
                UCC_EANCode128,
                UPCCOM,
                M25MinLenSetting, // M25 最小长度设定
                M25MaxLenSetting, // M25 最大长度设定
                CODE128MinLenSetting, // CODE128 最小长度设定
                CODE128MaxLenSetting, // CODE128 最大长度设定
                UPCEANJANsup1,
                Code39Safty,
                ISBN1,
                ISSN,
                EAN82bits,
                EAN85bits,
                EAN132bits,
                EAN135bits,
                UPCA2bits,
                UPCA5bits,
                UPCE2bits,
                UPCE5bits,
                QRCECI, // QR码ECI模式
                DMCECI, // DM码ECI模式
                AZCECI, // Aztec码ECI模式
                GMCECI, // GM码ECI模式
                HXCECI, // HX码ECI模式
                MAXECI, // MAXI ECI模式
                PDFECI, // PDF ECI模式
                QYDecode, // 启用译驱
                MidRight,
                MidTop,
                MidBot,
                MidLeft,
                AreaDecAimmerOffsetX, // 定位条件点偏移修正
                AreaDecAimmerOffsetY, // 定位条件点偏移修正
                CODE93Blank,
                Febraban, // Febraban 模式
                EANATOEAN13, // EAN ATOEAN13
                // 逆序解码
                MicroPDF417Reverse,
                MicroQRReverse,
                PDF417Reverse,
                QrReverse,
                // 消息格式
                DataFormatHeadRemoveCharsSetting, // 1D切除左侧设定码字数
                DataFormatTailRemoveCharsSetting, // 1D切除右侧设定码字数
                DataFormat,
                Code39DataFormat, // CODE39 输出格式设定
                Code39DataFormatHeadRemoveCharsSetting, // CODE39 切除左侧设定码字数
                Code39DataFormatTailRemoveCharsSetting, // CODE39 切除右侧设定码字数
                Code32DataFormat, // CODE32 输出格式设定
                Code32DataFormatHeadRemoveCharsSetting, // CODE32 切除左侧设定码字数
                Code32DataFormatTailRemoveCharsSetting, // CODE32 切除右侧设定码字数
                Code128DataFormat, // CODE128 输出格式设定
                Code128DataFormatHeadRemoveCharsSetting, // CODE128 切除左侧设定码字数
                Code128DataFormatTailRemoveCharsSetting, // CODE128 切除右侧设定码字数
                GS1128DataFormat, // GS1128 输出格式设定
                GS1128DataFormatHeadRemoveCharsSetting, // GS1128 切除左侧设定码字数
                GS1128DataFormatTailRemoveCharsSetting, // GS1128 切除右侧设定码字数
                UpcaDataFormat, // UPCA 输出格式设定
                UpcaDataFormatHeadRemoveCharsSetting, // UPCA 切除左侧设定码字数
                UpcaDataFormatTailRemoveCharsSetting, // UPCA 切除右侧设定码字数
                UpceDataFormat, // UPCE 输出格式设定
                UpceDataFormatHeadRemoveCharsSetting, // UPCE 切除左侧设定码字数
                UpceDataFormatTailRemoveCharsSetting, // UPCE 切除右侧设定码字数
                EAN13DataFormat, // EAN13 输出格式设定
                EAN13DataFormatHeadRemoveCharsSetting, // EAN13 切除左侧设定码字数
                EAN13DataFormatTailRemoveCharsSetting, // EAN13 切除右侧设定码字数
                EAN8DataFormat, // EAN8 输出格式设定
                EAN8DataFormatHeadRemoveCharsSetting, // EAN8 切除左侧设定码字数
                EAN8DataFormatTailRemoveCharsSetting, // EAN8 切除右侧设定码字数

                EAN132DigitsDataFormat, // EAN13_2Digits 输出格式设定
                EAN132DigitsDataFormatHeadRemoveCharsSetting, // EAN13_2Digits 切除左侧设定码字数
                EAN132DigitsDataFormatTailRemoveCharsSetting, // EAN13_2Digits 切除右侧设定码字数
                EAN135DigitsDataFormat, // EAN13_5Digits 输出格式设定
                EAN135DigitsDataFormatHeadRemoveCharsSetting, // EAN13_5Digits 切除左侧设定码字数
                EAN135DigitsDataFormatTailRemoveCharsSetting, // EAN13_5Digits 切除右侧设定码字数
                EAN82DigitsDataFormat, // EAN8_2Digits 输出格式设定
                EAN82DigitsDataFormatHeadRemoveCharsSetting, // EAN8_2Digits 切除左侧设定码字数
                EAN82DigitsDataFormatTailRemoveCharsSetting, // EAN8_2Digits 切除右侧设定码字数
                EAN85DigitsDataFormat, // EAN8_5Digits 输出格式设定
                EAN85DigitsDataFormatHeadRemoveCharsSetting, // EAN8_5Digits 切除左侧设定码字数
                EAN85DigitsDataFormatTailRemoveCharsSetting, // EAN8_5Digits 切除右侧设定码字数
                Upca2DigitsDataFormat, // Upca2Digits 输出格式设定
                Upca2DigitsDataFormatHeadRemoveCharsSetting, // Upca2Digits 切除左侧设定码字数
                Upca2DigitsDataFormatTailRemoveCharsSetting, // Upca2Digits 切除右侧设定码字数
                Upca5DigitsDataFormat, // Upca5Digits 输出格式设定
                Upca5DigitsDataFormatHeadRemoveCharsSetting, // Upca5Digits 切除左侧设定码字数
                Upca5DigitsDataFormatTailRemoveCharsSetting, // Upca5Digits 切除右侧设定码字数
                Upce2DigitsDataFormat, // Upce2Digits 输出格式设定
                Upce2DigitsDataFormatHeadRemoveCharsSetting, // Upce2Digits 切除左侧设定码字数
                Upce2DigitsDataFormatTailRemoveCharsSetting, // Upce2Digits 切除右侧设定码字数
                Upce5DigitsDataFormat, // Upce5Digits 输出格式设定
                Upce5DigitsDataFormatHeadRemoveCharsSetting, // Upce5Digits 切除左侧设定码字数
                Upce5DigitsDataFormatTailRemoveCharsSetting, // Upce5Digits 切除右侧设定码字数

                Code93DataFormat, // CODE93 输出格式设定
                Code93DataFormatHeadRemoveCharsSetting, // CODE93 切除左侧设定码字数
                Code93DataFormatTailRemoveCharsSetting, // CODE93 切除右侧设定码字数
                I25DataFormat, // I25 输出格式设定
                I25DataFormatHeadRemoveCharsSetting, // I25 切除左侧设定码字数
                I25DataFormatTailRemoveCharsSetting, // I25 切除右侧设定码字数
                QRDataFormat, // QR 输出格式设定
                QRDataFormatHeadRemoveCharsSetting, // QR 切除左侧设定码字数
                QRDataFormatTailRemoveCharsSetting, // QR 切除右侧设定码字数
                DMDataFormat, // DM 输出格式设定
                DMDataFormatHeadRemoveCharsSetting, // DM 切除左侧设定码字数
                DMDataFormatTailRemoveCharsSetting, // DM 切除右侧设定码字数
                PDF417DataFormat, // PDF417 输出格式设定
                PDF417DataFormatHeadRemoveCharsSetting, // PDF417 切除左侧设定码字数
                PDF417DataFormatTailRemoveCharsSetting, // PDF417 切除右侧设定码字数

                // 条码前后缀设定
                Code39PrefixSuffix,
                Code39Prefix,
                Code39Suffix,
                Code39AddPrefix,
                Code39AddSuffix,

                Code32PrefixSuffix,
                Code32Prefix,
                Code32Suffix,
                Code32AddPrefix,
                Code32AddSuffix,

                Code128PrefixSuffix,
                Code128Prefix,
                Code128Suffix,
                Code128AddPrefix,
                Code128AddSuffix,

                GS1128PrefixSuffix,
                GS1128Prefix,
                GS1128Suffix,
                GS1128AddPrefix,
                GS1128AddSuffix,

                UpcaPrefixSuffix,
                UpcaPrefix,
                UpcaSuffix,
                UpcaAddPrefix,
                UpcaAddSuffix,

                UpcePrefixSuffix,
                UpcePrefix,
                UpceSuffix,
                UpceAddPrefix,
                UpceAddSuffix,

                EAN13PrefixSuffix,
                EAN13Prefix,
                EAN13Suffix,
                EAN13AddPrefix,
                EAN13AddSuffix,

                EAN8PrefixSuffix,
                EAN8Prefix,
                EAN8Suffix,
                EAN8AddPrefix,
                EAN8AddSuffix,

                EAN132DigitsPrefixSuffix,
                EAN132DigitsPrefix,
                EAN132DigitsSuffix,
                EAN132DigitsAddPrefix,
                EAN132DigitsAddSuffix,

                EAN135DigitsPrefixSuffix,
                EAN135DigitsPrefix,
                EAN135DigitsSuffix,
                EAN135DigitsAddPrefix,
                EAN135DigitsAddSuffix,

                EAN82DigitsPrefixSuffix,
                EAN82DigitsPrefix,
                EAN82DigitsSuffix,
                EAN82DigitsAddPrefix,
                EAN82DigitsAddSuffix,

                EAN85DigitsPrefixSuffix,
                EAN85DigitsPrefix,
                EAN85DigitsSuffix,
                EAN85DigitsAddPrefix,
                EAN85DigitsAddSuffix,


                Upca2DigitsPrefixSuffix,
                Upca2DigitsPrefix,
                Upca2DigitsSuffix,
                Upca2DigitsAddPrefix,
                Upca2DigitsAddSuffix,

                Upca5DigitsPrefixSuffix,
                Upca5DigitsPrefix,
                Upca5DigitsSuffix,
                Upca5DigitsAddPrefix,
                Upca5DigitsAddSuffix,

                Upce2DigitsPrefixSuffix,
                Upce2DigitsPrefix,
                Upce2DigitsSuffix,
                Upce2DigitsAddPrefix,
                Upce2DigitsAddSuffix,

                Upce5DigitsPrefixSuffix,
                Upce5DigitsPrefix,
                Upce5DigitsSuffix,
                Upce5DigitsAddPrefix,
                Upce5DigitsAddSuffix,


                Code93PrefixSuffix,
                Code93Prefix,
                Code93Suffix,
                Code93AddPrefix,
                Code93AddSuffix,

                I25PrefixSuffix,
                I25Prefix,
                I25Suffix,
                I25AddPrefix,
                I25AddSuffix,

                QRPrefixSuffix,
                QRPrefix,
                QRSuffix,
                QRAddPrefix,
                QRAddSuffix,

                DMPrefixSuffix,
                DMPrefix,
                DMSuffix,
                DMAddPrefix,
                DMAddSuffix,

                PDF417PrefixSuffix,
                PDF417Prefix,
                PDF417Suffix,
                PDF417AddPrefix,
                PDF417AddSuffix,
                LumColor,
                HidOverride,
                OCR,
                OCRTemplate,
                OCRScanDirection,
                DC,
                DCReverse,
                DCMirror,
                DFM_Switch,
                DFM_EN,
                DFM0,
                DFM1,
                DFM2,
                DFM3
            };

            // 当语言变化时，自动更新所有SettingItem的Text
            ResourceHelper.LanguageChanged -= OnLanguageChanged;
            // Removing the handler before adding it keeps a single subscription even when
            // InitSettingItems runs more than once. While subscribed, the event holds a reference
            // to this instance.
            ResourceHelper.LanguageChanged += OnLanguageChanged;
            // The texts are set right after both lists exist; calling UpdateAllTexts any earlier
            // would hit a null AllSettingItems.
            UpdateAllTexts(); // 初始化文本

            return this;
        }

        /// <summary>
        /// Ignores sender and arguments and re-applies the current language to every item that
        /// UpdateAllTexts covers.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            UpdateAllTexts();
        }

        /// <summary>
        /// 更新当前对象的所有 SettingItem 文本显示
        /// </summary>
        private void UpdateAllTexts()
        {
            // AllSettingItems is walked first, then exctraSettingItems, then the eight items named
            // below.
            foreach (var item in AllSettingItems)
            {
                // The is-pattern calls UpdateLanguage through ComboBoxSettingItem, so a combo runs
                // its own version even if that method hides the base one rather than overriding
                // it. Other items go through SettingItemBase.
                if (item is ComboBoxSettingItem cb) cb.UpdateLanguage();
                else item.UpdateLanguage();
            }

            foreach (var item in exctraSettingItems)
            {
                // The extra list holds only buttons and text items, no combo, so only the else
                // branch runs here.
                if (item is ComboBoxSettingItem cb) cb.UpdateLanguage();
                else item.UpdateLanguage();
            }

            // These items are outside both lists, so they are updated one by one. Gain1, a
            // NumberSettingItemDouble, gets its own call like the int items.
            Expo1.UpdateLanguage();
            Expo2.UpdateLanguage();
            Expo.UpdateLanguage();
            Lum.UpdateLanguage();
            Gain.UpdateLanguage();
            Gain1.UpdateLanguage();
            Gain2.UpdateLanguage();
            // ImageRunType's static type is ComboBoxSettingItem, so this call binds to the combo's
            // UpdateLanguage, just as the cb branch above does.
            ImageRunType.UpdateLanguage();
        }
    }
}
