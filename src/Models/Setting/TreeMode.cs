using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace DraraDor.Models.Setting
{
    /// <summary>
    /// Recursive settings tree whose nodes hold both child nodes and setting entries.
    /// </summary>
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

        /// <summary>
        /// A new collection is built on every read, child nodes first and then settings. Changes to
        /// the collection don't reach Children or SettingItems.
        /// </summary>
        public ObservableCollection<object> CompositeItems
        {
            get
            {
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
    }
}
