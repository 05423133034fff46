using System;
using System.Linq;
using System.Windows;

namespace DraraDor.Utils.Helpers
{
    public static class ResourceHelper
    {
        public static event EventHandler LanguageChanged;
        public const string LanguageDictionaryName = "LanguageResources"; // 资源字典名称
        /// <summary>
        /// The config is loaded once, when the class is first used.
        /// </summary>
        private static AppConfig _config = ConfigManager.LoadConfig();

        public static AppLanguage CurrentLanguage
        {
            get => _config.Language;
            set
            {
                // Only a real change saves the config and swaps the dictionary, so assigning the
                // same language does nothing.
                if (_config.Language != value)
                {
                    _config.Language = value;
                    ConfigManager.SaveConfig(_config);
                    UpdateResourceDictionary();
                }
            }
        }

        //初始化
        public static void Initialize()
        {
            // Must run after Application.Current exists, because the dictionary is merged into its
            // resources.
            UpdateResourceDictionary();
        }

        public static string GetMessage(string key)
        {
            // Application.Current.Resources.Contains checks only the keys at the top level.
            // Resources that live only in merged dictionaries, such as the language dictionary,
            // produce the placeholder.
            if (Application.Current.Resources.Contains(key))
            {
                return Application.Current.Resources[key] as string;
            }

            // A missing key shows up as "[Key]" in the UI instead of an empty string or an
            // exception.
            return $"[{key}]"; // 带标识的占位符
        }

        #region 消息框提示 
        //"未连接设备，请选择相应的设备执行操作!"
        public static string DeviceNotConnected => GetMessage("DeviceNotConnected");

        //"提示信息"
        public static string PromptInfo => GetMessage("PromptInfo");

        //"操作成功"
        public static string OperationSucceeded => GetMessage("OperationSucceeded");

        //"操作失败"
        public static string OperationFailed => GetMessage("OperationFailed");

        //"Timeout !"
        public static string WriteConfigTimeout => GetMessage("WriteConfigTimeout");

        //"Save Successful ！ \nPlease re-open the device !"
        public static string WriteConfigSuccess => GetMessage("WriteConfigSuccess");

        //"预保存配置成功，确定保存配置到频闪设备中吗？"
        public static string SaveConfigConfirmation => GetMessage("SaveConfigConfirmation");

        //"Confirm"
        public static string ConfirmTitle => GetMessage("ConfirmTitle");

        //"Switch Device Fail"
        public static string SwitchFailure => GetMessage("SwitchFailure");

        //"Fail! TimeOut ！"
        public static string TimeoutFailure => GetMessage("TimeoutFailure");

        //"Please pause grabimage! "
        public static string PauseGrabimage => GetMessage("PauseGrabimage");

        //"Save Success！\nConfig files saved successfully。"
        public static string SaveSuccess => GetMessage("SaveSuccess");

        //"Device Type Change ! \nPlease re-open the device !"
        public static string DeviceTypeChange => GetMessage("DeviceTypeChange");

        //"Open Device Succeed ！"
        public static string OpendeviceSuccess => GetMessage("OpendeviceSuccess");

        //"打开设备失败！请检查连接！"
        public static string OpendeviceFail => GetMessage("OpendeviceFail");

        //"No camera found! \nPlease check connection and driver installation!"
        public static string DeviceNotFound => GetMessage("DeviceNotFound");

        //"Get Software Version Info Succeed"
        public static string SWVComSuc => GetMessage("SWVComSuc");

        //"Reset Succeed \nPlease re-connect device!""
        public static string ResetSuc => GetMessage("ResetSuc");

        //"File update result: {0}\nCOM response: {1}"
        public static string FirmwareUpdateResult => GetMessage("FirmwareUpdateResult");

        //"File updating ... \nPlease wait for it to complete its operation and do not disconnect."
        public static string UpdatingFirmware => GetMessage("UpdatingFirmware");

        //"Determine to update the File?"
        public static string ConfirmFirmwareUpdate => GetMessage("ConfirmFirmwareUpdate");

        //"Operation reminder"
        public static string OperationReminder => GetMessage("OperationReminder");

        //"No device connected!"
        public static string NoDeviceConnected => GetMessage("NoDeviceConnected");

        //"Remain:"
        public static string CutDown => GetMessage("CutDown");

        //"File update succeed! \nFile version: {0}"
        public static string FirmwareUpdateSuccess => GetMessage("FirmwareUpdateSuccess");

        //"File update failed! \nSUB_XMODEM return value：{0}! \nCOM response: {1}"
        public static string FirmwareUpdateFailure => GetMessage("FirmwareUpdateFailure");

        //"file update Fail ! \nFailed to switch to update mode and COM response: {0}"
        public static string SwitchModeFailure => GetMessage("SwitchModeFailure");

        //"file update Fail! \nFailed to switch back to app and COM response: {0}"
        public static string SwitchBackAppFailure => GetMessage("SwitchBackAppFailure");

        //"Device does not match the file! Cancel and continue to use the software!"
        public static string VersionMismatch => GetMessage("VersionMismatch");

        //"File update failed! \nXMODEM SUB command failed, current state: {0}! \nDevice will return to APP station."
        public static string XmodemFailure => GetMessage("XmodemFailure");

        //"Device no response。"
        public static string DeviceNoResponse => GetMessage("DeviceNoResponse");

        //"Change Device Type Succeed! \nPlease re-Open Device！"
        public static string DeviceTypeChangeMessage => GetMessage("DeviceTypeChangeMessage");
        #endregion

        public static string GetFormattedString(string key, params object[] args)
        {
            // string.Format throws when the text has more placeholders than args. A missing key
            // returns "[key]", which has no placeholders.
            return string.Format(GetMessage(key), args);
        }

        /// <summary>
        /// 更新语言字典文件
        /// </summary>
        private static void UpdateResourceDictionary()
        {
            // Any language other than English loads Chinese.xaml.
            string dictName = CurrentLanguage == AppLanguage.English ? "English.xaml" : "Chinese.xaml";
            
            // The language dictionary is found by the marker entry added below, so only the one
            // added by this method is replaced.
            var existingDict = Application.Current.Resources.MergedDictionaries
                .FirstOrDefault(d => d.Contains("ResourceDictionaryName") &&
                                     d["ResourceDictionaryName"].ToString() == LanguageDictionaryName);

            if (existingDict != null)
            {
                Application.Current.Resources.MergedDictionaries.Remove(existingDict);
            }

            // LanguageChanged is raised twice, once after the old dictionary is removed and once
            // after the new one is added. Handlers therefore run once with neither dictionary
            // merged.
            LanguageChanged?.Invoke(null, EventArgs.Empty);
            var newDict = new ResourceDictionary
            {
                Source = new Uri(dictName, UriKind.Relative),
            };
            // This marker lets the next call find and remove the dictionary.
            newDict["ResourceDictionaryName"] = LanguageDictionaryName;
            Application.Current.Resources.MergedDictionaries.Add(newDict);
            LanguageChanged?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 简化版的文本获取方法
        /// </summary>
        public static string GetString(string englishText, string chineseText)
        {
            // Any language other than English gets the Chinese text.
            return CurrentLanguage == AppLanguage.English ? englishText : chineseText;
        }

        /// <summary>
        /// View标题获取方法 双语
        /// </summary>
        public static string GetViewTitle(string englishTitle, string chineseTitle)
        {
            // Same rule as GetString.
            return CurrentLanguage == AppLanguage.English ? englishTitle : chineseTitle;
        }
    }
}
