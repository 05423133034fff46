/*
 * Drives the settings dialog: it holds the device's setting items and model, and each change of
 * the selected item or of the typed custom hex text rebuilds a QR preview bitmap and a description
 * line. UpdateImageAndSettings is the single path for both. For ordinary items it asks
 * PageGenerateQr or GetAllQr for the image and PageGetDescription for the text. For the custom
 * entry it wraps the typed bytes in a frame with length, checksum, start and end bytes before
 * rendering it. The constructors must set the item list and DeviceAllSettingItems before the
 * selection, because the selection setter redraws at once.
 */
using System;
using DraraDor.Models;
using DraraDor.Models.Configuration;
using DraraDor.Models.Setting;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media.Imaging;
using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using Bitmap = System.Drawing.Bitmap;

namespace DraraDor.ViewModels
{

    /// <summary>
    /// 配置弹窗的ViewModel
    /// </summary>
    public partial class SettingDialogViewModel : ObservableObject, IDisposable
    {

        /// <summary>
        /// Takes the item list and device model and selects the first item. A null list throws from
        /// FirstOrDefault. An empty list leaves no selection, so neither branch of
        /// UpdateImageAndSettings draws anything.
        /// </summary>
        public SettingDialogViewModel(List<SettingItemBase> deviceSetting, DeviceSetting AllSettings)
        {
            AllSettingItems = deviceSetting;
            DeviceAllSettingItems = AllSettings;
            // Assigned last because the setter redraws immediately. If DeviceAllSettingItems were
            // still null here, the ordinary-item branch of UpdateImageAndSettings would be skipped
            // and no preview would appear.
            SelectedSettingItem = AllSettingItems.FirstOrDefault();
            // 初始化预览图
            CustomQrText = "";
        }

        /// <summary>
        /// Same as the two-argument constructor, but also keeps a DeviceConfiguration for the QR
        /// builders. It is stored before the selection is made, so the first preview already uses
        /// it.
        /// </summary>
        public SettingDialogViewModel(List<SettingItemBase> deviceSetting, DeviceSetting AllSettings, 
            DeviceConfiguration deviceConfiguration,List<byte> CodePsSetting)
        {
            Console.WriteLine("=== Constructor called ===");
            Console.WriteLine("deviceConfiguration is null: " + (deviceConfiguration == null));
            Console.WriteLine("AllSettings is null: " + (AllSettings == null));
            // Written to the field, not the property, so no change notification is raised here.
            // The first redraw below reads it back through the DeviceConfiguration getter.
            _deviceConfiguration = deviceConfiguration;
            Console.WriteLine("After assignment - _deviceConfiguration is null: " + (_deviceConfiguration == null));
            if (_deviceConfiguration != null)
            {
                // Builds the write-command bytes only to log their length and hex text; the array
                // is not kept.
                byte[] deviceByte = _deviceConfiguration.BuildDataForWriteCommand();
                Console.WriteLine("deviceByte length: " + (deviceByte != null ? deviceByte.Length : -1));
                Console.WriteLine("deviceByte: " + BitConverter.ToString(deviceByte));
            }
            AllSettingItems = deviceSetting;
            DeviceAllSettingItems = AllSettings;
            SelectedSettingItem = AllSettingItems.FirstOrDefault();
            // 初始化预览图
            CustomQrText = "";
        }

        private bool disposed = false; // To detect redundant calls




        /// <summary>
        /// 最后选中的自定义指令的值. Starts empty, as the custom frame is drawn from it as soon as
        /// the custom item is selected, even before the constructors set it.
        /// </summary>
        private string _customQrText = "";


        /// <summary>
        /// 是否是自定义指令模式
        /// </summary>
        private bool _isCustomConfigSelected;



        /// <summary>
        /// 自定义指令的输入文本
        /// </summary>
        public string CustomQrText
        {
            get => _customQrText;
            set
            {
                // Every edit of the input rebuilds the frame and the QR image. This includes
                // setting "" in the constructors, which happens after SelectedSettingItem is
                // assigned so that the custom check is already known; the value is already ""
                // then, so only the redraw runs.
                SetProperty(ref _customQrText, value);
                UpdateImageAndSettings();
            }
        }

        /// <summary>
        /// 是否是自定义指令模式
        /// </summary>
        public bool IsCustomConfigSelected
        {
            get => _isCustomConfigSelected;
            // Kept in step by the SelectedSettingItem setter. Setting it directly does not redraw
            // the preview.
            set => SetProperty(ref _isCustomConfigSelected, value);
        }

        /// <summary>
        /// 型号实例
        /// </summary>
        private DeviceSetting _deviceAllSettingItems;
        /// <summary>
        /// Setting this does not redraw. The preview picks up a new model only on the next
        /// selection or custom-text change.
        /// </summary>
        public DeviceSetting DeviceAllSettingItems
        {
            get => _deviceAllSettingItems;
            set => SetProperty(ref _deviceAllSettingItems, value);
        }

        /// <summary>
        /// 全部配置选项
        /// </summary>
        private List<SettingItemBase> _allSettingItems;
        /// <summary>
        /// Replacing the list leaves SelectedSettingItem as it was; only the constructors pick the
        /// first item.
        /// </summary>
        public List<SettingItemBase> AllSettingItems
        {
            get => _allSettingItems;
            set => SetProperty(ref _allSettingItems, value);
        }
        /// <summary>
        /// 映射成报文后的设置码的metadata
        /// </summary>
        private List<byte> _codePsSetting = new List<byte>();
        public List<byte> CodePsSetting
        {
            get => _codePsSetting;
            set => SetProperty(ref _codePsSetting, value);
        }
        private DeviceConfiguration _deviceConfiguration;


        /// <summary>
        /// Passed to PageGenerateQr and GetAllQr on every redraw. Changing it does not redraw by
        /// itself.
        /// </summary>
        public DeviceConfiguration DeviceConfiguration
        {
            get => _deviceConfiguration;
            set => SetProperty(ref _deviceConfiguration, value);
        }

        /// <summary>
        /// 选中的配置项
        /// </summary>
        private SettingItemBase _selectedSettingItem;
        public SettingItemBase SelectedSettingItem
        {
            get => _selectedSettingItem;
            set
            {

                // The two lines after this run even when the same item is set again, because they
                // do not depend on SetProperty reporting a change.
                SetProperty(ref _selectedSettingItem, value);
                // Matches either the Chinese or the English name of the custom entry, and a null
                // selection yields false. It is set before the redraw so UpdateImageAndSettings
                // sees the mode of this selection, not the previous one.
                IsCustomConfigSelected = _selectedSettingItem?.Name == "自定义配置" || _selectedSettingItem?.Name == "Custom configuration";
                UpdateImageAndSettings();
            }
        }

        /// <summary>
        /// 预览图
        /// </summary>
        private BitmapImage _imageSource;

        /// <summary>
        /// Bitmap from the latest redraw, replaced by each run of UpdateImageAndSettings and handed
        /// to UpdateImageControl. It may be null when no image could be made.
        /// </summary>
        private Bitmap imageBit;

        /// <summary>
        /// 预览图Source绑定
        /// </summary>
        public BitmapImage ImageSource
        {
            get => _imageSource;
            set => SetProperty(ref _imageSource, value);
        }

        /// <summary>
        /// 预览图右侧描述的绑定
        /// </summary>
        private string _description;
        public string Description
        {
            get => _description;
            set => SetProperty(ref _description, value);

        }

        private string _cmd;
        public string Cmd
        {
            get => _cmd;
            set => SetProperty(ref _cmd, value);

        }

        /// <summary>
        /// Only the item whose ChineseText is "设置码开关" has a bundled picture, and its text forms the
        /// resource name "DraraDor.Resources.设置码开关.png". Every other item gets null.
        /// </summary>
        private Bitmap GetBitmapFromResource(SettingItemBase baseItem)
        {
            if (baseItem.ChineseText == "设置码开关")
            {
                return GetEmbeddedImage($"DraraDor.Resources.{baseItem.ChineseText}.png");
            }
            return null;
        }

        /// <summary>
        /// This returns null when no manifest resource has the given name. The image is copied,
        /// because a Bitmap read from a stream needs that stream for as long as it lives.
        /// </summary>
        private Bitmap GetEmbeddedImage(string resourceName)
        {
            // Resources are looked up in the assembly that contains this class.
            var assembly = Assembly.GetExecutingAssembly();
            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                {
                    // 资源不存在  
                    return null;
                }
                using (var image = new System.Drawing.Bitmap(stream))
                {
                    return new System.Drawing.Bitmap(image);
                }
            }
        }

        //BitmapSource转成BitmapImage
        private BitmapImage ConvertBitmapSourceToBitmapImage(BitmapSource bitmapSource)
        {
            // Re-encodes the source as PNG into memory and loads that back as a BitmapImage, so
            // the result is built from the encoded bytes rather than the source object.
            BitmapImage bmp = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                //编码
                PngBitmapEncoder encode = new PngBitmapEncoder();
                encode.Frames.Add(BitmapFrame.Create(bitmapSource));
                encode.Save(stream);
                //创建新的
                stream.Position = 0;
                // The stream is rewound just above because Save leaves its position at the end,
                // and BitmapImage reads from the current position.
                bmp.BeginInit();
                // OnLoad makes EndInit decode the whole image at once. This is needed because the
                // MemoryStream is disposed when the using block ends.
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.StreamSource = stream;
                bmp.EndInit();
            }
            return bmp;
        }



        /// <summary>
        /// 绑定更新事件：更新预览图和报文内容
        /// </summary>
        private void UpdateImageAndSettings()
        {
            // 非自定义指令的时候，描述信息
            if (SelectedSettingItem != null && DeviceAllSettingItems != null &&
                SelectedSettingItem.Name != "自定义配置" && SelectedSettingItem.Name != "Custom configuration")
            {
                // Full configuration takes the GetAllQr path. Every other ordinary item is first
                // checked for the embedded-picture case.
                if (!(SelectedSettingItem.Name == "全部配置" || SelectedSettingItem.Name == "Full configuration"))
                {
                    bool generateCode = true;
                    // The cast assumes the "设置码开关" item is a ComboBoxSettingItem; any other type
                    // throws InvalidCastException. With Value 1 the bundled picture replaces the
                    // generated code, and a missing resource leaves imageBit null.
                    if(SelectedSettingItem.ChineseText == "设置码开关" && ((ComboBoxSettingItem)SelectedSettingItem).Value == 1)
                    {
                        imageBit =  GetBitmapFromResource(SelectedSettingItem);
                        generateCode = false;
                    }
                    if (generateCode)
                    {
                        // PageGenerateQr can return null, and that null goes on to
                        // UpdateImageControl unchanged.
                        imageBit =
                        PageGenerateQr(SelectedSettingItem.Name, SelectedSettingItem.Command, DeviceAllSettingItems, SelectedSettingItem, DeviceConfiguration);

                    }
                }

                else
                {

                    imageBit = GetAllQr(SelectedSettingItem.Name, SelectedSettingItem.Command, DeviceAllSettingItems, DeviceConfiguration);
                }
                // The description is computed after the image for every ordinary item, Full
                // configuration included, and both are then pushed together.
                Description = PageGetDescription(SelectedSettingItem.Name, SelectedSettingItem.Command, DeviceAllSettingItems, SelectedSettingItem);
                UpdateImageControl(imageBit);
            }
            // 自定义指令的时候，单纯渲染
            if (IsCustomConfigSelected)
            {
                // The custom path builds the frame itself instead of asking the device model, so
                // it accepts any hex the user types.
                List<byte> frame = new List<byte>();
                // "0x" prefixes and every character that is not a hex digit are dropped, so
                // separators such as spaces, dashes or "0x" prefixes are all accepted: "0x41 0x42"
                // gives 41 42. This reads CustomQrText, which must not be null here; it starts as
                // "" for that reason.
                var hexString = System.Text.RegularExpressions.Regex.Replace(CustomQrText, "0[xX]|[^0-9A-Fa-f]", string.Empty);
               
                // An odd number of digits gets a leading zero so every byte has two digits: "ABC"
                // becomes "0ABC", giving 0A BC.
                if (hexString.Length % 2 != 0)
                {
                    hexString = "0" + hexString;
                }
       
             
                // Capacity is only a size hint; the list still grows as the header and trailer
                // bytes are added.
                frame.Capacity = hexString.Length / 2 + 5;
                // Walks the digits two at a time. The regex left only hex digits and the padding
                // made the length even, so every pair parses.
                for (int i = 0; i < hexString.Length; i += 2)
                {
                    frame.Add(Convert.ToByte(hexString.Substring(i, 2), 16));
                }
        
                // The payload length goes in as two bytes, low byte first. It is swapped on
                // big-endian hosts so the order stays the same, and two payload bytes give 02 00.
                // The count is cast to 16 bits, so it wraps past 65535 bytes.
                byte[] length = BitConverter.GetBytes((UInt16)frame.Count);
                if (!BitConverter.IsLittleEndian)
                {
                    Array.Reverse(length);
                }
                // Each insert at index 0 pushes the earlier bytes right, so the final order is
                // STX, 01, 01, length low, length high, then the payload.
                frame.InsertRange(0, length);
                frame.Insert(0, 0x01);
                frame.Insert(0, 0x01);
                //开始符
                frame.Insert(0, ConstInfo.STX);
                //异或效验
                byte checkSum = frame[1];
                // The XOR starts at frame[1], so it covers everything after STX up to the last
                // payload byte. For "0x41 0x42" the frame is STX 01 01 02 00 41 42, and the
                // checksum is 01^01^02^00^41^42 = 01. Empty input gives STX 01 01 00 00 with
                // checksum 00.
                for (int i = 2; i < frame.Count; i++)
                {
                    checkSum ^= frame[i];
                }
                // The checksum is appended before ETX, so ETX is not part of it.
                frame.Add(checkSum);
                //结束符
                frame.Add(ConstInfo.ETX);
                // The QR code encodes the frame as spaced uppercase hex text, "[STX] 01 01 02 00
                // 41 42 01 [ETX]" for the example above, not as raw bytes.
                imageBit = GetQrCode(BitConverter.ToString(frame.ToArray()).Replace("-", " "));
                // The description is fixed text in the current language rather than the typed hex.
                Description = ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "自定义指令" : "Custom configuration";
                UpdateImageControl(imageBit);
            }
        }
        #region 生成报文与报文描述

        /// <summary>
        /// 单项的设置码。增量配置由 GetAllQr 拼出；动作项的命令本身就是完整的帧；其余项出写入设备的帧
        /// （DeviceHelper.GetSettingFrame，成组下发的项为整组的帧）。null 表示无图。
        /// </summary>
        private Bitmap PageGenerateQr(string name, string command, DeviceSetting device, SettingItemBase selectItem, DeviceConfiguration deviceConfiguration)
        {
            // Incremental configuration is handed to GetAllQr with its own name passed on, just as
            // Full configuration is.
            if (name == "增量配置" || name == "Incremental configuration")
            {
                return GetAllQr(name, command, device, deviceConfiguration);
            }
            if (selectItem is ButtonSettingItem)
            {
                // An action item's command string is already the whole frame text. Its dashes
                // become spaces to match the spaced hex format used for the other codes.
                return GetQrCode(command.Replace("-", " "));
            }
            byte[] frame = device.GetSettingFrame(selectItem);
            // A null frame from GetSettingFrame gives no image rather than a QR code of empty
            // text.
            return frame == null ? null : DeviceHelper.GetQrCode(BitConverter.ToString(frame).Replace("-", " "));
        }



        /// <summary>
        /// Finds the text shown beside the preview. A loop over the model's items either returns
        /// "Name:Value" for a plain item whose name and command both match, or returns a combined
        /// summary when the name belongs to a group of related settings. After the loop, action
        /// items and incremental configuration are handled by name, and any other name is returned
        /// unchanged.
        /// </summary>
        private string PageGetDescription(string name, string command, DeviceSetting device, SettingItemBase selectitem)
        {
            Console.WriteLine("name:" + name);
            // 根据name和commond来索引对应的配置项
            foreach (var item in device.AllSettingItems)
            {
                // 匹配 分两类，一类是中英文分开的
                if (name == item.Name || name == item.ChineseText || name == item.EnglishText)
                {
                    // Names in this list are kept out of the single-item output. They fall through
                    // to the group summaries below, which show all related settings in one line.
                    if (!(name == "波特率" || name == "停止位" || name == "校验位" || 
                 name == "条码长度前缀" || name == "字节高低位" 
                || name == "CRC校验后缀" || name == "CRC校验格式"
                || name == "启动音" || name == "识别成功提示音" 
                || name == "配置成功提示音" || name == "全局解码超时时间(*100ms)" || name == "单次解码超时时间(*100ms)"
                || name == "自定义前缀" || name == "自定义后缀"
                || name == "功耗模式" || name == "sleep模式间隔时间(*100ms)" 
                || name == "解码模式" || name == "HID键盘配置"|| name == "Code Page"
                 || name == "解码模式" ||
                 name == "Baud Rate" || name == "Stop Bits" || name == "Check Bits" ||
                  name == "Barcode Length Prefix" || name == "Endianess" ||
                  name == "CRC Check Suffix" || name == "CRC Checksum Format" ||
                  name == "Startup Beep" || name == "Good Read Beep" ||
                  name == "Good Set Beep" || name == "Global Decoding Timeout(*100ms)" || name == "Once Decoding Timeout(*100ms)" ||
                  name == "Prefix" || name == "Suffix" ||
                  name == "Pow Mode" || name == "Sleep Interval Time(*100ms)" ||
                  name == "Decode Mode" || name == "Keyboard Country"|| name == "Code Page"
                  || name == "解码模式" ||
                  name == "OCR模版" ||name== "OCR Template" ||
                  name == "OCR扫描方向" || name=="OCR Scan Direction"))
                    {
                        // Prefix, suffix and data-format items also skip the single-item output;
                        // their text is built further down with a symbology label.
                        if (name == device.AddSuffix.ChineseText || name == device.AddSuffix.EnglishText ||
                            name == device.AddPrefix.EnglishText || name == device.AddPrefix.ChineseText ||
                            name == device.DataFormat.EnglishText || name == device.DataFormat.ChineseText ||
                            name == device.DataFormatHeadRemoveCharsSetting.EnglishText || 
                            name == device.DataFormatHeadRemoveCharsSetting.ChineseText||
                            name == device.DataFormatTailRemoveCharsSetting.EnglishText || 
                            name == device.DataFormatTailRemoveCharsSetting.ChineseText)
                        {

                        }
                        else
                        {
                            // Both name and command must match, so an item with the same name but
                            // another command is passed over and the search moves on.
                            if (command == item.Command)
                            {
                                if (item is NumberSettingItem numberItem)
                                {
                                    return $"{numberItem.Name}:{numberItem.Value}";
                                }
                                else if (item is ComboBoxSettingItem comboBox)
                                {
                                    // 获取意义明确的配置值的文本表述
                                    var comboBoxValueText = string.Empty;
                                    // Reverse lookup from the stored value to its display key:
                                    // with pairs {"Off":0,"On":1} and Value 1 the text is "On".
                                    // The first matching key wins, and no match leaves the text
                                    // empty.
                                    foreach (var key in comboBox.DisplayKeyValuePairs.Keys)
                                    {
                                        if (comboBox.DisplayKeyValuePairs[key] == comboBox.Value)
                                        {
                                            comboBoxValueText = key;
                                            break;
                                        }
                                    }
                                    Console.WriteLine(comboBoxValueText);
                                    return comboBox.Name + ":" + comboBoxValueText;
                                }
                            }
                            // Reached for a matched item that is neither a number nor a combo box,
                            // or whose command differs. Skipping to the next item also skips the
                            // group checks for this round.
                            continue;
                        }   
                    }
                }

                // The group checks below read only name, selectitem and device, not the loop item,
                // so the first iteration that reaches them returns the same text whatever the item
                // is. With an empty AllSettingItems they never run, and the name falls to the
                // checks after the loop.
                if (name == "波特率" || name == "停止位" || name == "校验位" ||
                    name == "Baud Rate" || name == "Stop Bits" || name == "Check Bits")
                {
                    //串口部分的搜索：波特率、校验位、停止位
                    var serialPortBaudRateSettingValueText = string.Empty;
                    var serialPortParitySettingValueText = string.Empty;
                    var serialPortStopBitsValueText = string.Empty;
                    foreach (var key in device.SerialPortBaudRateSetting.DisplayKeyValuePairs.Keys)
                    {
                        if (device.SerialPortBaudRateSetting.DisplayKeyValuePairs[key] == device.SerialPortBaudRateSetting.Value)
                        {
                            serialPortBaudRateSettingValueText = key;
                            break;
                        }
                    }

                    foreach (var key in device.SerialPortParitySetting.DisplayKeyValuePairs.Keys)
                    {
                        if (device.SerialPortParitySetting.DisplayKeyValuePairs[key] == device.SerialPortParitySetting.Value)
                        {
                            serialPortParitySettingValueText = key;
                            break;
                        }
                    }

                    foreach (var key in device.SerialPortStopBitsSetting.DisplayKeyValuePairs.Keys)
                    {
                        if (device.SerialPortStopBitsSetting.DisplayKeyValuePairs[key] == device.SerialPortStopBitsSetting.Value)
                        {
                            serialPortStopBitsValueText = key;
                            break;
                        }

                    }
                    // All three serial-port values are listed whichever one was picked, with
                    // labels in the current language.
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                        ? $"波特率:{serialPortBaudRateSettingValueText},校验位:{serialPortParitySettingValueText}," +
                          $"停止位:{serialPortStopBitsValueText}"
                        : $"Baud Rate:{serialPortBaudRateSettingValueText},Check Bits:{serialPortParitySettingValueText}," +
                          $"Stop Bits:{serialPortStopBitsValueText}";


                }
                // The four length-output settings are summarised together, each by its display
                // key, whichever one was picked.
                if (name == "条码长度输出" || name == "字节高低位" ||
                    name == "输出CRC校验" || name == "CRC校验格式"||
                    name == "Barcode Length Prefix" || name == "Endianess" ||
                    name == "CRC Check Suffix" || name == "CRC Checksum Format")
                {
                    var lengthOutputData0Text = string.Empty;
                    var lengthOutputData1Text = string.Empty;
                    var lengthOutputData2Text = string.Empty;
                    var lengthOutputData3Text = string.Empty;
                    foreach (var key in device.LengthOutputData0.DisplayKeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData0.DisplayKeyValuePairs[key] == device.LengthOutputData0.Value)
                        {
                            lengthOutputData0Text = key;
                            break;
                        }
                    }

                  

                    foreach (var key in device.LengthOutputData1.DisplayKeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData1.DisplayKeyValuePairs[key] == device.LengthOutputData1.Value)
                        {
                            lengthOutputData1Text = key;
                            break;
                        }
                    }

                    foreach (var key in device.LengthOutputData2.DisplayKeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData2.DisplayKeyValuePairs[key] == device.LengthOutputData2.Value)
                        {
                            lengthOutputData2Text = key;
                            break;
                        }

                    }

                    foreach (var key in device.LengthOutputData3.DisplayKeyValuePairs.Keys)
                    {
                        if (device.LengthOutputData3.DisplayKeyValuePairs[key] == device.LengthOutputData3.Value)
                        {
                            lengthOutputData3Text = key;
                            break;
                        }

                    }
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                        ?$"条码长度输出:{lengthOutputData0Text},字节高低位:{lengthOutputData1Text}" +
                          $",输出CRC校验:{lengthOutputData2Text},CRC校验格式:{lengthOutputData3Text}"
                         : $"Barcode Length Prefix:{lengthOutputData0Text},Endianess:{lengthOutputData1Text}" +
                        $",CRC Check Suffix:{lengthOutputData2Text},CRC Checksum Format:{lengthOutputData3Text}"
                        ;
                }
                // The three beep settings are summarised together in the same way.
                if ( name == "启动音" || name == "识别成功提示音" ||
                    name == "配置成功提示音"|| name == "Startup Beep" || name == "Good Read Beep" ||
             name == "Good Set Beep")
                {
                    var startVoiceText = string.Empty;
                    var qrIdentifyVoiceText = string.Empty;
                    var qrSettingVoiceText = string.Empty;
                    foreach (var key in device.StartVoice.DisplayKeyValuePairs.Keys)
                    {
                        if (device.StartVoice.DisplayKeyValuePairs[key] == device.StartVoice.Value)
                        {
                            startVoiceText = key;
                            break;
                        }
                    }

                 
                    foreach (var key in device.QrIdentifyVoice.DisplayKeyValuePairs.Keys)
                    {
                        if (device.QrIdentifyVoice.DisplayKeyValuePairs[key] == device.QrIdentifyVoice.Value)
                        {
                            qrIdentifyVoiceText = key;
                            break;
                        }

                    }

                    foreach (var key in device.QrSettingVoice.DisplayKeyValuePairs.Keys)
                    {
                        if (device.QrSettingVoice.DisplayKeyValuePairs[key] == device.QrSettingVoice.Value)
                        {
                            qrSettingVoiceText = key;
                            break;
                        }

                    }
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                        ? $"启动音:{startVoiceText},识别成功提示音:{qrIdentifyVoiceText},配置成功提示音:{qrSettingVoiceText}"
                        : $"Startup Beep:{startVoiceText},Good Read Beep:{qrIdentifyVoiceText},Good Set Beep:{qrSettingVoiceText}";
                }
                // Template and scan direction are shown together, template first, regardless of
                // which one matched.
                if (name == "OCR模版" ||
                                  name=="OCR扫描方向" ||name == "OCR Scan Direction" ||
             name == "OCR Template")
                {
                    var OCRScanDirectionText = string.Empty;
                    var OCRTemplateText = string.Empty;
                  
                    foreach (var key in device.OCRScanDirection.DisplayKeyValuePairs.Keys)
                    {
                        if (device.OCRScanDirection.DisplayKeyValuePairs[key] == device.OCRScanDirection.Value)
                        {
                            OCRScanDirectionText = key;
                            break;
                        }
                    }


                    foreach (var key in device.OCRTemplate.DisplayKeyValuePairs.Keys)
                    {
                        if (device.OCRTemplate.DisplayKeyValuePairs[key] == device.OCRTemplate.Value)
                        {
                            OCRTemplateText = key;
                            break;
                        }

                    }

                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                        ? $"OCR模板:{OCRTemplateText},OCR扫描方向:{OCRScanDirectionText}"
                        : $"OCR Template:{OCRTemplateText},OCR Scan Direction:{OCRScanDirectionText}";
                }
                // Timeouts are shown as raw counts in steps of 100 ms, as the labels state: a
                // Value of 30 reads as 30, meaning 3 seconds.
                if (name == "全局解码超时时间(*100ms)" || name == "单次解码超时时间(*100ms)"|| name == "Global Decoding Timeout(*100ms)" || name == "Once Decoding Timeout(*100ms)")
                {
         

                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                        ? $"全局解码超时时间(*100ms):{device.TimeOutSet.Value},单次解码超时时间(*100ms):{device.TimeOutSetData1.Value}"
                        : $"Global Decoding Timeout(*100ms):{device.TimeOutSet.Value},Once Decoding Timeout(*100ms):{device.TimeOutSetData1.Value}";
                }
                // The cast requires the "前缀后缀" item to be a TextSettingItem. Its Specialdata
                // selects the prefix and suffix pair from GetPreAfter, whose first element is not
                // needed here.
                if (selectitem.ChineseText.Contains("前缀后缀"))
                {
                    var (_, prefixSetting, suffixSetting) = device.GetPreAfter(((TextSettingItem)selectitem).Specialdata);
                    var prefixHex = prefixSetting.IsHexFormat ? "(hex)" : "";
                    var suffixHex = suffixSetting.IsHexFormat ? "(hex)" : "";
                    // The symbology label, such as "Code 128" or "Global", comes first. When
                    // GetSymbologyLabel returns null, it concatenates as an empty string.
                    var symbologyLabel = GetSymbologyLabel(selectitem, device);
                    // The Chinese text joins the label and "前缀" without a space. With Specialdata
                    // 0x02 and a hex prefix, the English reads "Code 128 Prefix(hex):...,
                    // Suffix:...".
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                        ? (symbologyLabel + "前缀" + prefixHex + ":" + prefixSetting.Value + ",后缀" + suffixHex + ":" + suffixSetting.Value)
                        : (symbologyLabel + " Prefix" + prefixHex + ":" + prefixSetting.Value + ", Suffix" + suffixHex + ":" + suffixSetting.Value);

                }
                // A single prefix item, which must be a TextSettingItem. The label comes from its
                // own Specialdata, and the name follows directly in Chinese or after a space in
                // English.
                if (name == device.AddPrefix.ChineseText || name == device.AddPrefix.EnglishText)
                {
                    TextSettingItem textItem = (TextSettingItem)selectitem;

                    var prefixHex = textItem.IsHexFormat ? "(hex)" : "";
                    var symbologyLabel = GetSymbologyLabel(selectitem, device);
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                       ? (symbologyLabel + textItem.Name + prefixHex + ":" + textItem.Value)
                       : (symbologyLabel + " " + textItem.Name + prefixHex + ":" + textItem.Value);
                }
                // The four template items show ChineseText or EnglishText according to the
                // language instead of Name, followed by their value.
                if (selectitem.ChineseText == "模版0" || selectitem.ChineseText == "模版1" 
                    || selectitem.ChineseText == "模版2" || selectitem.ChineseText == "模版3")
                {
                    TextSettingItem textItem = (TextSettingItem)selectitem;
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                       ? (selectitem.ChineseText + ":" + textItem.Value):( selectitem.EnglishText + ":" + textItem.Value);
                }
                // Mirrors the prefix case for a single suffix item, with the same cast and label
                // rules.
                if (name == device.AddSuffix.ChineseText || name == device.AddSuffix.EnglishText)
                {
                    TextSettingItem textItem = (TextSettingItem)selectitem;
            
                    var prefixHex = textItem.IsHexFormat ? "(hex)" : "";
                    var symbologyLabel = GetSymbologyLabel(selectitem, device);
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                       ? (symbologyLabel + textItem.Name + prefixHex + ":" + textItem.Value)
                       : (symbologyLabel + " " + textItem.Name + prefixHex + ":" + textItem.Value);
                }
                // GetDataFormatSettings returns three settings for this item's group. The first is
                // read as a combo box for its display key, and the other two are shown by raw
                // Value.
                if (selectitem.ChineseText.Contains("数据格式化"))
                {
                    var (DataFormatSetting, DataFormatHeadCharsSetting, DataFormatTailCharsSetting) = GetDataFormatSettings(selectitem, device);
                    var dataFormatValueText = string.Empty;

                    foreach (var key in DataFormatSetting.DisplayKeyValuePairs.Keys)
                    {
                        if (DataFormatSetting.DisplayKeyValuePairs[key] == DataFormatSetting.Value)
                        {
                            dataFormatValueText = key;
                            break;
                        }
                    }
                    var symbologyLabel = GetSymbologyLabel(selectitem, device);
                    return ResourceHelper.CurrentLanguage == AppLanguage.Chinese
                       ? ($"{symbologyLabel}{DataFormatSetting.Name}:{dataFormatValueText}," +
                       $"{DataFormatHeadCharsSetting.Name}:{DataFormatHeadCharsSetting.Value}," +
                       $"{DataFormatTailCharsSetting.Name}:{DataFormatTailCharsSetting.Value}")
                       : ($"{symbologyLabel} {DataFormatSetting.Name}:{dataFormatValueText}," +
                       $"{DataFormatHeadCharsSetting.Name}:{DataFormatHeadCharsSetting.Value}," +
                       $"{DataFormatTailCharsSetting.Name}:{DataFormatTailCharsSetting.Value}");
                }
                // Compared with Name alone rather than with both ChineseText and EnglishText.
                // Sleep time and decode mode are shown by raw Value; only power mode is mapped to
                // its display key.
                if (name== device.PowMode.Name || name== device.SleepTime.Name
                    || name == device.DecodeMode.Name)
                {
                   
                    var PowModeText = string.Empty;

                    foreach (var key in device.PowMode.DisplayKeyValuePairs.Keys)
                    {
                        if (device.PowMode.DisplayKeyValuePairs[key] == device.PowMode.Value)
                        {
                            PowModeText = key;
                            break;
                        }
                    }
                
                    return $"{device.PowMode.Name}:{PowModeText},{device.SleepTime.Name}:{device.SleepTime.Value},{device.DecodeMode.Name}:{device.DecodeMode.Value}";
                }
                // Keyboard layout and code page are both mapped to display keys and shown
                // together.
                if (name == device.HidKeyBoard.Name || name == device.CodePage.Name)
                {

                    var hidKeyBoardText = string.Empty;

                    foreach (var key in device.HidKeyBoard.DisplayKeyValuePairs.Keys)
                    {
                        if (device.HidKeyBoard.DisplayKeyValuePairs[key] == device.HidKeyBoard.Value)
                        {
                            hidKeyBoardText = key;
                            break;
                        }
                    }
                    var CodePageText = string.Empty;

                    foreach (var key in device.CodePage.DisplayKeyValuePairs.Keys)
                    {
                        if (device.CodePage.DisplayKeyValuePairs[key] == device.CodePage.Value)
                        {
                            CodePageText = key;
                            break;
                        }


                    }
                   
                    return $"{device.HidKeyBoard.Name}:{hidKeyBoardText},{device.CodePage.Name}:{CodePageText}";
                }
            }
            // After the loop, action items use their own name as the description, while clearing
            // prefixes and suffixes gets a fixed phrase.
            if (name == device.RestoreFactoryDefault.Name)
            {
                return device.RestoreFactoryDefault.Name;
            }

            if (name == device.ReSet.Name)
            {
                return device.ReSet.Name;
            }

            if (name == device.ClearSuffixAndPrefix.Name)
            {
                return ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "清除前后缀":"Remove prefixes and suffixes";
            }
            if (name == device.ToUVC.Name)
            {
                return device.ToUVC.Name;
            }
         
            if (name == device.ToBoot.Name)
            {
                return device.ToBoot.Name;
            }
            if (name == device.OtherTriggerSetting.Name)
            {
                return device.OtherTriggerSetting.Name;
            }
            if (name == device.OtherCancelSetting.Name)
            {
                return device.OtherCancelSetting.Name;
            }
            // Incremental configuration lists the changed settings through DeviceHelper. This
            // check is reached only when the loop returned nothing.
            if (name == "增量配置" || name == "Incremental configuration")
            {
                return DeviceHelper.GetChangedSettingsText(device);
            }
            // Any other name is shown unchanged, so the description is the name itself when
            // nothing matched.
            return name;

        }
        /// <summary>
        /// Maps an item's Specialdata byte to a symbology label for prefix, suffix and data-format
        /// text. Only text, number and combo-box items are read; any other type, or a null item,
        /// keeps 0, which maps to "Code 39". Bytes 0x15 to 0xFE give null, which concatenates as
        /// empty text, and 0xFF gives "全局" or "Global" by language.
        /// </summary>
        private string GetSymbologyLabel(SettingItemBase item, DeviceSetting device)
        {
            TextSettingItem TextItem = null;
            NumberSettingItem NumberItem = null;
            ComboBoxSettingItem comboBoxItem = null;
            TextItem = item as TextSettingItem;
            NumberItem = item as NumberSettingItem;
            comboBoxItem = item as ComboBoxSettingItem;
            byte specialDataForPre = 0;
            if (TextItem != null)
            {
                specialDataForPre = TextItem.Specialdata;
            }
            else if (NumberItem != null)
            {
                specialDataForPre = NumberItem.Specialdata;
            }
            else if (comboBoxItem != null)
            {
                specialDataForPre = comboBoxItem.Specialdata;
            }
            switch (specialDataForPre)
            {
                case 0x00:
                    return "Code 39";
                case 0x01:
                    return "Code 32";
                case 0x02:
                    return "Code 128";
                case 0x03:
                    return "GS1 128";
                case 0x04:
                    return "UPC-A";
                case 0x05:
                    return "UPC-E";
                case 0x06:
                    return "EAN13";
                case 0x07:
                    return "EAN8";
                case 0x08:
                    return "EAN13+2Digits";
                case 0x09:
                    return "EAN13+5Digits";
                case 0x0A:
                    return "EAN8+2Digits";
                case 0x0B:
                    return "EAN8+5Digits";
                case 0x0C:
                    return "UPC-A+2Digits";
                case 0x0D:
                    return "UPC-A+5Digits";
                case 0x0E:
                    return "UPC-E+2Digits";
                case 0x0F:
                    return "UPC-E+5Digits";
                case 0x10:
                    return "Code93";
                case 0x11:
                    return "Interleaved 2 of 5";
                case 0x12:
                    return "QR";
                case 0x13:
                    return "Data Matrix";
                case 0x14:
                    return "PDF417";
                default:
                    if (specialDataForPre == 0xFF)
                    {
                        return ResourceHelper.CurrentLanguage == AppLanguage.Chinese ? "全局" : "Global";
                    }
                        
                    break;
            }

            return null;
        }
        #endregion
    }
}
