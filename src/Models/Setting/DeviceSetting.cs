using DraraDor.Utils.Helpers;
using DraraDor.Utils.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;

namespace DraraDor.Models.Setting
{
    /// <summary>
    /// Holds every scanner option as a setting item and keeps their display texts in step with the
    /// interface language. InitSettingItems must run after the item properties are set, and again
    /// after each load, because the two lists are built from the property values at that moment.
    /// </summary>
    public class DeviceSetting : ObservableObject
    {
        /// <summary>
        /// XmlIgnore keeps the device link out of the saved XML, so after loading it is unset until
        /// assigned again.
        /// </summary>
        [XmlIgnore]
        public Device Device { get; set; }

        /// <summary>
        /// XmlIgnore keeps this action out of the saved XML; it stays reachable only through
        /// exctraSettingItems.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem RestoreFactoryDefault { get; set; }

        /// <summary>
        /// No XmlIgnore and not in either list, so it is saved as a property, but its text is never
        /// refreshed by UpdateAllTexts.
        /// </summary>
        public ButtonSettingItem ClearTemplate { get; set; }

        [XmlIgnore]
        public ButtonSettingItem HIDRestoreFactoryDefault { get; set; }

        [XmlIgnore]
        public ButtonSettingItem InSensorSetting { get; set; }

        [XmlIgnore]
        public ButtonSettingItem OutSensorSetting { get; set; }

        [XmlIgnore]
        public ButtonSettingItem SaveUserSetting { get; set; }

        /// <summary>
        /// Saved in the XML as a property and also listed in exctraSettingItems for text refresh.
        /// </summary>
        public ButtonSettingItem RestoreUserSetting { get; set; }

        /// <summary>
        /// Saved as a property and listed in exctraSettingItems.
        /// </summary>
        public ButtonSettingItem ReSet { get; set; }
        /// <summary>
        /// Not in either list, so UpdateAllTexts does not refresh its text.
        /// </summary>
        public ButtonSettingItem ReSetAndReFactory { get; set; }

        // 清除前缀
        public ButtonSettingItem ClearPrefix { get; set; }

        // 清除后缀
        public ButtonSettingItem ClearSuffix { get; set; }

        // 清除前后缀
        public ButtonSettingItem ClearSuffixAndPrefix { get; set; }

        // 增加 前缀
        public ButtonSettingItem AddPre { get; set; }

        // 增加 后缀
        public ButtonSettingItem AddSuf { get; set; }

        /// <summary>
        /// XmlIgnore and in neither list, so it is neither saved nor refreshed here.
        /// </summary>
        [XmlIgnore]
        public ButtonSettingItem BootToApp { get; set; }

        [XmlIgnore]
        public ButtonSettingItem UVCToApp { get; set; }

        [XmlIgnore]
        public ButtonSettingItem ToBoot { get; set; }

        [XmlIgnore]
        public ButtonSettingItem ToUVC { get; set; }

        #region 一维码
        // 1D Global Max Length Setting
        public NumberSettingItem OneDimensionalGlobalMaxLength { get; set; }

        // 1D AIMID Output Setting
        public ComboBoxSettingItem AIMID { get; set; }
            
        /// <summary>
        /// Not in either list; its text is refreshed by the explicit call at the end of
        /// UpdateAllTexts.
        /// </summary>
        public ComboBoxSettingItem ImageRunType { get; set; }

        // 1D Inverse Setting
        public ComboBoxSettingItem OneDimensionalInverse { get; set; }
        
        // GS1 Output
        public ComboBoxSettingItem GS1Output { get; set; }

        public ComboBoxSettingItem UPC_A { get; set; }

        public ComboBoxSettingItem UPC_A_Check { get; set; }

        public ComboBoxSettingItem UPC_E { get; set; }

        public ComboBoxSettingItem UPC_E_Check { get; set; }
            
        public ComboBoxSettingItem UPC_E1 { get; set; }

        public ComboBoxSettingItem UPC_E1_Check { get; set; }

        public ComboBoxSettingItem UPCEANJANextend { get; set; }
            
        public ComboBoxSettingItem UPCEANJANsup { get; set; }

        public ComboBoxSettingItem UPCEANJANsup1 { get; set; }

        public ComboBoxSettingItem EAN8_JAN8 { get; set; }
            
        public ComboBoxSettingItem EAN13_JAN13 { get; set; }

        public ComboBoxSettingItem ISBN { get; set; }
            
        public ComboBoxSettingItem CODE128 { get; set; }
            
        public ComboBoxSettingItem CODE128_outout { get; set; }

        public ComboBoxSettingItem GS1_128 { get; set; }

        public ComboBoxSettingItem GS1_128output { get; set; }

        public ComboBoxSettingItem CODE39 { get; set; }

        public ComboBoxSettingItem CODE39_Check { get; set; }

        public ComboBoxSettingItem CODE39_OutputCheck { get; set; }

        public ComboBoxSettingItem CODE39_Ascii { get; set; }

        public ComboBoxSettingItem CODE39_Trioptic { get; set; }

        public ComboBoxSettingItem CODE32 { get; set; }

        public ComboBoxSettingItem CODE32Prefix { get; set; }

        public ComboBoxSettingItem CODE93 { get; set; }

        public ComboBoxSettingItem CODE11 { get; set; }
            
        public ComboBoxSettingItem CODE11_Check { get; set; }

        public ComboBoxSettingItem CODE11_Output_Check { get; set; }

        public ComboBoxSettingItem I25 { get; set; }

        public ComboBoxSettingItem I25Check { get; set; }

        public ComboBoxSettingItem I25OutputCheck { get; set; }

        public ComboBoxSettingItem D25 { get; set; }

        public ComboBoxSettingItem CODABAR { get; set; }
            
        public ComboBoxSettingItem Codabar_notis { get; set; }

        public ComboBoxSettingItem Codabar_char { get; set; }

        public ComboBoxSettingItem Codabar_check { get; set; }
            
        public ComboBoxSettingItem Codabar_output_check { get; set; }

        public ComboBoxSettingItem MSI { get; set; }

        public ComboBoxSettingItem MSICheckDegit { get; set; }

        public ComboBoxSettingItem MSIOutputCheck { get; set; }
            
        public ComboBoxSettingItem MSIAlgorithm { get; set; }

        public ComboBoxSettingItem MSICheck { get; set; }
            
        public ComboBoxSettingItem C25 { get; set; }
            
        public ComboBoxSettingItem C25Length { get; set; }

        public ComboBoxSettingItem M25 { get; set; }
            
        public ComboBoxSettingItem M25Check { get; set; }

        public ComboBoxSettingItem M25OutputCheck { get; set; }
            
        public ComboBoxSettingItem K35 { get; set; }
            
        public ComboBoxSettingItem GS1_DATABAR_OMNI { get; set; }

        public ComboBoxSettingItem GS1_DATABAR_Limited { get; set; }
            
        public ComboBoxSettingItem GS1_DATABAR_Expanded { get; set; }

        public ComboBoxSettingItem PDF417 { get; set; }

        public ComboBoxSettingItem UPCEToUPCA { get; set; }

        public ComboBoxSettingItem UPCE1ToUPCA { get; set; }

        public ComboBoxSettingItem UPCAsyschar { get; set; }

        public ComboBoxSettingItem UPCEsyschar { get; set; }
            
        public ComboBoxSettingItem UPCE1syschar { get; set; }

        public ComboBoxSettingItem MicroPDF417 { get; set; }
            
        public ComboBoxSettingItem DM { get; set; }

        public ComboBoxSettingItem DMInverse { get; set; }
            
        public ComboBoxSettingItem GS1_DM { get; set; }

        public ComboBoxSettingItem GS1_DM_FNC1 { get; set; }

        public ComboBoxSettingItem Maxicode { get; set; }

        #endregion

        #region 二维码
        // QR code
        public ComboBoxSettingItem QR { get; set; }
        
        public ComboBoxSettingItem GS1_QR { get; set; }
        
        public ComboBoxSettingItem GS1_QR_FNC1 { get; set; }
        
        public ComboBoxSettingItem MicroQR { get; set; }

        public ComboBoxSettingItem Aztec { get; set; }

        public ComboBoxSettingItem GS1_AZ_FNC1 { get; set; }
        
        public ComboBoxSettingItem AztecInverse { get; set; }
        
        public ComboBoxSettingItem HanXin { get; set; }

        public ComboBoxSettingItem HanXinInverse { get; set; }
        
        public ComboBoxSettingItem GridMatrix { get; set; }
        
        public ComboBoxSettingItem GMInverse { get; set; }
        
        #endregion

        #region 邮码等
        public ComboBoxSettingItem Mailmark { get; set; }
        
        public ComboBoxSettingItem US_Postnet { get; set; }
    
        public ComboBoxSettingItem US_Planet { get; set; }
        
        public ComboBoxSettingItem UK_Postal { get; set; }
        
        public ComboBoxSettingItem USPS_4CB { get; set; }

        public ComboBoxSettingItem Japan_Postal { get; set; }
        #endregion

        #region 规则信息配置

        /// <summary>
        /// Australia_Post
        /// </summary>
        public ComboBoxSettingItem Australia_Post { get; set; }
        
        /// <summary>
        /// KIX_CODE
        /// </summary>
        public ComboBoxSettingItem KIX_CODE { get; set; }


        // CODE39 最小长度设定
        public NumberSettingItem CODE39MinLenSetting { get; set; }

        // CODE39 最大长度设定
        public NumberSettingItem CODE39MaxLenSetting { get; set; }

        // CODE93 最小长度设定
        public NumberSettingItem CODE93MinLenSetting { get; set; }

        // CODE93 最大长度设定
        public NumberSettingItem CODE93MaxLenSetting { get; set; }

        // CODABAR 最小长度设定
        public NumberSettingItem CODABARMinLenSetting { get; set; }

        // CODABAR 最大长度设定
        public NumberSettingItem CODABARMaxLenSetting { get; set; }

        // D25 最小长度设定
        public NumberSettingItem D25MinLenSetting { get; set; }

        // D25 最大长度设定
        public NumberSettingItem D25MaxLenSetting { get; set; }

        // I25 最小长度设定
        public NumberSettingItem I25MinLenSetting { get; set; }

        // I25 最大长度设定
        public NumberSettingItem I25MaxLenSetting { get; set; }

        // CODE11 最小长度设定
        public NumberSettingItem CODE11MinLenSetting { get; set; }

        // CODE11 最大长度设定
        public NumberSettingItem CODE11MaxLenSetting { get; set; }

        // MSI 最小长度设定
        public NumberSettingItem MSIMinLenSetting { get; set; }

        // MSI 最大长度设定
        public NumberSettingItem MSIMaxLenSetting { get; set; }


        // 安全等级设定
        public ComboBoxSettingItem SafeLevel { get; set; }

        // 反复读取等级设定
        public ComboBoxSettingItem RedundanceLevel { get; set; }

        // 字符间隙差等级设定
        public ComboBoxSettingItem CharacterGapSize { get; set; }

        // 条码空白等级设定
        public ComboBoxSettingItem BarcodeBlankLevel { get; set; }
      
        // CODE39 安全等级设定
        public ComboBoxSettingItem CODE39SafeLevel { get; set; }
      
        // CODE128 安全等级设定
        public ComboBoxSettingItem CODE128SafeLevel { get; set; }
      
        // I25 安全等级设定
        public ComboBoxSettingItem I25SafeLevel { get; set; }
       
        // GS1 DATABAR Limited 安全等级设定
        public ComboBoxSettingItem GS1_DATABAR_Limited_Safe_Level { get; set; }
      
        public ComboBoxSettingItem CC_AB { get; set; }

        public ComboBoxSettingItem DC { get; set; }

        public ComboBoxSettingItem DCReverse { get; set; }

        public ComboBoxSettingItem DCMirror { get; set; }

        public ComboBoxSettingItem CC_C { get; set; }

        public ComboBoxSettingItem TLC_39 { get; set; }

        public ComboBoxSettingItem UCC_EANCode128 { get; set; }

        public ComboBoxSettingItem ISSN { get; set; }

        public ComboBoxSettingItem ISBN1 { get; set; }
     
        public ComboBoxSettingItem Code39Safty { get; set; }

        // 描边补偿EAN82BIT
        public ComboBoxSettingItem EAN82bits { get; set; }

        // 描边补偿EAN85BIT
        public ComboBoxSettingItem EAN85bits { get; set; }

        // 描边补偿EAN132BIT
        public ComboBoxSettingItem EAN132bits { get; set; }

        // 描边补偿EAN135BIT
        public ComboBoxSettingItem EAN135bits { get; set; }

        // 描边补偿UPCA_2_bit
        public ComboBoxSettingItem UPCA2bits { get; set; }

        // 描边补偿UPCA_5_bit
        public ComboBoxSettingItem UPCA5bits { get; set; }

        // 描边补偿UPCE_2_bit
        public ComboBoxSettingItem UPCE2bits { get; set; }

        // 描边补偿UPCE_5_bit
        public ComboBoxSettingItem UPCE5bits { get; set; }
    
        public ComboBoxSettingItem UPCCOM { get; set; }
      
        //QR码ECI模式
        public ComboBoxSettingItem QRCECI { get; set; }

        //DM码ECI模式
        public ComboBoxSettingItem DMCECI { get; set; }

        //Aztec码ECI模式
        public ComboBoxSettingItem AZCECI { get; set; }

        //GM码ECI模式
        public ComboBoxSettingItem GMCECI { get; set; }

        //HX码ECI模式
        public ComboBoxSettingItem HXCECI { get; set; }

        //MAXI ECI模式
        public ComboBoxSettingItem MAXECI { get; set; }

        //PDF ECI模式
        public ComboBoxSettingItem PDFECI { get; set; }
            
        //启用译驱
        public ComboBoxSettingItem QYDecode { get; set; }

        // 译码小图裁剪上裁剪系数
        public NumberSettingItem MidTop { get; set; }

        // 译码小图裁剪下裁剪系数
        public NumberSettingItem MidBot { get; set; } 
        
        // 译码小图裁剪左裁剪系数
        public NumberSettingItem MidLeft { get; set; }

        // 译码小图裁剪右裁剪系数
        public NumberSettingItem MidRight { get; set; }

        // M25 最小长度设定
        public NumberSettingItem M25MinLenSetting { get; set; }

        // M25 最大长度设定
        public NumberSettingItem M25MaxLenSetting { get; set; }

        // CODE128 最小长度设定
        public NumberSettingItem CODE128MinLenSetting { get; set; }

        // CODE128 最大长度设定
        public NumberSettingItem CODE128MaxLenSetting { get; set; }



        #endregion

        #region 规则信息配置

        //QR码逆序解码
        public ComboBoxSettingItem QrReverse { get; set; }

        //Micro QR码逆序解码
        public ComboBoxSettingItem MicroQRReverse { get; set; }

        //PDF417码逆序解码
        public ComboBoxSettingItem PDF417Reverse { get; set; }

        //Micro PDF417码逆序解码
        public ComboBoxSettingItem MicroPDF417Reverse { get; set; }

        //EAN码EAN13格式输出
        public ComboBoxSettingItem EANATOEAN13 { get; set; }

        //Febraban 模式
        public ComboBoxSettingItem Febraban { get; set; }


        //CODE93 Blank
        public NumberSettingItem CODE93Blank { get; set; }

        #endregion



        //Turn on/off all 1D Barcode Code ID
        public ButtonSettingItem ALL1DC0 { get; set; }

        public ButtonSettingItem ALL1DC1 { get; set; }
        //Turn on/off all 2D Barcode Code ID
        public ButtonSettingItem ALL2DC0 { get; set; }

        public ButtonSettingItem ALL2DC1 { get; set; }
        //Turn on/off all EAN System Barcode Code ID

        public ButtonSettingItem ALLENA0 { get; set; }

        public ButtonSettingItem ALLENA1 { get; set; }
        // Serial Port Baud Rate
        public ComboBoxSettingItem SerialPortBaudRateSetting { get; set; }

        public ComboBoxSettingItem SerialPortStopBitsSetting { get; set; }

        public ComboBoxSettingItem SerialPortParitySetting { get; set; }

        public ComboBoxSettingItem LengthOutputData0 { get; set; }

        public ComboBoxSettingItem LengthOutputData1 { get; set; }

        public ComboBoxSettingItem LengthOutputData2 { get; set; }

        public ComboBoxSettingItem LengthOutputData3 { get; set; }

        // 每次读码间隔时间 Continuous reading mode data interval
        public NumberSettingItem ContinuousInterval { get; set; }

        // Sensitive 传感器灵敏度
        public NumberSettingItem Sensitive { get; set; }

        // FocLight 自动模式下补光灯开关状态
        public NumberSettingItem FocLight { get; set; }

        // BackLight 阈值 设置自动补光环境亮暗的判断阈值
        public NumberSettingItem BackLight { get; set; }

        // 修正使用瞄准小图基于自身的中心点偏差
        public NumberSettingItem AreaDecAimmerOffsetX { get; set; }

        // 修正使用瞄准小图基于自身的中心点偏差
        public NumberSettingItem AreaDecAimmerOffsetY { get; set; }

        // AutoBrightPloyCfg 曝光补光策略
        public ComboBoxSettingItem AutoBrightPloyCfg { get; set; }

        // OutputChannel 解码结果输出设定
        public ComboBoxSettingItem OutputChannel { get; set; }

        // BeepVolume 提示音量设置
        public NumberSettingItem BeepVolume { get; set; }

        // StartVoice 启动播报
        public ComboBoxSettingItem StartVoice { get; set; }

        // NG输出音
        public ComboBoxSettingItem NGsw { get; set; }

        // QrIdentifyVoice 未识别到条码时是否播报
        public ComboBoxSettingItem QrIdentifyVoice { get; set; }

        // QrSettingVoice 设置条码时的提示音播报
        public ComboBoxSettingItem QrSettingVoice { get; set; }

        // ModeSet 触发模式设定
        public ComboBoxSettingItem ModeSet { get; set; }

        // InverseColorRecognition 反色识别开关
        public ComboBoxSettingItem InverseColorRecognition { get; set; }

        // TimeOutSet 解码超时值设置
        public NumberSettingItem TimeOutSet { get; set; }

        // TimeOutSetData1 解码超时值设置
        public NumberSettingItem TimeOutSetData1 { get; set; }

        // LEDBlinkTimer  LED闪烁时长
        public NumberSettingItem LEDBlinkTimer { get; set; }

        // InfoOutputSet 是否输出门机条码
        public ComboBoxSettingItem InfoOutputSet { get; set; }

        // GSOutput GS1输出开关
        public ComboBoxSettingItem GSOutput { get; set; }

        // UartGSOutput GS1输出开关
        public ComboBoxSettingItem UartGSOutput { get; set; }

        // KeyboardCharConvert 
        public ComboBoxSettingItem KeyboardCharConvert { get; set; }

        // KeyboardControlChar
        public ComboBoxSettingItem KeyboardControlChar { get; set; }

        // 码制信息开关
        public ComboBoxSettingItem CodeSwitch { get; set; }

        // 条码编码前后缀设定
        public ComboBoxSettingItem PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Prefix { get; set; }

        // 后缀
        public TextSettingItem Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem AddPrefix { get; set; }

        // 自定义OEM代码设定
        public TextSettingItem OEMmes { get; set; }

        // 强制轮询
        public NumberSettingItem HidPolling { get; set; }

        // 红色激光电机控制
        public NumberSettingItem Motor { get; set; }

        // 键盘模式
        public ComboBoxSettingItem HidKeyBoard { get; set; }

        // CodePage 即键盘布局
        public ComboBoxSettingItem CodePage { get; set; }

        // CodeID
        public ComboBoxSettingItem CodeID { get; set; }

        // 字符输出间隔时间
        public NumberSettingItem KeyBoardCharDelaySetting { get; set; }

        // 电源模式
        public ComboBoxSettingItem PowMode { get; set; }

        // HID Override串口
        public ComboBoxSettingItem HidOverride { get; set; }

        // 置时间
        public NumberSettingItem SleepTime { get; set; }

        // 解码模式时间
        public NumberSettingItem DecodeMode { get; set; }
        
        // 辅助触发信号开关
        [XmlIgnore]
        public ButtonSettingItem OtherTriggerSetting { get; set; }

        // 辅助触发取消信号开关
        [XmlIgnore]
        public ButtonSettingItem OtherCancelSetting { get; set; }

        // 解码
        public ButtonSettingItem Decode { get; set; }

        // 曝光时间
        public NumberSettingItem Expo { get; set; }

        // Gain
        public NumberSettingItem Gain { get; set; }

        // 图片模式 曝光间隔1
        public NumberSettingItem Expo1 { get; set; }

        // 图片模式 增益1
        public NumberSettingItemDouble Gain1 { get; set; }

        // 图片模式 曝光间隔2
        public NumberSettingItem Expo2 { get; set; }

        // 图片模式 增益2
        public NumberSettingItem Gain2 { get; set; }

        //OEM LUM
        public NumberSettingItem Lum { get; set; }

        //对距除噪LumColor lum
        public ComboBoxSettingItem LumColor { get; set; }

        // 输出格式设定 ComboBox
        public ComboBoxSettingItem DataFormat { get; set; }
        
        // 1D切除左侧设定码字数
        public NumberSettingItem DataFormatHeadRemoveCharsSetting { get; set; }
        
        // 1D切除右侧设定码字数
        public NumberSettingItem DataFormatTailRemoveCharsSetting { get; set; }

        // CODE39 输出格式设定
        public ComboBoxSettingItem Code39DataFormat { get; set; }

        // CODE39 切除左侧设定码字数
        public NumberSettingItem Code39DataFormatHeadRemoveCharsSetting { get; set; }

        // CODE39 切除右侧设定码字数
        public NumberSettingItem Code39DataFormatTailRemoveCharsSetting { get; set; }

        // CODE32 输出格式设定
        public ComboBoxSettingItem Code32DataFormat { get; set; }

        // CODE32 切除左侧设定码字数
        public NumberSettingItem Code32DataFormatHeadRemoveCharsSetting { get; set; }

        // CODE32 切除右除设定码字数
        public NumberSettingItem Code32DataFormatTailRemoveCharsSetting { get; set; }

        // UPCA 输出格式设定
        public ComboBoxSettingItem UpcaDataFormat { get; set; }

        // UPCA 切除左侧设定码字数
        public NumberSettingItem UpcaDataFormatHeadRemoveCharsSetting { get; set; }

        // UPCA 切除右边设定码字数
        public NumberSettingItem UpcaDataFormatTailRemoveCharsSetting { get; set; }

        // UPCE 输出格式设定
        public ComboBoxSettingItem UpceDataFormat { get; set; }

        // UPCE 切除左侧设定码字数
        public NumberSettingItem UpceDataFormatHeadRemoveCharsSetting { get; set; }

        // UPCE 切除右侧设定码字数
        public NumberSettingItem UpceDataFormatTailRemoveCharsSetting { get; set; }

        // EAN13 输出格式设定
        public ComboBoxSettingItem EAN13DataFormat { get; set; }

        // EAN13 切除左侧设定码字数
        public NumberSettingItem EAN13DataFormatHeadRemoveCharsSetting { get; set; }

        // EAN13 切除右侧设定码字数
        public NumberSettingItem EAN13DataFormatTailRemoveCharsSetting { get; set; }

        // EAN8 输出格式设定
        public ComboBoxSettingItem EAN8DataFormat { get; set; }

        // EAN8 切除左侧设定码字数
        public NumberSettingItem EAN8DataFormatHeadRemoveCharsSetting { get; set; }

        // EAN8 切除右侧设定码字数
        public NumberSettingItem EAN8DataFormatTailRemoveCharsSetting { get; set; }

        // Upca2Digits 输出格式设定
        public ComboBoxSettingItem Upca2DigitsDataFormat { get; set; }
        
        // Upca2Digits 切除左侧设定码字数
        public NumberSettingItem Upca2DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upca2Digits 切除右侧设定码字数
        public NumberSettingItem Upca2DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // Upce2Digits 输出格式设定
        public ComboBoxSettingItem Upce2DigitsDataFormat { get; set; }
        
        // Upce2Digits 切除左侧设定码字数
        public NumberSettingItem Upce2DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upce2Digits 切除右侧设定码字数
        public NumberSettingItem Upce2DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN13_2Digits 输出格式设定
        public ComboBoxSettingItem EAN132DigitsDataFormat { get; set; }
        
        // EAN13_2Digits 切除左侧设定码字数
        public NumberSettingItem EAN132DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN13_2Digits 切除右侧设定码字数
        public NumberSettingItem EAN132DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN8_2Digits 输出格式设定
        public ComboBoxSettingItem EAN82DigitsDataFormat { get; set; }
        
        // EAN8_2Digits 切除左侧设定码字数
        public NumberSettingItem EAN82DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN8_2Digits 切除右侧设定码字数
        public NumberSettingItem EAN82DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // Upca5Digits 输出格式设定
        public ComboBoxSettingItem Upca5DigitsDataFormat { get; set; }
        
        // Upca5Digits 切除左侧设定码字数
        public NumberSettingItem Upca5DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upca5Digits 切除右侧设定码字数
        public NumberSettingItem Upca5DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // Upce5Digits 输出格式设定
        public ComboBoxSettingItem Upce5DigitsDataFormat { get; set; }
        
        // Upce5Digits 切除左侧设定码字数
        public NumberSettingItem Upce5DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // Upce5Digits 切除右侧设定码字数
        public NumberSettingItem Upce5DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN13_5Digits 输出格式设定
        public ComboBoxSettingItem EAN135DigitsDataFormat { get; set; }
        
        // EAN13_5Digits 切除左侧设定码字数
        public NumberSettingItem EAN135DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN13_5Digits 切除右侧设定码字数
        public NumberSettingItem EAN135DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // EAN8_5Digits 输出格式设定
        public ComboBoxSettingItem EAN85DigitsDataFormat { get; set; }
        
        // EAN8_5Digits 切除左侧设定码字数
        public NumberSettingItem EAN85DigitsDataFormatHeadRemoveCharsSetting { get; set; }
        
        // EAN8_5Digits 切除右侧设定码字数
        public NumberSettingItem EAN85DigitsDataFormatTailRemoveCharsSetting { get; set; }

        // CODE93 输出格式设定
        public ComboBoxSettingItem Code93DataFormat { get; set; }

        // CODE93 切除左侧设定码字数
        public NumberSettingItem Code93DataFormatHeadRemoveCharsSetting { get; set; }

        // CODE93 切除右侧设定码字数
        public NumberSettingItem Code93DataFormatTailRemoveCharsSetting { get; set; }

        // I25 输出格式设定
        public ComboBoxSettingItem I25DataFormat { get; set; }

        // I25 切除左侧设定码字数
        public NumberSettingItem I25DataFormatHeadRemoveCharsSetting { get; set; }

        // I25 切除右侧设定码字数
        public NumberSettingItem I25DataFormatTailRemoveCharsSetting { get; set; }

        // QR 输出格式设定
        public ComboBoxSettingItem QRDataFormat { get; set; }

        // QR 切除左侧设定码字数
        public NumberSettingItem QRDataFormatHeadRemoveCharsSetting { get; set; }

        // QR 切除右侧设定码字数
        public NumberSettingItem QRDataFormatTailRemoveCharsSetting { get; set; }

        // DM 输出格式设定
        public ComboBoxSettingItem DMDataFormat { get; set; }

        // DM 切除左侧设定码字数
        public NumberSettingItem DMDataFormatHeadRemoveCharsSetting { get; set; }

        // DM 切除右侧设定码字数
        public NumberSettingItem DMDataFormatTailRemoveCharsSetting { get; set; }

        // PDF417 输出格式设定
        public ComboBoxSettingItem PDF417DataFormat { get; set; }

        // PDF417 切除左侧设定码字数
        public NumberSettingItem PDF417DataFormatHeadRemoveCharsSetting { get; set; }

        // PDF417 切除右侧设定码字数
        public NumberSettingItem PDF417DataFormatTailRemoveCharsSetting { get; set; }

        // Code128 输出格式设定
        public ComboBoxSettingItem Code128DataFormat { get; set; }

        // Code128 切除左侧设定码字数
        public NumberSettingItem Code128DataFormatHeadRemoveCharsSetting { get; set; }

        // Code128 切除右侧设定码字数
        public NumberSettingItem Code128DataFormatTailRemoveCharsSetting { get; set; }

        // GS1128 输出格式设定
        public ComboBoxSettingItem GS1128DataFormat { get; set; }

        #region 前后缀
        // CODE39 前后缀
        public ComboBoxSettingItem Code39PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code39Prefix { get; set; }

        // 后缀
        public TextSettingItem Code39Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code39AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code39AddPrefix { get; set; }

        // CODE39 增加 前缀
        public ButtonSettingItem Code39AddPre { get; set; }

        // CODE39 增加 后缀
        public ButtonSettingItem Code39AddSuf { get; set; }



        // CODE32 前后缀
        public ComboBoxSettingItem Code32PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code32Prefix { get; set; }

        // 后缀
        public TextSettingItem Code32Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code32AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code32AddPrefix { get; set; }

        // CODE32 增加 前缀
        public ButtonSettingItem Code32AddPre { get; set; }

        // CODE32 增加 后缀
        public ButtonSettingItem Code32AddSuf { get; set; }



        // Code128 前后缀
        public ComboBoxSettingItem Code128PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code128Prefix { get; set; }

        // 后缀
        public TextSettingItem Code128Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code128AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code128AddPrefix { get; set; }

        // Code128 增加 前缀
        public ButtonSettingItem Code128AddPre { get; set; }

        // Code128 增加 后缀
        public ButtonSettingItem Code128AddSuf { get; set; }



        // GS1128 前后缀
        public ComboBoxSettingItem GS1128PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem GS1128Prefix { get; set; }

        // 后缀
        public TextSettingItem GS1128Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem GS1128AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem GS1128AddPrefix { get; set; }

        // GS1128 增加 前缀
        public ButtonSettingItem GS1128AddPre { get; set; }

        // GS1128 增加 后缀
        public ButtonSettingItem GS1128AddSuf { get; set; }



        // UPCA 前后缀
        public ComboBoxSettingItem UpcaPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem UpcaPrefix { get; set; }

        // 后缀
        public TextSettingItem UpcaSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem UpcaAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem UpcaAddPrefix { get; set; }

        // UPCA 增加 前缀
        public ButtonSettingItem UpcaAddPre { get; set; }

        // UPCA 增加 后缀
        public ButtonSettingItem UpcaAddSuf { get; set; }



        // UPCE 前后缀
        public ComboBoxSettingItem UpcePrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem UpcePrefix { get; set; }

        // 后缀
        public TextSettingItem UpceSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem UpceAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem UpceAddPrefix { get; set; }

        // UPCE 增加 前缀
        public ButtonSettingItem UpceAddPre { get; set; }

        // UPCE 增加 后缀
        public ButtonSettingItem UpceAddSuf { get; set; }



        // EAN13 前后缀
        public ComboBoxSettingItem EAN13PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN13Prefix { get; set; }

        // 后缀
        public TextSettingItem EAN13Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN13AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN13AddPrefix { get; set; }

        // EAN13 增加 前缀
        public ButtonSettingItem EAN13AddPre { get; set; }

        // EAN13 增加 后缀
        public ButtonSettingItem EAN13AddSuf { get; set; }



        // EAN8 前后缀
        public ComboBoxSettingItem EAN8PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN8Prefix { get; set; }

        // 后缀
        public TextSettingItem EAN8Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN8AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN8AddPrefix { get; set; }

        // EAN8 增加 前缀
        public ButtonSettingItem EAN8AddPre { get; set; }

        // EAN8 增加 后缀
        public ButtonSettingItem EAN8AddSuf { get; set; }




        // EAN132Digits 前后缀
        public ComboBoxSettingItem EAN132DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN132DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN132DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN132DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN132DigitsAddPrefix { get; set; }

        // EAN132Digits 增加 前缀
        public ButtonSettingItem EAN132DigitsAddPre { get; set; }

        // EAN132Digits 增加 后缀
        public ButtonSettingItem EAN132DigitsAddSuf { get; set; }

        // EAN135Digits 前后缀
        public ComboBoxSettingItem EAN135DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN135DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN135DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN135DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN135DigitsAddPrefix { get; set; }

        // EAN135Digits 增加 前缀
        public ButtonSettingItem EAN135DigitsAddPre { get; set; }

        // EAN135Digits 增加 后缀
        public ButtonSettingItem EAN135DigitsAddSuf { get; set; }

        // EAN82Digits 前后缀
        public ComboBoxSettingItem EAN82DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN82DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN82DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN82DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN82DigitsAddPrefix { get; set; }

        // EAN82Digits 增加 前缀
        public ButtonSettingItem EAN82DigitsAddPre { get; set; }

        // EAN82Digits 增加 后缀
        public ButtonSettingItem EAN82DigitsAddSuf { get; set; }

        // EAN85Digits 前后缀
        public ComboBoxSettingItem EAN85DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem EAN85DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem EAN85DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem EAN85DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem EAN85DigitsAddPrefix { get; set; }

        // EAN85Digits 增加 前缀
        public ButtonSettingItem EAN85DigitsAddPre { get; set; }

        // EAN85Digits 增加 后缀
        public ButtonSettingItem EAN85DigitsAddSuf { get; set; }


        // Upca2Digits 前后缀
        public ComboBoxSettingItem Upca2DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upca2DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upca2DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upca2DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upca2DigitsAddPrefix { get; set; }

        // Upca2Digits 增加 前缀
        public ButtonSettingItem Upca2DigitsAddPre { get; set; }

        // Upca2Digits 增加 后缀
        public ButtonSettingItem Upca2DigitsAddSuf { get; set; }

        // Upca5Digits 前后缀
        public ComboBoxSettingItem Upca5DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upca5DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upca5DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upca5DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upca5DigitsAddPrefix { get; set; }

        // Upca5Digits 增加 前缀
        public ButtonSettingItem Upca5DigitsAddPre { get; set; }

        // Upca5Digits 增加 后缀
        public ButtonSettingItem Upca5DigitsAddSuf { get; set; }

        // Upce2Digits 前后缀
        public ComboBoxSettingItem Upce2DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upce2DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upce2DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upce2DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upce2DigitsAddPrefix { get; set; }

        // Upce2Digits 增加 前缀
        public ButtonSettingItem Upce2DigitsAddPre { get; set; }

        // Upce2Digits 增加 后缀
        public ButtonSettingItem Upce2DigitsAddSuf { get; set; }

        // Upce5Digits 前后缀
        public ComboBoxSettingItem Upce5DigitsPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Upce5DigitsPrefix { get; set; }

        // 后缀
        public TextSettingItem Upce5DigitsSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Upce5DigitsAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Upce5DigitsAddPrefix { get; set; }

        // Upce5Digits 增加 前缀
        public ButtonSettingItem Upce5DigitsAddPre { get; set; }

        // Upce5Digits 增加 后缀
        public ButtonSettingItem Upce5DigitsAddSuf { get; set; }


        // CODE93 前后缀
        public ComboBoxSettingItem Code93PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem Code93Prefix { get; set; }

        // 后缀
        public TextSettingItem Code93Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem Code93AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem Code93AddPrefix { get; set; }

        // CODE93 增加 前缀
        public ButtonSettingItem Code93AddPre { get; set; }

        // CODE93 增加 后缀
        public ButtonSettingItem Code93AddSuf { get; set; }



        // I25 前后缀
        public ComboBoxSettingItem I25PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem I25Prefix { get; set; }

        // 后缀
        public TextSettingItem I25Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem I25AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem I25AddPrefix { get; set; }

        // I25 增加 前缀
        public ButtonSettingItem I25AddPre { get; set; }

        // I25 增加 后缀
        public ButtonSettingItem I25AddSuf { get; set; }



        // QR 前后缀
        public ComboBoxSettingItem QRPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem QRPrefix { get; set; }

        // 后缀
        public TextSettingItem QRSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem QRAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem QRAddPrefix { get; set; }

        // QR 增加 前缀
        public ButtonSettingItem QRAddPre { get; set; }

        // QR 增加 后缀
        public ButtonSettingItem QRAddSuf { get; set; }



        // DM 前后缀
        public ComboBoxSettingItem DMPrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem DMPrefix { get; set; }

        // 后缀
        public TextSettingItem DMSuffix { get; set; }

        // 增加尾码内容
        public TextSettingItem DMAddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem DMAddPrefix { get; set; }

        // DM 增加 前缀
        public ButtonSettingItem DMAddPre { get; set; }

        // DM 增加 后缀
        public ButtonSettingItem DMAddSuf { get; set; }



        // PDF417 前后缀
        public ComboBoxSettingItem PDF417PrefixSuffix { get; set; }

        // 前缀
        public TextSettingItem PDF417Prefix { get; set; }

        // 后缀
        public TextSettingItem PDF417Suffix { get; set; }

        // 增加尾码内容
        public TextSettingItem PDF417AddSuffix { get; set; }

        // 增加头码内容
        public TextSettingItem PDF417AddPrefix { get; set; }

        // PDF417 增加 前缀
        public ButtonSettingItem PDF417AddPre { get; set; }

        // PDF417 增加 后缀
        public ButtonSettingItem PDF417AddSuf { get; set; }

        // GS1128 切除左侧设定码字数
        public NumberSettingItem GS1128DataFormatHeadRemoveCharsSetting { get; set; }

        // GS1128 切除右侧设定码字数
        public NumberSettingItem GS1128DataFormatTailRemoveCharsSetting { get; set; }

        // 清除CODE39前缀
        public ButtonSettingItem Code39ClearPrefix { get; set; }

        // 清除CODE39后缀
        public ButtonSettingItem Code39ClearSuffix { get; set; }

        // 清除CODE32前缀
        public ButtonSettingItem Code32ClearPrefix { get; set; }

        // 清除CODE32后缀
        public ButtonSettingItem Code32ClearSuffix { get; set; }

        // 清除CODE128前缀
        public ButtonSettingItem Code128ClearPrefix { get; set; }

        // 清除CODE128后缀
        public ButtonSettingItem Code128ClearSuffix { get; set; }

        // 清除GS1128前缀
        public ButtonSettingItem GS1128ClearPrefix { get; set; }

        // 清除GS1128后缀
        public ButtonSettingItem GS1128ClearSuffix { get; set; }

        // 清除UPCA前缀
        public ButtonSettingItem UpcaClearPrefix { get; set; }

        // 清除UPCA后缀
        public ButtonSettingItem UpcaClearSuffix { get; set; }

        // 清除UPCE前缀
        public ButtonSettingItem UpceClearPrefix { get; set; }

        // 清除UPCE后缀
        public ButtonSettingItem UpceClearSuffix { get; set; }

        // 清除EAN13前缀
        public ButtonSettingItem EAN13ClearPrefix { get; set; }

        // 清除EAN13后缀
        public ButtonSettingItem EAN13ClearSuffix { get; set; }

        // 清除EAN8前缀
        public ButtonSettingItem EAN8ClearPrefix { get; set; }

        // 清除EAN8后缀
        public ButtonSettingItem EAN8ClearSuffix { get; set; }

        // 清除EAN132前缀
        public ButtonSettingItem EAN132DigitsClearPrefix { get; set; }

        // 清除EAN132后缀
        public ButtonSettingItem EAN132DigitsClearSuffix { get; set; }

        // 清除EAN135前缀
        public ButtonSettingItem EAN135DigitsClearPrefix { get; set; }

        // 清除EAN135后缀
        public ButtonSettingItem EAN135DigitsClearSuffix { get; set; }

        // 清除EAN82前缀
        public ButtonSettingItem EAN82DigitsClearPrefix { get; set; }

        // 清除EAN82后缀
        public ButtonSettingItem EAN82DigitsClearSuffix { get; set; }

        // 清除EAN85前缀
        public ButtonSettingItem EAN85DigitsClearPrefix { get; set; }

        // 清除EAN85后缀
        public ButtonSettingItem EAN85DigitsClearSuffix { get; set; }

        // 清除Upca2前缀
        public ButtonSettingItem Upca2DigitsClearPrefix { get; set; }

        // 清除Upca2后缀
        public ButtonSettingItem Upca2DigitsClearSuffix { get; set; }

        // 清除Upca5前缀
        public ButtonSettingItem Upca5DigitsClearPrefix { get; set; }

        // 清除Upca5后缀
        public ButtonSettingItem Upca5DigitsClearSuffix { get; set; }

        // 清除Upce2前缀
        public ButtonSettingItem Upce2DigitsClearPrefix { get; set; }

        // 清除Upce2后缀
        public ButtonSettingItem Upce2DigitsClearSuffix { get; set; }

        // 清除Upce5前缀
        public ButtonSettingItem Upce5DigitsClearPrefix { get; set; }

        // 清除Upce5后缀
        public ButtonSettingItem Upce5DigitsClearSuffix { get; set; }

        // 清除CODE93前缀
        public ButtonSettingItem Code93ClearPrefix { get; set; }

        // 清除CODE93后缀
        public ButtonSettingItem Code93ClearSuffix { get; set; }

        // 清除I25前缀
        public ButtonSettingItem I25ClearPrefix { get; set; }

        // 清除I25后缀
        public ButtonSettingItem I25ClearSuffix { get; set; }

        // 清除QR前缀
        public ButtonSettingItem QRClearPrefix { get; set; }

        // 清除QR后缀
        public ButtonSettingItem QRClearSuffix { get; set; }

        // 清除DM前缀
        public ButtonSettingItem DMClearPrefix { get; set; }

        // 清除DM后缀
        public ButtonSettingItem DMClearSuffix { get; set; }

        // 清除PDF417前缀
        public ButtonSettingItem PDF417ClearPrefix { get; set; }

        // 清除PDF417后缀
        public ButtonSettingItem PDF417ClearSuffix { get; set; }



        // 清除CODE39前后缀
        public ButtonSettingItem Code39ClearPrefixSuffix { get; set; }

        // 清除CODE32前后缀
        public ButtonSettingItem Code32ClearPrefixSuffix { get; set; }

        // 清除CODE128前后缀
        public ButtonSettingItem Code128ClearPrefixSuffix { get; set; }

        // 清除GS1128前后缀
        public ButtonSettingItem GS1128ClearPrefixSuffix { get; set; }

        // 清除UPCA前后缀
        public ButtonSettingItem UpcaClearPrefixSuffix { get; set; }

        // 清除UPCE前后缀
        public ButtonSettingItem UpceClearPrefixSuffix { get; set; }

        // 清除EAN13前后缀
        public ButtonSettingItem EAN13ClearPrefixSuffix { get; set; }

        // 清除EAN8前后缀
        public ButtonSettingItem EAN8ClearPrefixSuffix { get; set; }

        // 清除EAN132前后缀
        public ButtonSettingItem EAN132DigitsClearPrefixSuffix { get; set; }

        // 清除EAN135前后缀
        public ButtonSettingItem EAN135DigitsClearPrefixSuffix { get; set; }

        // 清除EAN82前后缀
        public ButtonSettingItem EAN82DigitsClearPrefixSuffix { get; set; }

        // 清除EAN85前后缀
        public ButtonSettingItem EAN85DigitsClearPrefixSuffix { get; set; }

        // 清除Upca2前后缀
        public ButtonSettingItem Upca2DigitsClearPrefixSuffix { get; set; }

        // 清除Upca5前后缀
        public ButtonSettingItem Upca5DigitsClearPrefixSuffix { get; set; }

        // 清除Upce2前后缀
        public ButtonSettingItem Upce2DigitsClearPrefixSuffix { get; set; }

        // 清除Upce5前后缀
        public ButtonSettingItem Upce5DigitsClearPrefixSuffix { get; set; }

        // 清除CODE93前后缀
        public ButtonSettingItem Code93ClearPrefixSuffix { get; set; }

        // 清除I25前后缀
        public ButtonSettingItem I25ClearPrefixSuffix { get; set; }

        // 清除QR前后缀
        public ButtonSettingItem QRClearPrefixSuffix { get; set; }

        // 清除DM前后缀
        public ButtonSettingItem DMClearPrefixSuffix { get; set; }

        // 清除PDF417前后缀
        public ButtonSettingItem PDF417ClearPrefixSuffix { get; set; }



        // 追加 通用前后缀
        public TextSettingItem ExtraSuffixAndPrefix { get; set; }

        // 追加 CODE39 前后缀
        public TextSettingItem Code39ExtraPrefixSuffix { get; set; }

        // 追加 CODE32 前后缀
        public TextSettingItem Code32ExtraPrefixSuffix { get; set; }

        // 追加 Code128 前后缀
        public TextSettingItem Code128ExtraPrefixSuffix { get; set; }

        // 追加 GS1128 前后缀
        public TextSettingItem GS1128ExtraPrefixSuffix { get; set; }

        // 追加 UPCA 前后缀
        public TextSettingItem UpcaExtraPrefixSuffix { get; set; }

        // 追加 UPCE 前后缀
        public TextSettingItem UpceExtraPrefixSuffix { get; set; }

        // 追加 EAN13 前后缀
        public TextSettingItem EAN13ExtraPrefixSuffix { get; set; }

        // 追加 EAN8 前后缀
        public TextSettingItem EAN8ExtraPrefixSuffix { get; set; }

        // 追加 EAN132 前后缀
        public TextSettingItem EAN132DigitsExtraPrefixSuffix { get; set; }

        // 追加 EAN135 前后缀
        public TextSettingItem EAN135DigitsExtraPrefixSuffix { get; set; }

        // 追加 EAN82 前后缀
        public TextSettingItem EAN82DigitsExtraPrefixSuffix { get; set; }

        // 追加 EAN85 前后缀
        public TextSettingItem EAN85DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upca2 前后缀
        public TextSettingItem Upca2DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upca5 前后缀
        public TextSettingItem Upca5DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upce2 前后缀
        public TextSettingItem Upce2DigitsExtraPrefixSuffix { get; set; }

        // 追加 Upce5 前后缀
        public TextSettingItem Upce5DigitsExtraPrefixSuffix { get; set; }

        // 追加 CODE93 前后缀
        public TextSettingItem Code93ExtraPrefixSuffix { get; set; }

        // 追加 I25 前后缀
        public TextSettingItem I25ExtraPrefixSuffix { get; set; }

        // 追加 QR 前后缀
        public TextSettingItem QRExtraPrefixSuffix { get; set; }

        // 追加 DM 前后缀
        public TextSettingItem DMExtraPrefixSuffix { get; set; }

        // 追加 PDF417 前后缀
        public TextSettingItem PDF417ExtraPrefixSuffix { get; set; }
        #endregion

        /// <summary>
        /// Listed in AllSettingItems, so it is saved and its text follows the language.
        /// </summary>
        public ComboBoxSettingItem DFM_EN { get; set; }

        public ComboBoxSettingItem DFM_Switch { get; set; }

        /// <summary>
        /// DFM0
        /// </summary>
        public TextSettingItem DFM0 { get; set; }

        /// <summary>
        /// DFM1
        /// </summary>
        public TextSettingItem DFM1 { get; set; }

        /// <summary>
        /// DFM2
        /// </summary>
        public TextSettingItem DFM2 { get; set; }

        /// <summary>
        /// DFM3
        /// </summary>
        public TextSettingItem DFM3 { get; set; }

        /// <summary>
        /// Listed in AllSettingItems along with OCRTemplate and OCRScanDirection.
        /// </summary>
        public ComboBoxSettingItem OCR { get; set; }

        public ComboBoxSettingItem OCRTemplate { get; set; }

        public ComboBoxSettingItem OCRScanDirection { get; set; }

        #region 消息
        // 追加 通用输出格式
        public TextSettingItem ExtraDataFormat { get; set; }

        // 追加 CODE39 输出格式
        public TextSettingItem Code39ExtraDataFormat { get; set; }

        // 追加 CODE32 输出格式
        public TextSettingItem Code32ExtraDataFormat { get; set; }

        // 追加 Code128 输出格式
        public TextSettingItem Code128ExtraDataFormat { get; set; }

        // 追加 GS1128 输出格式
        public TextSettingItem GS1128ExtraDataFormat { get; set; }

        // 追加 UPCA 输出格式
        public TextSettingItem UpcaExtraDataFormat { get; set; }

        // 追加 UPCE 输出格式
        public TextSettingItem UpceExtraDataFormat { get; set; }

        // 追加 EAN13 输出格式
        public TextSettingItem EAN13ExtraDataFormat { get; set; }

        // 追加 EAN8 输出格式
        public TextSettingItem EAN8ExtraDataFormat { get; set; }

        // 追加 EAN132 输出格式
        public TextSettingItem EAN132DigitsExtraDataFormat { get; set; }

        // 追加 EAN135 输出格式
        public TextSettingItem EAN135DigitsExtraDataFormat { get; set; }

        // 追加 EAN82 输出格式
        public TextSettingItem EAN82DigitsExtraDataFormat { get; set; }

        // 追加 EAN85 输出格式
        public TextSettingItem EAN85DigitsExtraDataFormat { get; set; }

        // 追加 Upca2 输出格式
        public TextSettingItem Upca2DigitsExtraDataFormat { get; set; }

        // 追加 Upca5 输出格式
        public TextSettingItem Upca5DigitsExtraDataFormat { get; set; }

        // 追加 Upce2 输出格式
        public TextSettingItem Upce2DigitsExtraDataFormat { get; set; }

        // 追加 Upce5 输出格式
        public TextSettingItem Upce5DigitsExtraDataFormat { get; set; }

        // 追加 CODE93 输出格式
        public TextSettingItem Code93ExtraDataFormat { get; set; }

        // 追加 I25 输出格式
        public TextSettingItem I25ExtraDataFormat { get; set; }

        // 追加 QR 输出格式
        public TextSettingItem QRExtraDataFormat { get; set; }

        // 追加 DM 输出格式
        public TextSettingItem DMExtraDataFormat { get; set; }

        // 追加 PDF417 输出格式
        public TextSettingItem PDF417ExtraDataFormat { get; set; }
        #endregion

        // xml 序列化时忽略 更新列表
        [XmlIgnore]
        public List<SettingItemBase> exctraSettingItems { get; set; }

        /// <summary>
        /// Serialized, unlike the list above. XmlSerializer does not keep object identity, so after
        /// loading, these entries are separate copies of the matching properties. Calling
        /// InitSettingItems again replaces them with the live property instances.
        /// </summary>
        public List<SettingItemBase> AllSettingItems { get; set; }

        /// <summary>
        /// Precondition: every property named in the two lists, plus Expo, Expo1, Expo2, Lum, Gain,
        /// Gain1, Gain2 and ImageRunType, must already be non-null. UpdateAllTexts calls a method
        /// on each of them, so one null throws a NullReferenceException partway through the
        /// refresh.
        /// </summary>
        public DeviceSetting InitSettingItems()
        {
            // Rebuilt on every call, not added to, so a repeated call does not grow the list. It
            // holds one-off actions and append fields that are kept out of the saved XML.
            exctraSettingItems = new List<SettingItemBase>
            {
                ClearSuffixAndPrefix, // 去除前后缀
                Code39ClearPrefixSuffix, // 清空 CODE39 前后缀
                Code32ClearPrefixSuffix, // 清空 CODE32 前后缀
                Code128ClearPrefixSuffix, // 清空 Code128 前后缀
                GS1128ClearPrefixSuffix, // 清空 GS1128 前后缀
                UpcaClearPrefixSuffix, // 清空 UPCA 前后缀
                UpceClearPrefixSuffix, // 清空 UPCE 前后缀
                EAN13ClearPrefixSuffix, // 清空 EAN13 前后缀
                EAN8ClearPrefixSuffix, // 清空 EAN8 前后缀
                EAN132DigitsClearPrefixSuffix, // 清空 EAN132 前后缀
                EAN135DigitsClearPrefixSuffix, // 清空 EAN135 前后缀
                EAN82DigitsClearPrefixSuffix, // 清空 EAN82 前后缀
                EAN85DigitsClearPrefixSuffix, // 清空 EAN85 前后缀
                Upca2DigitsClearPrefixSuffix, // 清空 Upca2 前后缀
                Upca5DigitsClearPrefixSuffix, // 清空 Upca5 前后缀
                Upce2DigitsClearPrefixSuffix, // 清空 Upce2 前后缀
                Upce5DigitsClearPrefixSuffix, // 清空 Upce5 前后缀
                Code93ClearPrefixSuffix, // 清空 Code93 前后缀
                I25ClearPrefixSuffix, // 清空 I25 前后缀
                QRClearPrefixSuffix, // 清空 QR 前后缀
                DMClearPrefixSuffix, // 清空 DM 前后缀
                PDF417ClearPrefixSuffix, // 清空 PDF417 前后缀

                ExtraSuffixAndPrefix, // 追加 通用前后缀
                Code39ExtraPrefixSuffix, // 追加 CODE39 前后缀
                Code32ExtraPrefixSuffix, // 追加 CODE32 前后缀
                Code128ExtraPrefixSuffix, // 追加 Code128 前后缀
                GS1128ExtraPrefixSuffix, // 追加 GS1128 前后缀
                UpcaExtraPrefixSuffix, // 追加 UPCA 前后缀
                UpceExtraPrefixSuffix, // 追加 UPCE 前后缀
                EAN13ExtraPrefixSuffix, // 追加 EAN13 前后缀
                EAN8ExtraPrefixSuffix, // 追加 EAN8 前后缀
                EAN132DigitsExtraPrefixSuffix, // 追加 EAN132 前后缀
                EAN135DigitsExtraPrefixSuffix, // 追加 EAN135 前后缀
                EAN82DigitsExtraPrefixSuffix, // 追加 EAN82 前后缀
                EAN85DigitsExtraPrefixSuffix, // 追加 EAN85 前后缀
                Upca2DigitsExtraPrefixSuffix, // 追加 Upca2 前后缀
                Upca5DigitsExtraPrefixSuffix, // 追加 Upca5 前后缀
                Upce2DigitsExtraPrefixSuffix, // 追加 Upce2 前后缀
                Upce5DigitsExtraPrefixSuffix, // 追加 Upce5 前后缀
                Code93ExtraPrefixSuffix, // 追加 Code93 前后缀
                I25ExtraPrefixSuffix, // 追加 I25 前后缀
                QRExtraPrefixSuffix, // 追加 QR 前后缀
                DMExtraPrefixSuffix, // 追加 DM 前后缀
                PDF417ExtraPrefixSuffix, // 追加 PDF417 前后缀

                ExtraDataFormat, // 追加 通用输出格式
                Code39ExtraDataFormat, // 追加 CODE39 输出格式
                Code32ExtraDataFormat, // 追加 CODE32 输出格式
                Code128ExtraDataFormat, // 追加 Code128 输出格式
                GS1128ExtraDataFormat, // 追加 GS1128 输出格式
                UpcaExtraDataFormat, // 追加 UPCA 输出格式
                UpceExtraDataFormat, // 追加 UPCE 输出格式
                EAN13ExtraDataFormat, // 追加 EAN13 输出格式
                EAN8ExtraDataFormat, // 追加 EAN8 输出格式
                EAN132DigitsExtraDataFormat, // 追加 EAN132 输出格式
                EAN135DigitsExtraDataFormat, // 追加 EAN135 输出格式
                EAN82DigitsExtraDataFormat, // 追加 EAN82 输出格式
                EAN85DigitsExtraDataFormat, // 追加 EAN85 输出格式
                Upca2DigitsExtraDataFormat, // 追加 Upca2 输出格式
                Upca5DigitsExtraDataFormat, // 追加 Upca5 输出格式
                Upce2DigitsExtraDataFormat, // 追加 Upce2 输出格式
                Upce5DigitsExtraDataFormat, // 追加 Upce5 输出格式
                Code93ExtraDataFormat, // 追加 Code93 输出格式
                I25ExtraDataFormat, // 追加 I25 输出格式
                QRExtraDataFormat, // 追加 QR 输出格式
                DMExtraDataFormat, // 追加 DM 输出格式
                PDF417ExtraDataFormat, // 追加 PDF417 输出格式
                ReSet, //恢复所有工作设定，保存用户设定保存到参数文件
                RestoreFactoryDefault,
                ToBoot,
                ToUVC,
                RestoreUserSetting,
                SaveUserSetting //保存用户设置
            };

            // xml 序列化中保留的列表
            AllSettingItems = new List<SettingItemBase>
            {
                SerialPortBaudRateSetting, // 波特率设定
                SerialPortStopBitsSetting, // 停止位设定
                SerialPortParitySetting, // 奇偶校验位设定
                LengthOutputData0, // 置首标志符设定
                LengthOutputData1, // AIM符号设定
                LengthOutputData2, // 尾随码设定
                LengthOutputData3, // 字符间间隙
                ContinuousInterval, // 每次读码间隔时间
                Sensitive, // 传感异常识别灵敏度设定
                FocLight, // 自动模式下补光灯开关状态
                AutoBrightPloyCfg, //曝光补光策略
                OutputChannel, // 解码结果输出
                BackLight, // 背景亮度判断
                BeepVolume, // 提示音音量设置
                ModeSet, // 触发模式设置
                InverseColorRecognition, // 反色码识别开关
                TimeOutSet, // 解码超时值设置
                TimeOutSetData1, // 解码超时值设置
                LEDBlinkTimer, // LED闪烁时长
                InfoOutputSet, // 信息输出设定
                GSOutput, // GS1条码输出格式控制开关
                UartGSOutput, // GS1条码输出格式控制开关
                KeyboardCharConvert, // 小键盘、数字键盘
                KeyboardControlChar, // 控制字符
                PrefixSuffix, // 前缀后缀开关
                HidPolling,
                Motor,
                HidKeyBoard, // 键盘模式
                CodePage, // 键盘布局
                OneDimensionalGlobalMaxLength, // 一维码 全局最大长度
                UPC_A, // 一维码 UPC/EAN/JAN
                UPC_A_Check,
                UPC_E,
                UPC_E_Check,
                UPC_E1,
                UPC_E1_Check,
                UPCEANJANextend,
                UPCEANJANsup,
                MSIAlgorithm,
                C25, // 一维码 C25设定
                C25Length, // 一维码 C25设定
                M25, // 一维码 M25设定
                M25Check,
                M25OutputCheck,
                K35, // 一维码 K35 设定
                GS1_DATABAR_OMNI, // 一维码 GS1_DATABAR系列设定
                GS1_DATABAR_Limited,
                GS1_DATABAR_Expanded,
                PDF417, // 二维码 PDF417
                MicroPDF417, // 二维码 Micro PDF417
                DM, // 二维码  DM
                DMInverse,
                GS1_DM, // 二维码 GS1 DM
                GS1_DM_FNC1,
                Maxicode,
                QR,
                GS1_QR, // 二维码 GS1 QR码设定
                GS1_QR_FNC1,
                MicroQR, // 二维码 Micro QR码设定
                Aztec, // 二维码 AZTEC码
                GS1_AZ_FNC1,
                AztecInverse,
                HanXin, // 二维码 汉信码
                HanXinInverse,
                GridMatrix,
                GMInverse,
                Mailmark,
                US_Postnet,
                US_Planet,
                UK_Postal,
                USPS_4CB,
                Japan_Postal,
                CODE39_OutputCheck, // 一维码 CODE39设定
                CODE39_Ascii,
                CODE39_Trioptic,
                CODE32,
                CODE32Prefix,
                CODE93, // 一维码 CODE93设定
                CODE11, // 一维码 CODE11设定
                CODE11_Check,
                CODE11_Output_Check,
                I25, // 一维码 I25设定
                I25Check,
                I25OutputCheck,
                D25, // 一维码 D25设定
                CODABAR, // 一维码 CODABAR设定
                Codabar_notis,
                Codabar_char,
                MSI, // 一维码 MSI设定
                MSICheck,
                MSIOutputCheck,
                EAN8_JAN8, // 一维码 EAN-8/JAN-8设定
                EAN13_JAN13, // 一维码 EAN-13/JAN-13设定
                ISBN, // 一维码 ISBN/ISSN设定
                CODE128, // 一维码 CODE-128设定
                CODE128_outout,
                GS1_128, // 一维码 GS1-128设定
                GS1_128output,
                CODE39, // 一维码 CODE39设定
                CODE39_Check,
                Australia_Post,
                KIX_CODE,

                AIMID, //一维码 AIMID输出控制
                OneDimensionalInverse, // 一维条码反色解码
                GS1Output, // GS1条码输出格式控制开关
                OneDimensionalGlobalMaxLength, // 一维码 全局最大长度
                Prefix, // 开始符
                Suffix, // 终止符
                AddPrefix, // 增加头码
                AddSuffix, // 增加尾码              
                OEMmes, // OEM消息

                CodeSwitch, // 码制信息开关
                StartVoice, // 启动声音
                NGsw, // NG声音
                QrIdentifyVoice, // 识码提示
                QrSettingVoice, // 定制模式
                CodeID, //条码ID
                MSICheckDegit,
                Codabar_check,
                Codabar_output_check,
                UPCEToUPCA,
                UPCE1ToUPCA,
                UPCAsyschar,
                UPCE1syschar,
                UPCEsyschar,
                PowMode, // 电源模式
                SleepTime, // 置时间

                DecodeMode, // 解码模式
                CODE39MinLenSetting, // CODE39 最小长度设定
                CODE39MaxLenSetting, // CODE39 最大长度设定
                CODABARMinLenSetting, // CODABAR 最小长度设定
                CODABARMaxLenSetting, // CODABAR 最大长度设定
                D25MinLenSetting, // D25 最小长度设定
                D25MaxLenSetting, // D25 最大长度设定
                I25MinLenSetting, // I25 最小长度设定
                I25MaxLenSetting, // I25 最大长度设定
                CODE93MinLenSetting, // CODE93 最小长度设定
                CODE93MaxLenSetting, // CODE93 最大长度设定
                CODE11MinLenSetting, // CODE11 最小长度设定
                CODE11MaxLenSetting, // CODE11 最大长度设定
                MSIMinLenSetting, // MSI 最小长度设定
                MSIMaxLenSetting, // MSI 最大长度设定
                SafeLevel, // 安全等级设定
                RedundanceLevel, // 反复读取等级设定
                CharacterGapSize, // 字符间隙差等级设定
                BarcodeBlankLevel, // 条码空白等级设定
                CODE39SafeLevel, // CODE39 安全等级设定
                CODE128SafeLevel, // CODE128 安全等级设定
                I25SafeLevel, // I25 安全等级设定
                GS1_DATABAR_Limited_Safe_Level, // GS1 DATABAR Limited 安全等级设定
                CC_AB,
                CC_C,
                TLC_39,
                UCC_EANCode128,
                UPCCOM,
                M25MinLenSetting, // M25 最小长度设定
                M25MaxLenSetting, // M25 最大长度设定
                CODE128MinLenSetting, // CODE128 最小长度设定
                CODE128MaxLenSetting, // CODE128 最大长度设定
                UPCEANJANsup1,
                Code39Safty,
                ISBN1,
                ISSN,
                EAN82bits,
                EAN85bits,
                EAN132bits,
                EAN135bits,
                UPCA2bits,
                UPCA5bits,
                UPCE2bits,
                UPCE5bits,
                QRCECI, // QR码ECI模式
                DMCECI, // DM码ECI模式
                AZCECI, // Aztec码ECI模式
                GMCECI, // GM码ECI模式
                HXCECI, // HX码ECI模式
                MAXECI, // MAXI ECI模式
                PDFECI, // PDF ECI模式
                QYDecode, // 启用译驱
                MidRight,
                MidTop,
                MidBot,
                MidLeft,
                AreaDecAimmerOffsetX, // 定位条件点偏移修正
                AreaDecAimmerOffsetY, // 定位条件点偏移修正
                CODE93Blank,
                Febraban, // Febraban 模式
                EANATOEAN13, // EAN ATOEAN13
                // 逆序解码
                MicroPDF417Reverse,
                MicroQRReverse,
                PDF417Reverse,
                QrReverse,
                // 消息格式
                DataFormatHeadRemoveCharsSetting, // 1D切除左侧设定码字数
                DataFormatTailRemoveCharsSetting, // 1D切除右侧设定码字数
                DataFormat,
                Code39DataFormat, // CODE39 输出格式设定
                Code39DataFormatHeadRemoveCharsSetting, // CODE39 切除左侧设定码字数
                Code39DataFormatTailRemoveCharsSetting, // CODE39 切除右侧设定码字数
                Code32DataFormat, // CODE32 输出格式设定
                Code32DataFormatHeadRemoveCharsSetting, // CODE32 切除左侧设定码字数
                Code32DataFormatTailRemoveCharsSetting, // CODE32 切除右侧设定码字数
                Code128DataFormat, // CODE128 输出格式设定
                Code128DataFormatHeadRemoveCharsSetting, // CODE128 切除左侧设定码字数
                Code128DataFormatTailRemoveCharsSetting, // CODE128 切除右侧设定码字数
                GS1128DataFormat, // GS1128 输出格式设定
                GS1128DataFormatHeadRemoveCharsSetting, // GS1128 切除左侧设定码字数
                GS1128DataFormatTailRemoveCharsSetting, // GS1128 切除右侧设定码字数
                UpcaDataFormat, // UPCA 输出格式设定
                UpcaDataFormatHeadRemoveCharsSetting, // UPCA 切除左侧设定码字数
                UpcaDataFormatTailRemoveCharsSetting, // UPCA 切除右侧设定码字数
                UpceDataFormat, // UPCE 输出格式设定
                UpceDataFormatHeadRemoveCharsSetting, // UPCE 切除左侧设定码字数
                UpceDataFormatTailRemoveCharsSetting, // UPCE 切除右侧设定码字数
                EAN13DataFormat, // EAN13 输出格式设定
                EAN13DataFormatHeadRemoveCharsSetting, // EAN13 切除左侧设定码字数
                EAN13DataFormatTailRemoveCharsSetting, // EAN13 切除右侧设定码字数
                EAN8DataFormat, // EAN8 输出格式设定
                EAN8DataFormatHeadRemoveCharsSetting, // EAN8 切除左侧设定码字数
                EAN8DataFormatTailRemoveCharsSetting, // EAN8 切除右侧设定码字数

                EAN132DigitsDataFormat, // EAN13_2Digits 输出格式设定
                EAN132DigitsDataFormatHeadRemoveCharsSetting, // EAN13_2Digits 切除左侧设定码字数
                EAN132DigitsDataFormatTailRemoveCharsSetting, // EAN13_2Digits 切除右侧设定码字数
                EAN135DigitsDataFormat, // EAN13_5Digits 输出格式设定
                EAN135DigitsDataFormatHeadRemoveCharsSetting, // EAN13_5Digits 切除左侧设定码字数
                EAN135DigitsDataFormatTailRemoveCharsSetting, // EAN13_5Digits 切除右侧设定码字数
                EAN82DigitsDataFormat, // EAN8_2Digits 输出格式设定
                EAN82DigitsDataFormatHeadRemoveCharsSetting, // EAN8_2Digits 切除左侧设定码字数
                EAN82DigitsDataFormatTailRemoveCharsSetting, // EAN8_2Digits 切除右侧设定码字数
                EAN85DigitsDataFormat, // EAN8_5Digits 输出格式设定
                EAN85DigitsDataFormatHeadRemoveCharsSetting, // EAN8_5Digits 切除左侧设定码字数
                EAN85DigitsDataFormatTailRemoveCharsSetting, // EAN8_5Digits 切除右侧设定码字数
                Upca2DigitsDataFormat, // Upca2Digits 输出格式设定
                Upca2DigitsDataFormatHeadRemoveCharsSetting, // Upca2Digits 切除左侧设定码字数
                Upca2DigitsDataFormatTailRemoveCharsSetting, // Upca2Digits 切除右侧设定码字数
                Upca5DigitsDataFormat, // Upca5Digits 输出格式设定
                Upca5DigitsDataFormatHeadRemoveCharsSetting, // Upca5Digits 切除左侧设定码字数
                Upca5DigitsDataFormatTailRemoveCharsSetting, // Upca5Digits 切除右侧设定码字数
                Upce2DigitsDataFormat, // Upce2Digits 输出格式设定
                Upce2DigitsDataFormatHeadRemoveCharsSetting, // Upce2Digits 切除左侧设定码字数
                Upce2DigitsDataFormatTailRemoveCharsSetting, // Upce2Digits 切除右侧设定码字数
                Upce5DigitsDataFormat, // Upce5Digits 输出格式设定
                Upce5DigitsDataFormatHeadRemoveCharsSetting, // Upce5Digits 切除左侧设定码字数
                Upce5DigitsDataFormatTailRemoveCharsSetting, // Upce5Digits 切除右侧设定码字数

                Code93DataFormat, // CODE93 输出格式设定
                Code93DataFormatHeadRemoveCharsSetting, // CODE93 切除左侧设定码字数
                Code93DataFormatTailRemoveCharsSetting, // CODE93 切除右侧设定码字数
                I25DataFormat, // I25 输出格式设定
                I25DataFormatHeadRemoveCharsSetting, // I25 切除左侧设定码字数
                I25DataFormatTailRemoveCharsSetting, // I25 切除右侧设定码字数
                QRDataFormat, // QR 输出格式设定
                QRDataFormatHeadRemoveCharsSetting, // QR 切除左侧设定码字数
                QRDataFormatTailRemoveCharsSetting, // QR 切除右侧设定码字数
                DMDataFormat, // DM 输出格式设定
                DMDataFormatHeadRemoveCharsSetting, // DM 切除左侧设定码字数
                DMDataFormatTailRemoveCharsSetting, // DM 切除右侧设定码字数
                PDF417DataFormat, // PDF417 输出格式设定
                PDF417DataFormatHeadRemoveCharsSetting, // PDF417 切除左侧设定码字数
                PDF417DataFormatTailRemoveCharsSetting, // PDF417 切除右侧设定码字数

                // 条码前后缀设定
                Code39PrefixSuffix,
                Code39Prefix,
                Code39Suffix,
                Code39AddPrefix,
                Code39AddSuffix,

                Code32PrefixSuffix,
                Code32Prefix,
                Code32Suffix,
                Code32AddPrefix,
                Code32AddSuffix,

                Code128PrefixSuffix,
                Code128Prefix,
                Code128Suffix,
                Code128AddPrefix,
                Code128AddSuffix,

                GS1128PrefixSuffix,
                GS1128Prefix,
                GS1128Suffix,
                GS1128AddPrefix,
                GS1128AddSuffix,

                UpcaPrefixSuffix,
                UpcaPrefix,
                UpcaSuffix,
                UpcaAddPrefix,
                UpcaAddSuffix,

                UpcePrefixSuffix,
                UpcePrefix,
                UpceSuffix,
                UpceAddPrefix,
                UpceAddSuffix,

                EAN13PrefixSuffix,
                EAN13Prefix,
                EAN13Suffix,
                EAN13AddPrefix,
                EAN13AddSuffix,

                EAN8PrefixSuffix,
                EAN8Prefix,
                EAN8Suffix,
                EAN8AddPrefix,
                EAN8AddSuffix,

                EAN132DigitsPrefixSuffix,
                EAN132DigitsPrefix,
                EAN132DigitsSuffix,
                EAN132DigitsAddPrefix,
                EAN132DigitsAddSuffix,

                EAN135DigitsPrefixSuffix,
                EAN135DigitsPrefix,
                EAN135DigitsSuffix,
                EAN135DigitsAddPrefix,
                EAN135DigitsAddSuffix,

                EAN82DigitsPrefixSuffix,
                EAN82DigitsPrefix,
                EAN82DigitsSuffix,
                EAN82DigitsAddPrefix,
                EAN82DigitsAddSuffix,

                EAN85DigitsPrefixSuffix,
                EAN85DigitsPrefix,
                EAN85DigitsSuffix,
                EAN85DigitsAddPrefix,
                EAN85DigitsAddSuffix,


                Upca2DigitsPrefixSuffix,
                Upca2DigitsPrefix,
                Upca2DigitsSuffix,
                Upca2DigitsAddPrefix,
                Upca2DigitsAddSuffix,

                Upca5DigitsPrefixSuffix,
                Upca5DigitsPrefix,
                Upca5DigitsSuffix,
                Upca5DigitsAddPrefix,
                Upca5DigitsAddSuffix,

                Upce2DigitsPrefixSuffix,
                Upce2DigitsPrefix,
                Upce2DigitsSuffix,
                Upce2DigitsAddPrefix,
                Upce2DigitsAddSuffix,

                Upce5DigitsPrefixSuffix,
                Upce5DigitsPrefix,
                Upce5DigitsSuffix,
                Upce5DigitsAddPrefix,
                Upce5DigitsAddSuffix,


                Code93PrefixSuffix,
                Code93Prefix,
                Code93Suffix,
                Code93AddPrefix,
                Code93AddSuffix,

                I25PrefixSuffix,
                I25Prefix,
                I25Suffix,
                I25AddPrefix,
                I25AddSuffix,

                QRPrefixSuffix,
                QRPrefix,
                QRSuffix,
                QRAddPrefix,
                QRAddSuffix,

                DMPrefixSuffix,
                DMPrefix,
                DMSuffix,
                DMAddPrefix,
                DMAddSuffix,

                PDF417PrefixSuffix,
                PDF417Prefix,
                PDF417Suffix,
                PDF417AddPrefix,
                PDF417AddSuffix,
                LumColor,
                HidOverride,
                OCR,
                OCRTemplate,
                OCRScanDirection,
                DC,
                DCReverse,
                DCMirror,
                DFM_Switch,
                DFM_EN,
                DFM0,
                DFM1,
                DFM2,
                DFM3
            };

            // 当语言变化时，自动更新所有SettingItem的Text
            ResourceHelper.LanguageChanged -= OnLanguageChanged;
            // Removing the handler before adding it keeps exactly one subscription per instance,
            // even when InitSettingItems runs more than once. Without the removal, each extra call
            // would add another refresh per language change. The event is reached through the
            // type, so while subscribed it keeps this instance reachable.
            ResourceHelper.LanguageChanged += OnLanguageChanged;
            // Sets the texts for the current language right away, since the handler only fires on
            // a later change.
            UpdateAllTexts(); // 初始化文本

            // Returns the same instance so that creation or loading can be chained with
            // initialisation.
            return this;
        }

        /// <summary>
        /// Runs on every language change, for as long as this instance stays subscribed.
        /// </summary>
        private void OnLanguageChanged(object sender, EventArgs e)
        {
            UpdateAllTexts();
        }

        /// <summary>
        /// 更新当前对象的所有 SettingItem 文本显示
        /// </summary>
        private void UpdateAllTexts()
        {
            // Refreshes every saved item. An item that appears twice in the list is refreshed
            // twice.
            foreach (var item in AllSettingItems)
            {
                // The typed call runs ComboBoxSettingItem's own UpdateLanguage even if that method
                // hides the base one instead of overriding it.
                if (item is ComboBoxSettingItem cb) cb.UpdateLanguage();
                else item.UpdateLanguage();
            }

            // The action and append items are refreshed separately because they are not in
            // AllSettingItems.
            foreach (var item in exctraSettingItems)
            {
                if (item is ComboBoxSettingItem cb) cb.UpdateLanguage();
                else item.UpdateLanguage();
            }

            // These items are in neither list, so their texts are refreshed one by one here. A new
            // item added to neither list needs its own line like these, or its text will stay in
            // the old language.
            Expo1.UpdateLanguage();
            Expo2.UpdateLanguage();
            Expo.UpdateLanguage();
            Lum.UpdateLanguage();
            Gain.UpdateLanguage();
            // Gain1 is a NumberSettingItemDouble, unlike the other gain and exposure items.
            Gain1.UpdateLanguage();
            Gain2.UpdateLanguage();
            ImageRunType.UpdateLanguage();
        }
    }
}
