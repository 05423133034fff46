/*
 * Base for serializable settings: XmlInclude lets XmlSerializer handle the listed subclasses
 * through this type. Only Name is serialized here; the other text and command properties are
 * ignored.
 */
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    [XmlInclude(typeof(NumberSettingItem))]
    [XmlInclude(typeof(ComboBoxSettingItem))]
    [XmlInclude(typeof(ButtonSettingItem))]
    [XmlInclude(typeof(TextSettingItem))]
    public abstract class SettingItemBase : ObservableObject
    {
        public string Name { get; set; }

        [XmlIgnore]
        public string preName { get; set; }

        [XmlIgnore]
        public string Command { get; set; }

        [XmlIgnore]
        public string EnglishText { get; set; }

        [XmlIgnore]
        public string ChineseText { get; set; }

        // 更新语言
        public virtual void UpdateLanguage()
        {
            var newName = ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                ? ChineseText
                : EnglishText;

            // Name changes only when the text for the current language differs, and the
            // notification is raised here because Name's plain setter raises none.
            if (Name != newName)
            {
                Name = newName;
                OnPropertyChanged(nameof(Name));
            }
        }
    }
}
