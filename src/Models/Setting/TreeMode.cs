/*
 * Tree node that holds child nodes and setting entries; CompositeItems merges the two for display,
 * and FromSettingItems builds a fixed tree of three nodes.
 */
using System.Collections.ObjectModel;
using System.Collections.Generic;
using DraraDor.Utils.Helpers;

namespace DraraDor.Models.Setting
{
    public class TreeMode
    {
        public string Name { get; set; }
        public List<TreeMode> Children { get; set; }
        public List<SettingItem> SettingItems { get; set; }

        public TreeMode()
        {
            Children = new List<TreeMode>();
            SettingItems = new List<SettingItem>();
        }

        public ObservableCollection<object> CompositeItems
        {
            get
            {
                // A new collection is built on every read, children first and then settings, so
                // edits to it are not kept and it does not follow later list changes.
                var items = new ObservableCollection<object>();

                // 添加子节点
                if (Children != null)
                {
                    foreach (var child in Children)
                    {
                        items.Add(child);
                    }
                }

                // 添加设置项
                if (SettingItems != null)
                {
                    foreach (var settingItem in SettingItems)
                    {
                        items.Add(settingItem);
                    }
                }

                return items;
            }
        }

        /// <summary>
        /// 设置码树（GenerateQRCodeDialog）：能生成设置码的设置项（数值项、下拉项，同名只列一次；成组写入的项出整组的帧，
        /// 同 DeviceHelper.GetSettingFrame），以及 GenerateQR / GetSettingSummary 按固定名称识别的组合设置和设备操作
        /// </summary>
        public static List<TreeMode> FromSettingItems(IEnumerable<SettingItemBase> settingItems)
        {
            var items = new TreeMode { Name = ResourceHelper.GetString("Setting items", "设置项") };
            foreach (var item in settingItems)
            {
                // Only number and combo-box items are taken, and a name already in the list is
                // skipped, so the first item with a given name wins and later commands under that
                // name are dropped.
                if ((item is NumberSettingItem || item is ComboBoxSettingItem) && !items.SettingItems.Exists(s => s.Name == item.Name))
                    items.SettingItems.Add(new SettingItem { Name = item.Name, Command = item.Command });
            }
            var groups = new TreeMode { Name = ResourceHelper.GetString("Combined settings", "组合设置") };
            // These group and action entries carry only a Chinese name and no command, and unlike
            // the node titles their names do not go through ResourceHelper.
            foreach (var name in new[] { "串口设置", "条码长度输出", "蜂鸣器控制", "超时时间", "前后缀设置", "降功耗模式", "HID键盘配置" })
                groups.SettingItems.Add(new SettingItem { Name = name });
            var actions = new TreeMode { Name = ResourceHelper.GetString("Device actions", "设备操作") };
            foreach (var name in new[] { "恢复出厂设置", "复位", "保存为用户默认配置", "恢复为用户默认配置", "UVC模式", "BOOT模式" })
                actions.SettingItems.Add(new SettingItem { Name = name });
            return new List<TreeMode> { items, groups, actions };
        }
    }
}
