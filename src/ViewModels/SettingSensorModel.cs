/*
 * Holds a DeviceSetting and a list of SettingItemBase items as notifying properties set through
 * SetProperty. The empty constructor leaves both null until they are assigned.
 */
using System.Collections.Generic;
using DraraDor.Models;
using DraraDor.ViewModels;
using DraraDor.Utils;
using DraraDor.Models.Setting;
using DraraDor.Utils.Mvvm;

namespace DraraDor.ViewModels
{
   public  class SettingSensorModel: ObservableObject
    {
        private DeviceSetting _deviceAllSettingItems;

        public DeviceSetting DeviceAllSettingItems
        {
            get => _deviceAllSettingItems;
            set => SetProperty(ref _deviceAllSettingItems, value);
        }
        private List<SettingItemBase> _settings;
        public List<SettingItemBase> Settings
        {
            get
            {
                return _settings;
            }
            set { SetProperty(ref _settings, value); }
        }
        public SettingSensorModel()
        {
          
        }
    }
}
