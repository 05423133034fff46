/*
 * Plain name and command pair; setters raise no change notifications.
 */
using DraraDor.Utils.Mvvm;

namespace DraraDor.Models.Setting
{
    public class SettingItem : ObservableObject
    {
        public string Name { get; set; }

        public string Command { get; set; }
    }
}
