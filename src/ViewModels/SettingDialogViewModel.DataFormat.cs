/*
 * Finds the data-format settings for a setting item. It reads the item's Specialdata code and
 * passes that code to the device setting, which returns the format, head-trim and tail-trim items.
 */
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
        /// 获取指定类型的数据格式
        /// </summary>
        /// <param name="item">带条码类型标识的设置项</param>
        /// <param name="device">设备设置</param>
        /// <returns>数据格式元组：参数1为数据格式，参数2为头部移除字符数，参数3为尾部移除字符数</returns>
        private (ComboBoxSettingItem, NumberSettingItem, NumberSettingItem) GetDataFormatSettings(SettingItemBase item, DeviceSetting device)
        {
            TextSettingItem textSettingItem = null;
            NumberSettingItem numberSettingItem = null;
            ComboBoxSettingItem comboBoxSettingItem = null;
            // `as` gives null instead of throwing when the item is not of that type, so the null
            // checks below pick the matching branch.
            textSettingItem = item as TextSettingItem;
            numberSettingItem = item as NumberSettingItem;
            comboBoxSettingItem = item as ComboBoxSettingItem;
            // An item of none of the three types keeps this default of 0.
            byte type = 0;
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
            // The mapping from code to settings is decided by DeviceSetting.GetDataFormatSettings,
            // not here.
            return device.GetDataFormatSettings(type);
        }
    }
}
