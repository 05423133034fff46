using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DraraDor.Models;
using DraraDor.Models.Setting;
using DraraDor.Utils.Helpers;
using Xunit;

namespace DraraDor.Tests
{
    /// <summary>
    /// The construction of a DeviceSetting's items, seen through the code that uses them:
    /// InitSettingItems, the language refresh and DeviceHelper's change tracking
    /// (IsDeviceSettingChanged and friends). Nothing here needs WPF at run time.
    /// </summary>
    [Collection("AppLanguage")]
    public class DeviceSettingTests
    {
        private static IEnumerable<SettingItemBase> ListedItems(DeviceSetting setting) =>
            setting.AllSettingItems.Concat(setting.exctraSettingItems);

        /// <summary>
        /// Sets ResourceHelper.CurrentLanguage without its setter, which would write config.json
        /// and swap the WPF resource dictionaries.
        /// </summary>
        private static void SetLanguage(AppLanguage language)
        {
            var config = (AppConfig)typeof(ResourceHelper)
                .GetField("_config", BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null);
            config.Language = language;
        }

        /// <summary>
        /// Raises ResourceHelper.LanguageChanged, as a language switch does, but only for the
        /// handlers that belong to this setting, so other settings in the process are left alone.
        /// </summary>
        private static void RaiseLanguageChanged(DeviceSetting setting)
        {
            var handlers = (EventHandler)typeof(ResourceHelper)
                .GetField(nameof(ResourceHelper.LanguageChanged), BindingFlags.NonPublic | BindingFlags.Static)
                .GetValue(null);
            var own = handlers.GetInvocationList().Where(h => ReferenceEquals(h.Target, setting)).ToList();
            Assert.Single(own);
            own[0].DynamicInvoke(null, EventArgs.Empty);
        }

        [Fact]
        public void NewSetting_InitialisesWithCommandTextsAndOptionsOnEveryListedItem()
        {
            var setting = new DeviceSetting().InitSettingItems();

            Assert.NotEmpty(setting.AllSettingItems);
            Assert.NotEmpty(setting.exctraSettingItems);
            foreach (var item in ListedItems(setting))
            {
                Assert.NotNull(item);
                Assert.False(string.IsNullOrEmpty(item.Command), item.ChineseText);
                Assert.False(string.IsNullOrEmpty(item.ChineseText), item.Command);
                Assert.False(string.IsNullOrEmpty(item.EnglishText), item.ChineseText);

                if (item is ComboBoxSettingItem combo)
                {
                    // The value survives the language refresh only if it is one of the options.
                    Assert.Contains(combo.DefaultValue, combo.KeyValuePairs.Values);
                    Assert.Equal(combo.DefaultValue, combo.Value);
                    // The prefix/suffix modes include 0x83 (none), which the device reports.
                    if (combo.Command == "0x0B" || combo.Command == "0x0E")
                    {
                        Assert.Contains((byte)0x83, combo.KeyValuePairs.Values);
                    }
                }
                else if (item is ButtonSettingItem button)
                {
                    // Buttons are sent as they are: a dash-separated frame from STX to ETX
                    // (Device.Frames.cs splits it on '-').
                    var bytes = button.Command.Split('-').Select(b => Convert.ToByte(b, 16)).ToArray();
                    Assert.Equal(0x02, bytes.First());
                    Assert.Equal(0x03, bytes.Last());
                }
            }
        }

        [Fact]
        public void LanguageSwitch_GivesEveryListedItemItsTextInEnglishAndChinese()
        {
            var original = ResourceHelper.CurrentLanguage;
            try
            {
                SetLanguage(AppLanguage.English);
                var setting = new DeviceSetting().InitSettingItems();
                foreach (var item in ListedItems(setting))
                {
                    Assert.Equal(item.EnglishText, item.Name);
                    if (item is ComboBoxSettingItem combo)
                    {
                        Assert.Equal(combo.KeyValuePairs.Keys.Select(k => combo.EnglishTextMap[k]).OrderBy(k => k),
                            combo.DisplayKeyValuePairs.Keys.OrderBy(k => k));
                    }
                }

                SetLanguage(AppLanguage.Chinese);
                RaiseLanguageChanged(setting);
                foreach (var item in ListedItems(setting))
                {
                    Assert.Equal(item.ChineseText, item.Name);
                    if (item is ComboBoxSettingItem combo)
                    {
                        Assert.Equal(combo.KeyValuePairs.Keys.OrderBy(k => k), combo.DisplayKeyValuePairs.Keys.OrderBy(k => k));
                    }
                }
            }
            finally
            {
                SetLanguage(original);
            }
        }

        [Fact]
        public void IsDeviceSettingChanged_ReportsAnEditUntilItIsRolledBackOrTakenAsBaseline()
        {
            // DeviceHelper.CopySettingValue cannot run here: it sets TextSettingItem.IsHexFormat,
            // whose setter needs PresentationFramework (MessageBox) as soon as it is compiled.
            var setting = new DeviceSetting().InitSettingItems();
            Assert.False(setting.IsDeviceSettingChanged());

            setting.SerialPortBaudRateSetting.Value = 6;
            Assert.True(setting.IsDeviceSettingChanged());
            // The change list names the option by its display text.
            var baudText = setting.SerialPortBaudRateSetting.DisplayKeyValuePairs.Single(p => p.Value == 6).Key;
            Assert.Contains(baudText, setting.GetChangedSettingsText());
            setting.RefreshSettingValue();
            Assert.False(setting.IsDeviceSettingChanged());

            setting.CODE128MinLenSetting.Value = 4;
            setting.Prefix.Value = "AB";
            Assert.True(setting.IsDeviceSettingChanged());
            setting.OpenDeviceCopyOldNew();
            Assert.False(setting.IsDeviceSettingChanged());
            Assert.Equal(4, setting.CODE128MinLenSetting.Value);
        }
    }
}
