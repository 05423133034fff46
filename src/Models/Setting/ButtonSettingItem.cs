/*
 * Setting item carrying a Specialdata byte that XML serialization skips.
 */
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    public class ButtonSettingItem : SettingItemBase
    {
        [XmlIgnore]
        public byte Specialdata { get; set; }
    }
}
