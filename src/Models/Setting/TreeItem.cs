/*
 * Named tree node with setting entries; XML serialization skips the entries, so only Name is
 * saved.
 */
using DraraDor.Utils.Mvvm;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    public class TreeItem : ObservableObject
    {
        public string Name { get; set; }

        [XmlIgnore]
        public List<SettingItem> SettingItems { get; set; }
    }
}
