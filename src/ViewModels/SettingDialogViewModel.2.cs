using DraraDor.Models;
using DraraDor.Models.Setting;
using DraraDor.Utils.Mvvm;
using System;
using System.IO.Ports;
using System.Windows;
using System.Windows.Shell;

namespace DraraDor.ViewModels
{
    /// <summary>
    /// 设置对话框ViewModel
    /// </summary>
    public partial class SettingDialogViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// 获取指定类型的前后缀
        /// Specialdata: 条码类型标识
        /// </summary>
        /// <param name="item">带条码类型标识的设置项</param>
        /// <param name="device">设备设置</param>
        /// <returns>前后缀元组：参数1为前缀，参数2为后缀</returns>
        private (TextSettingItem, TextSettingItem) GetPreAfter(TextSettingItem item, DeviceSetting device)
        {
            // item must not be null, because Specialdata is read without a check. Unlike
            // GetDataformatParis, this method takes only a TextSettingItem.
            var type = item.Specialdata;
            // Codes 0 to 20 select one symbology each, and 255 selects the global prefix and
            // suffix. Adding a symbology means adding the same code to both this switch and the
            // one in GetDataformatParis.
            switch (type)
            {
                case 0:
                    return (device.Code39Prefix, device.Code39Suffix);
                case 1:
                    return (device.Code32Prefix, device.Code32Suffix);
                case 2:
                    return (device.Code128Prefix, device.Code128Suffix);
                case 3:
                    return (device.GS1128Prefix, device.GS1128Suffix);
                case 4:
                    return (device.UpcaPrefix, device.UpcaSuffix);
                case 5:
                    return (device.UpcePrefix, device.UpceSuffix);
                case 6:
                    return (device.EAN13Prefix, device.EAN13Suffix);
                case 7:
                    return (device.EAN8Prefix, device.EAN8Suffix);
                case 8:
                    // The "2Digits"/"5Digits" entries are separate symbology codes with their own
                    // prefix and suffix. They do not share settings with plain EAN13, EAN8, UPC-A
                    // or UPC-E.
                    return (device.EAN132DigitsPrefix, device.EAN132DigitsSuffix);
                case 9:
                    return (device.EAN135DigitsPrefix, device.EAN135DigitsSuffix);
                case 10:
                    return (device.EAN82DigitsPrefix, device.EAN82DigitsSuffix);
                case 11:
                    return (device.EAN85DigitsPrefix, device.EAN85DigitsSuffix);
                case 12:
                    return (device.Upca2DigitsPrefix, device.Upca2DigitsSuffix);
                case 13:
                    return (device.Upca5DigitsPrefix, device.Upca5DigitsSuffix);
                case 14:
                    return (device.Upce2DigitsPrefix, device.Upce2DigitsSuffix);
                case 15:
                    return (device.Upce5DigitsPrefix, device.Upce5DigitsSuffix);
                case 16:
                    return (device.Code93Prefix, device.Code93Suffix);
                case 17:
                    return (device.I25Prefix, device.I25Suffix);
                case 18:
                    return (device.QRPrefix, device.QRSuffix);
                case 19:
                    return (device.DMPrefix, device.DMSuffix);
                case 20:
                    return (device.PDF417Prefix, device.PDF417Suffix);
                // 255 is the largest byte value. It is kept apart from the symbology range so that
                // it cannot clash with a new symbology code.
                case 255:
                    return (device.Prefix, device.Suffix);
                default:
                    break;
            }
            // Any code outside 0 to 20 and 255 reaches this line. Callers get (null, null) and
            // must check both elements before using them.
            return (null,null);
        }
        /// <summary>
        /// 获取指定类型的数据格式
        /// </summary>
        /// <param name="item">带条码类型标识的设置项</param>
        /// <param name="device">设备设置</param>
        /// <returns>数据格式元组：参数1为数据格式，参数2为头部移除字符数，参数3为尾部移除字符数</returns>
        private (ComboBoxSettingItem, NumberSettingItem, NumberSettingItem) GetDataformatParis(SettingItemBase item, DeviceSetting device)
        {
            TextSettingItem textSettingItem = null;
            NumberSettingItem numberSettingItem = null;
            ComboBoxSettingItem comboBoxSettingItem = null;
            textSettingItem = item as TextSettingItem;
            numberSettingItem = item as NumberSettingItem;
            comboBoxSettingItem = item as ComboBoxSettingItem;
            // A null item, or one that is none of the three item types, leaves the code at 0, so
            // it resolves to the Code39 settings rather than the (null, null, null) result.
            byte type = 0;
            // The casts are tried in this order, so if one item type ever derives from another,
            // the first matching cast decides which Specialdata is read.
            if (textSettingItem != null)
            {
                type = textSettingItem.Specialdata;
            }
            else if (numberSettingItem != null)
            {
                type = numberSettingItem.Specialdata;
            }
            else if (comboBoxSettingItem != null)
            {
                type = comboBoxSettingItem.Specialdata;
            }
            // The codes here must match the codes in GetPreAfter. For example, 18 selects QR in
            // both, so a prefix and a data format for the same item refer to one symbology.
            switch (type)
            {
                case 0:
                    return (device.Code39DataFormat, device.Code39DataFormatHeadRemoveCharsSetting, device.Code39DataFormatTailRemoveCharsSetting);
                case 1:
                    return (device.Code32DataFormat, device.Code32DataFormatHeadRemoveCharsSetting, device.Code32DataFormatTailRemoveCharsSetting);
                case 2:
                    return (device.Code128DataFormat, device.Code128DataFormatHeadRemoveCharsSetting, device.Code128DataFormatTailRemoveCharsSetting);
                case 3:
                    return (device.GS1128DataFormat, device.GS1128DataFormatHeadRemoveCharsSetting, device.GS1128DataFormatTailRemoveCharsSetting);
                case 4:
                    return (device.UpcaDataFormat, device.UpcaDataFormatHeadRemoveCharsSetting, device.UpcaDataFormatTailRemoveCharsSetting);
                case 5:
                    return (device.UpceDataFormat, device.UpceDataFormatHeadRemoveCharsSetting, device.UpceDataFormatTailRemoveCharsSetting);
                case 6:
                    return (device.EAN13DataFormat, device.EAN13DataFormatHeadRemoveCharsSetting, device.EAN13DataFormatTailRemoveCharsSetting);
                case 7:
                    return (device.EAN8DataFormat, device.EAN8DataFormatHeadRemoveCharsSetting, device.EAN8DataFormatTailRemoveCharsSetting);
                case 8:
                    return (device.EAN132DigitsDataFormat, device.EAN132DigitsDataFormatHeadRemoveCharsSetting, device.EAN132DigitsDataFormatTailRemoveCharsSetting);
                case 9:
                    return (device.EAN135DigitsDataFormat, device.EAN135DigitsDataFormatHeadRemoveCharsSetting, device.EAN135DigitsDataFormatTailRemoveCharsSetting);
                case 10:
                    return (device.EAN82DigitsDataFormat, device.EAN82DigitsDataFormatHeadRemoveCharsSetting, device.EAN82DigitsDataFormatTailRemoveCharsSetting);
                case 11:
                    return (device.EAN85DigitsDataFormat, device.EAN85DigitsDataFormatHeadRemoveCharsSetting, device.EAN85DigitsDataFormatTailRemoveCharsSetting);
                case 12:
                    return (device.Upca2DigitsDataFormat, device.Upca2DigitsDataFormatHeadRemoveCharsSetting, device.Upca2DigitsDataFormatTailRemoveCharsSetting);
                case 13:
                    return (device.Upca5DigitsDataFormat, device.Upca5DigitsDataFormatHeadRemoveCharsSetting, device.Upca5DigitsDataFormatTailRemoveCharsSetting);
                case 14:
                    return (device.Upce2DigitsDataFormat, device.Upce2DigitsDataFormatHeadRemoveCharsSetting, device.Upce2DigitsDataFormatTailRemoveCharsSetting);
                case 15:
                    return (device.Upce5DigitsDataFormat, device.Upce5DigitsDataFormatHeadRemoveCharsSetting, device.Upce5DigitsDataFormatTailRemoveCharsSetting);
                case 16:
                    return (device.Code93DataFormat, device.Code93DataFormatHeadRemoveCharsSetting, device.Code93DataFormatTailRemoveCharsSetting);
                case 17:
                    return (device.I25DataFormat, device.I25DataFormatHeadRemoveCharsSetting, device.I25DataFormatTailRemoveCharsSetting);
                case 18:
                    return (device.QRDataFormat, device.QRDataFormatHeadRemoveCharsSetting, device.QRDataFormatTailRemoveCharsSetting);
                case 19:
                    return (device.DMDataFormat, device.DMDataFormatHeadRemoveCharsSetting, device.DMDataFormatTailRemoveCharsSetting);
                case 20:
                    return (device.PDF417DataFormat, device.PDF417DataFormatHeadRemoveCharsSetting, device.PDF417DataFormatTailRemoveCharsSetting);
                case 255:
                    // Element 2 of the tuple is the count of characters removed from the head, and
                    // element 3 is the count removed from the tail. For example, with head 2 and
                    // tail 1, "AB1234C" would become "1234".
                    return (device.DataFormat, device.DataFormatHeadRemoveCharsSetting, device.DataFormatTailRemoveCharsSetting);
                default:
                    break;
            }
            // Codes 21 to 254 reach this line. Callers get three nulls and must check before
            // reading any element.
            return (null, null, null);
        }
    }
}
