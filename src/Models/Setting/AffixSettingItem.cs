/*
 * Setting item holding one affix string, stored through the base SetProperty helper.
 */
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    public class AffixSettingItem : SettingItemBase
    {
        private string _affix;
        public string Affix
        {
            get => _affix;
            set => SetProperty(ref _affix, value);
        }
    }
}
