/*
 * Copies a long list of device setting values from one DeviceSetting into another in a single
 * extension method, assigning each setting's Value (and, for prefix and suffix, also its hex flag)
 * so the target keeps its own setting objects and only their contents change. The copy runs as one
 * straight pass: serial, output and scanner options, then symbology switches, prefix and suffix,
 * data format rules, per-symbology length limits, and last imaging, power, OCR and DC options. It
 * is not purely one-way: a null source prefix or suffix and a zero source length limit are
 * rewritten in the source as well as in the target. Nothing is checked for null first, so a null
 * argument or member throws and leaves the target holding whatever was assigned before that point.
 */
using System;

namespace DraraDor.Models
{
    public static partial class DeviceHelper
    {
        /// <summary>
        /// 把其他DeviceSetting 里面的值复制到到自己中
        /// </summary>
        /// <param name="deviceSetting"></param>
        /// <param name="otherSetting"></param>
        public static void CopySettingValue(this DraraDor.Models.Setting.DeviceSetting deviceSetting, DraraDor.Models.Setting.DeviceSetting otherSetting)
        {
            // Serial port parameters come first. Like every assignment in this method, each one
            // goes through the target setting's Value property and does not replace the setting
            // object, so the target keeps its own instances. A null deviceSetting or otherSetting
            // throws a NullReferenceException right here, because an extension method can be
            // called on null.
            deviceSetting.SerialPortBaudRateSetting.Value = otherSetting.SerialPortBaudRateSetting.Value;
            deviceSetting.SerialPortStopBitsSetting.Value = otherSetting.SerialPortStopBitsSetting.Value;
            deviceSetting.SerialPortParitySetting.Value = otherSetting.SerialPortParitySetting.Value;
            // The four output data lengths are copied one by one and are not checked against each
            // other or against any range. Whatever the source holds reaches the target unchanged.
            deviceSetting.LengthOutputData0.Value = otherSetting.LengthOutputData0.Value;
            deviceSetting.LengthOutputData1.Value = otherSetting.LengthOutputData1.Value;
            deviceSetting.LengthOutputData2.Value = otherSetting.LengthOutputData2.Value;
            deviceSetting.LengthOutputData3.Value = otherSetting.LengthOutputData3.Value;
            deviceSetting.ContinuousInterval.Value = otherSetting.ContinuousInterval.Value;
            deviceSetting.Sensitive.Value = otherSetting.Sensitive.Value;
            deviceSetting.FocLight.Value = otherSetting.FocLight.Value;
            deviceSetting.AutoBrightPloyCfg.Value = otherSetting.AutoBrightPloyCfg.Value;
            deviceSetting.OutputChannel.Value = otherSetting.OutputChannel.Value;
            deviceSetting.BackLight.Value = otherSetting.BackLight.Value;
            deviceSetting.BeepVolume.Value = otherSetting.BeepVolume.Value;
            deviceSetting.ModeSet.Value = otherSetting.ModeSet.Value;
            deviceSetting.InverseColorRecognition.Value = otherSetting.InverseColorRecognition.Value;
            // TimeOutSet and TimeOutSetData1 are separate settings copied in turn, and nothing
            // here ties the second to the first. The same holds for the other option pairs in this
            // group.
            deviceSetting.TimeOutSet.Value = otherSetting.TimeOutSet.Value;
            deviceSetting.TimeOutSetData1.Value = otherSetting.TimeOutSetData1.Value;
            deviceSetting.LEDBlinkTimer.Value = otherSetting.LEDBlinkTimer.Value;
            deviceSetting.InfoOutputSet.Value = otherSetting.InfoOutputSet.Value;
            deviceSetting.GSOutput.Value = otherSetting.GSOutput.Value;
            deviceSetting.UartGSOutput.Value = otherSetting.UartGSOutput.Value;
            deviceSetting.KeyboardCharConvert.Value = otherSetting.KeyboardCharConvert.Value;
            deviceSetting.KeyboardControlChar.Value = otherSetting.KeyboardControlChar.Value;
            deviceSetting.PrefixSuffix.Value = otherSetting.PrefixSuffix.Value;
            deviceSetting.HidPolling.Value = otherSetting.HidPolling.Value;
            deviceSetting.Motor.Value = otherSetting.Motor.Value;
            deviceSetting.HidKeyBoard.Value = otherSetting.HidKeyBoard.Value;
            deviceSetting.CodePage.Value = otherSetting.CodePage.Value;
            deviceSetting.OneDimensionalGlobalMaxLength.Value = otherSetting.OneDimensionalGlobalMaxLength.Value;

            // Symbology switches and their option flags are copied one to one, with no consistency
            // check between them. A check-digit flag such as UPC_A_Check is copied whatever its
            // symbology switch holds in either object.
            deviceSetting.UPC_A.Value = otherSetting.UPC_A.Value;
            deviceSetting.UPC_A_Check.Value = otherSetting.UPC_A_Check.Value;
            deviceSetting.UPC_E.Value = otherSetting.UPC_E.Value;
            deviceSetting.UPC_E_Check.Value = otherSetting.UPC_E_Check.Value;
            deviceSetting.UPC_E1.Value = otherSetting.UPC_E1.Value;
            deviceSetting.UPC_E1_Check.Value = otherSetting.UPC_E1_Check.Value;
            deviceSetting.UPCEANJANextend.Value = otherSetting.UPCEANJANextend.Value;
            deviceSetting.UPCEANJANsup.Value = otherSetting.UPCEANJANsup.Value;
            deviceSetting.MSIAlgorithm.Value = otherSetting.MSIAlgorithm.Value;
            deviceSetting.C25.Value = otherSetting.C25.Value;
            deviceSetting.C25Length.Value = otherSetting.C25Length.Value;
            deviceSetting.M25.Value = otherSetting.M25.Value;
            deviceSetting.M25Check.Value = otherSetting.M25Check.Value;
            deviceSetting.M25OutputCheck.Value = otherSetting.M25OutputCheck.Value;
            deviceSetting.K35.Value = otherSetting.K35.Value;
            deviceSetting.GS1_DATABAR_OMNI.Value = otherSetting.GS1_DATABAR_OMNI.Value;
            deviceSetting.GS1_DATABAR_Limited.Value = otherSetting.GS1_DATABAR_Limited.Value;
            deviceSetting.GS1_DATABAR_Expanded.Value = otherSetting.GS1_DATABAR_Expanded.Value;
            deviceSetting.PDF417.Value = otherSetting.PDF417.Value;
            deviceSetting.MicroPDF417.Value = otherSetting.MicroPDF417.Value;
            deviceSetting.DM.Value = otherSetting.DM.Value;
            deviceSetting.DMInverse.Value = otherSetting.DMInverse.Value;
            deviceSetting.GS1_DM.Value = otherSetting.GS1_DM.Value;
            deviceSetting.GS1_DM_FNC1.Value = otherSetting.GS1_DM_FNC1.Value;
            deviceSetting.Maxicode.Value = otherSetting.Maxicode.Value;
            deviceSetting.QR.Value = otherSetting.QR.Value;
            deviceSetting.GS1_QR.Value = otherSetting.GS1_QR.Value;
            deviceSetting.GS1_QR_FNC1.Value = otherSetting.GS1_QR_FNC1.Value;
            deviceSetting.MicroQR.Value = otherSetting.MicroQR.Value;
            deviceSetting.Aztec.Value = otherSetting.Aztec.Value;
            deviceSetting.GS1_AZ_FNC1.Value = otherSetting.GS1_AZ_FNC1.Value;
            deviceSetting.AztecInverse.Value = otherSetting.AztecInverse.Value;
            deviceSetting.HanXin.Value = otherSetting.HanXin.Value;
            deviceSetting.HanXinInverse.Value = otherSetting.HanXinInverse.Value;
            deviceSetting.GridMatrix.Value = otherSetting.GridMatrix.Value;
            deviceSetting.GMInverse.Value = otherSetting.GMInverse.Value;
            deviceSetting.Mailmark.Value = otherSetting.Mailmark.Value;
            deviceSetting.US_Postnet.Value = otherSetting.US_Postnet.Value;
            deviceSetting.US_Planet.Value = otherSetting.US_Planet.Value;
            deviceSetting.UK_Postal.Value = otherSetting.UK_Postal.Value;
            deviceSetting.USPS_4CB.Value = otherSetting.USPS_4CB.Value;
            deviceSetting.Japan_Postal.Value = otherSetting.Japan_Postal.Value;
            deviceSetting.CODE39_OutputCheck.Value = otherSetting.CODE39_OutputCheck.Value;
            deviceSetting.CODE39_Ascii.Value = otherSetting.CODE39_Ascii.Value;
            deviceSetting.CODE39_Trioptic.Value = otherSetting.CODE39_Trioptic.Value;
            deviceSetting.CODE32.Value = otherSetting.CODE32.Value;
            deviceSetting.CODE32Prefix.Value = otherSetting.CODE32Prefix.Value;
            deviceSetting.CODE93.Value = otherSetting.CODE93.Value;
            deviceSetting.CODE11.Value = otherSetting.CODE11.Value;
            deviceSetting.CODE11_Check.Value = otherSetting.CODE11_Check.Value;
            deviceSetting.CODE11_Output_Check.Value = otherSetting.CODE11_Output_Check.Value;
            deviceSetting.I25.Value = otherSetting.I25.Value;
            deviceSetting.I25Check.Value = otherSetting.I25Check.Value;
            deviceSetting.I25OutputCheck.Value = otherSetting.I25OutputCheck.Value;
            deviceSetting.D25.Value = otherSetting.D25.Value;
            deviceSetting.CODABAR.Value = otherSetting.CODABAR.Value;
            deviceSetting.Codabar_notis.Value = otherSetting.Codabar_notis.Value;
            deviceSetting.Codabar_char.Value = otherSetting.Codabar_char.Value;
            deviceSetting.MSI.Value = otherSetting.MSI.Value;
            deviceSetting.MSICheck.Value = otherSetting.MSICheck.Value;
            deviceSetting.MSIOutputCheck.Value = otherSetting.MSIOutputCheck.Value;
            deviceSetting.EAN8_JAN8.Value = otherSetting.EAN8_JAN8.Value;
            deviceSetting.EAN13_JAN13.Value = otherSetting.EAN13_JAN13.Value;
            deviceSetting.ISBN.Value = otherSetting.ISBN.Value;
            deviceSetting.CODE128.Value = otherSetting.CODE128.Value;
            deviceSetting.CODE128_outout.Value = otherSetting.CODE128_outout.Value;
            deviceSetting.GS1_128.Value = otherSetting.GS1_128.Value;
            deviceSetting.GS1_128output.Value = otherSetting.GS1_128output.Value;
            deviceSetting.CODE39.Value = otherSetting.CODE39.Value;
            deviceSetting.CODE39_Check.Value = otherSetting.CODE39_Check.Value;
            deviceSetting.Australia_Post.Value = otherSetting.Australia_Post.Value;
            deviceSetting.KIX_CODE.Value = otherSetting.KIX_CODE.Value;
            deviceSetting.AIMID.Value = otherSetting.AIMID.Value;
            deviceSetting.OneDimensionalInverse.Value = otherSetting.OneDimensionalInverse.Value;
            deviceSetting.GS1Output.Value = otherSetting.GS1Output.Value;
            deviceSetting.OneDimensionalGlobalMaxLength.Value = otherSetting.OneDimensionalGlobalMaxLength.Value;
            // A null source prefix becomes an empty string in both objects. In the chained
            // assignment the source is written first, and the assigned value, not a re-read of the
            // getter, is then given to the target. The prefix block below therefore copies an
            // empty string rather than null, and the caller's source object is changed by this
            // call.
            if (otherSetting.Prefix.Value == null)
            {
                deviceSetting.Prefix.Value = otherSetting.Prefix.Value = "";
            }
            // The suffix gets the same null-to-empty rule as the prefix, again writing to both
            // objects. Example: a null source suffix leaves both source and target with "" before
            // the suffix block runs.
            if (otherSetting.Suffix.Value == null)
            {
                deviceSetting.Suffix.Value = otherSetting.Suffix.Value = "";
            }

            // Handles the suffix. The hex flag is copied first, then the value. A hex-formatted
            // source gives the target its hex text, as a ticked HEX item holds hex everywhere it is
            // read (AffixBytes, the device read). When the source is not hex, the text is copied
            // unchanged.
            var text = deviceSetting.Suffix;
            if (text != null)
            {
                var textoth = otherSetting.Suffix;
                if (textoth != null)
                {
                    // The flag is written first and unconditionally. A source in hex format
                    // therefore always leaves the target in hex format after this block, and a
                    // plain source always leaves it plain.
                    text.IsHexFormat = textoth.IsHexFormat;
                    if (textoth.IsHexFormat)
                    {
                        // The hex text is copied as it is, so it matches the flag.
                        text.Value = textoth.Value;
                    }
                    else
                    {
                        // Plain-text branch: the target flag was just set to match the source's
                        // plain format, so the plain text lands in a setting marked plain.
                        deviceSetting.Suffix.Value = otherSetting.Suffix.Value;
                    }
                    // Writes the target and source suffix text and both hex flags to standard
                    // output on every call. It runs after the copy, so the printed target values
                    // are the final ones.
                    Console.WriteLine($"deviceSetting.Suffix.Value:{deviceSetting.Suffix.Value},otherSetting.Suffix.Value:{otherSetting.Suffix.Value},text.IsHexFormat:{text.IsHexFormat},textoth.IsHexFormat:{textoth.IsHexFormat}");
                }
            }

            // The local named suffix holds the Prefix setting. The steps match the suffix block
            // above: copy the flag, then the hex or plain text unchanged.
            var suffix = deviceSetting.Prefix;
            if (suffix != null)
            {
                var suffixoth = otherSetting.Prefix;
                if (suffixoth != null)
                {
                    suffix.IsHexFormat = suffixoth.IsHexFormat;
                    Console.WriteLine("deviceSetting.Suffix.Value:" + deviceSetting.Suffix.Value + ",otherSetting.Suffix.Value:" + otherSetting.Suffix.Value);
                    if (suffixoth.IsHexFormat)
                    {
                        // The hex text is copied as it is, so it matches the flag.
                        suffix.Value = suffixoth.Value;
                    }
                    else
                    {
                        deviceSetting.Prefix.Value = otherSetting.Prefix.Value;
                    }
                }
            }
            deviceSetting.CodeSwitch.Value = otherSetting.CodeSwitch.Value;
            deviceSetting.StartVoice.Value = otherSetting.StartVoice.Value;
            deviceSetting.QrIdentifyVoice.Value = otherSetting.QrIdentifyVoice.Value;
            deviceSetting.QrSettingVoice.Value = otherSetting.QrSettingVoice.Value;
            deviceSetting.DFM_EN.Value = otherSetting.DFM_EN.Value;
            deviceSetting.DFM_Switch.Value = otherSetting.DFM_Switch.Value;
            deviceSetting.DFM0.Value = otherSetting.DFM0.Value;
            deviceSetting.DFM1.Value = otherSetting.DFM1.Value;
            deviceSetting.DFM2.Value = otherSetting.DFM2.Value;
            deviceSetting.DFM3.Value = otherSetting.DFM3.Value;
            deviceSetting.CodeID.Value = otherSetting.CodeID.Value;

            // Check-digit, UPC conversion, system-character, ISSN/ISBN and add-on digit options
            // are copied without regard to whether their symbology is enabled in either object.
            deviceSetting.MSICheckDegit.Value = otherSetting.MSICheckDegit.Value;
            deviceSetting.Codabar_check.Value = otherSetting.Codabar_check.Value;
            deviceSetting.Codabar_output_check.Value = otherSetting.Codabar_output_check.Value;
            deviceSetting.UPCEToUPCA.Value = otherSetting.UPCEToUPCA.Value;
            deviceSetting.UPCE1ToUPCA.Value = otherSetting.UPCE1ToUPCA.Value;
            deviceSetting.UPCAsyschar.Value = otherSetting.UPCAsyschar.Value;
            deviceSetting.UPCE1syschar.Value = otherSetting.UPCE1syschar.Value;
            deviceSetting.UPCEsyschar.Value = otherSetting.UPCEsyschar.Value;
            deviceSetting.ISSN.Value = otherSetting.ISSN.Value;
            deviceSetting.ISBN1.Value = otherSetting.ISBN1.Value;
            deviceSetting.ISBN.Value = otherSetting.ISBN.Value;
            deviceSetting.GS1_DATABAR_Limited_Safe_Level.Value = otherSetting.GS1_DATABAR_Limited_Safe_Level.Value;
            deviceSetting.UPCCOM.Value = otherSetting.UPCCOM.Value;
            deviceSetting.EAN132bits.Value = otherSetting.EAN132bits.Value;
            deviceSetting.EAN135bits.Value = otherSetting.EAN135bits.Value;
            deviceSetting.EAN82bits.Value = otherSetting.EAN82bits.Value;
            deviceSetting.EAN85bits.Value = otherSetting.EAN85bits.Value;
            deviceSetting.UPCA2bits.Value = otherSetting.UPCA2bits.Value;
            deviceSetting.UPCA5bits.Value = otherSetting.UPCA5bits.Value;
            deviceSetting.UPCE2bits.Value = otherSetting.UPCE2bits.Value;
            deviceSetting.UPCE5bits.Value = otherSetting.UPCE5bits.Value;
            deviceSetting.Code39Safty.Value = otherSetting.Code39Safty.Value;

            //EAN128 control byte 
            deviceSetting.CC_AB.Value = otherSetting.CC_AB.Value;
            deviceSetting.CC_C.Value = otherSetting.CC_C.Value;
            deviceSetting.UCC_EANCode128.Value = otherSetting.UCC_EANCode128.Value;

            // ECI and reverse-image flags are separate settings from the symbology switches above.
            // The target ends up with exactly the source's combination, for example QrReverse set
            // while QR is not.
            deviceSetting.QRCECI.Value = otherSetting.QRCECI.Value;
            deviceSetting.DMCECI.Value = otherSetting.DMCECI.Value;
            deviceSetting.AZCECI.Value = otherSetting.AZCECI.Value;
            deviceSetting.GMCECI.Value = otherSetting.GMCECI.Value;
            deviceSetting.HXCECI.Value = otherSetting.HXCECI.Value;
            deviceSetting.MAXECI.Value = otherSetting.MAXECI.Value;
            deviceSetting.PDFECI.Value = otherSetting.PDFECI.Value;
            deviceSetting.CODE93Blank.Value = otherSetting.CODE93Blank.Value;
            deviceSetting.Febraban.Value = otherSetting.Febraban.Value;
            deviceSetting.EANATOEAN13.Value = otherSetting.EANATOEAN13.Value;
            deviceSetting.MicroPDF417Reverse.Value = otherSetting.MicroPDF417Reverse.Value;
            deviceSetting.MicroQRReverse.Value = otherSetting.MicroQRReverse.Value;
            deviceSetting.PDF417Reverse.Value = otherSetting.PDF417Reverse.Value;
            deviceSetting.QrReverse.Value = otherSetting.QrReverse.Value;
            //data format
            deviceSetting.DataFormat.Value = otherSetting.DataFormat.Value;
            // The global format rule comes first. Each symbology below then repeats the same three
            // settings: format, head removal and tail removal. When adding a symbology, all three
            // lines are needed; otherwise the target keeps its own old value for any setting that
            // is left out.
            deviceSetting.DataFormatHeadRemoveCharsSetting.Value = otherSetting.DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.DataFormatTailRemoveCharsSetting.Value = otherSetting.DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Code39DataFormat.Value = otherSetting.Code39DataFormat.Value;
            deviceSetting.Code39DataFormatHeadRemoveCharsSetting.Value = otherSetting.Code39DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Code39DataFormatTailRemoveCharsSetting.Value = otherSetting.Code39DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Code32DataFormat.Value = otherSetting.Code32DataFormat.Value;
            deviceSetting.Code32DataFormatHeadRemoveCharsSetting.Value = otherSetting.Code32DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Code32DataFormatTailRemoveCharsSetting.Value = otherSetting.Code32DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Code128DataFormat.Value = otherSetting.Code128DataFormat.Value;
            deviceSetting.Code128DataFormatHeadRemoveCharsSetting.Value = otherSetting.Code128DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Code128DataFormatTailRemoveCharsSetting.Value = otherSetting.Code128DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.GS1128DataFormat.Value = otherSetting.GS1128DataFormat.Value;
            deviceSetting.GS1128DataFormatHeadRemoveCharsSetting.Value = otherSetting.GS1128DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.GS1128DataFormatTailRemoveCharsSetting.Value = otherSetting.GS1128DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.UpcaDataFormat.Value = otherSetting.UpcaDataFormat.Value;
            deviceSetting.UpcaDataFormatHeadRemoveCharsSetting.Value = otherSetting.UpcaDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.UpcaDataFormatTailRemoveCharsSetting.Value = otherSetting.UpcaDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.UpceDataFormat.Value = otherSetting.UpceDataFormat.Value;
            deviceSetting.UpceDataFormatHeadRemoveCharsSetting.Value = otherSetting.UpceDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.UpceDataFormatTailRemoveCharsSetting.Value = otherSetting.UpceDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.EAN13DataFormat.Value = otherSetting.EAN13DataFormat.Value;
            deviceSetting.EAN13DataFormatHeadRemoveCharsSetting.Value = otherSetting.EAN13DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.EAN13DataFormatTailRemoveCharsSetting.Value = otherSetting.EAN13DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.EAN8DataFormat.Value = otherSetting.EAN8DataFormat.Value;
            deviceSetting.EAN8DataFormatHeadRemoveCharsSetting.Value = otherSetting.EAN8DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.EAN8DataFormatTailRemoveCharsSetting.Value = otherSetting.EAN8DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.EAN132DigitsDataFormat.Value = otherSetting.EAN132DigitsDataFormat.Value;
            deviceSetting.EAN132DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.EAN132DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.EAN132DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.EAN132DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.EAN135DigitsDataFormat.Value = otherSetting.EAN135DigitsDataFormat.Value;
            deviceSetting.EAN135DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.EAN135DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.EAN135DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.EAN135DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.EAN82DigitsDataFormat.Value = otherSetting.EAN82DigitsDataFormat.Value;
            deviceSetting.EAN82DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.EAN82DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.EAN82DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.EAN82DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.EAN85DigitsDataFormat.Value = otherSetting.EAN85DigitsDataFormat.Value;
            deviceSetting.EAN85DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.EAN85DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.EAN85DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.EAN85DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Upca2DigitsDataFormat.Value = otherSetting.Upca2DigitsDataFormat.Value;
            deviceSetting.Upca2DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.Upca2DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Upca2DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.Upca2DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Upca5DigitsDataFormat.Value = otherSetting.Upca5DigitsDataFormat.Value;
            deviceSetting.Upca5DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.Upca5DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Upca5DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.Upca5DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Upce2DigitsDataFormat.Value = otherSetting.Upce2DigitsDataFormat.Value;
            deviceSetting.Upce2DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.Upce2DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Upce2DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.Upce2DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Upce5DigitsDataFormat.Value = otherSetting.Upce5DigitsDataFormat.Value;
            deviceSetting.Upce5DigitsDataFormatHeadRemoveCharsSetting.Value = otherSetting.Upce5DigitsDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Upce5DigitsDataFormatTailRemoveCharsSetting.Value = otherSetting.Upce5DigitsDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.Code93DataFormat.Value = otherSetting.Code93DataFormat.Value;
            deviceSetting.Code93DataFormatHeadRemoveCharsSetting.Value = otherSetting.Code93DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.Code93DataFormatTailRemoveCharsSetting.Value = otherSetting.Code93DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.I25DataFormat.Value = otherSetting.I25DataFormat.Value;
            deviceSetting.I25DataFormatHeadRemoveCharsSetting.Value = otherSetting.I25DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.I25DataFormatTailRemoveCharsSetting.Value = otherSetting.I25DataFormatTailRemoveCharsSetting.Value;

            deviceSetting.QRDataFormat.Value = otherSetting.QRDataFormat.Value;
            deviceSetting.QRDataFormatHeadRemoveCharsSetting.Value = otherSetting.QRDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.QRDataFormatTailRemoveCharsSetting.Value = otherSetting.QRDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.DMDataFormat.Value = otherSetting.DMDataFormat.Value;
            deviceSetting.DMDataFormatHeadRemoveCharsSetting.Value = otherSetting.DMDataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.DMDataFormatTailRemoveCharsSetting.Value = otherSetting.DMDataFormatTailRemoveCharsSetting.Value;

            deviceSetting.PDF417DataFormat.Value = otherSetting.PDF417DataFormat.Value;
            deviceSetting.PDF417DataFormatHeadRemoveCharsSetting.Value = otherSetting.PDF417DataFormatHeadRemoveCharsSetting.Value;
            deviceSetting.PDF417DataFormatTailRemoveCharsSetting.Value = otherSetting.PDF417DataFormatTailRemoveCharsSetting.Value;

            // A zero source minimum length is replaced: both source and target are set to 1, and
            // the copy on the next line then carries 1 across. Example: source 0 gives source 1
            // and target 1, while source 4 skips the guard, the target gets 4 and the source is
            // left untouched.
            if (otherSetting.CODE128MinLenSetting.Value == 0)
            {
                deviceSetting.CODE128MinLenSetting.Value = otherSetting.CODE128MinLenSetting.Value = 1;
            }
            deviceSetting.CODE128MinLenSetting.Value = otherSetting.CODE128MinLenSetting.Value;
            // Maximum lengths follow the same zero-to-1 rule, separately from the minimum. A
            // source pair of minimum 6 and maximum 0 ends as minimum 6 and maximum 1 in both
            // objects, and nothing here keeps the minimum at or below the maximum.
            if (otherSetting.CODE128MaxLenSetting.Value == 0)
            {
                deviceSetting.CODE128MaxLenSetting.Value = otherSetting.CODE128MaxLenSetting.Value = 1;
            }
            deviceSetting.CODE128MaxLenSetting.Value = otherSetting.CODE128MaxLenSetting.Value;
            if (otherSetting.CODE39MinLenSetting.Value == 0)
            {
                deviceSetting.CODE39MinLenSetting.Value = otherSetting.CODE39MinLenSetting.Value = 1;
            }
            deviceSetting.CODE39MinLenSetting.Value = otherSetting.CODE39MinLenSetting.Value;
            if (otherSetting.CODE39MaxLenSetting.Value == 0)
            {
                deviceSetting.CODE39MaxLenSetting.Value = otherSetting.CODE39MaxLenSetting.Value = 1;
            }
            deviceSetting.CODE39MaxLenSetting.Value = otherSetting.CODE39MaxLenSetting.Value;
            if (otherSetting.CODABARMinLenSetting.Value == 0)
            {
                deviceSetting.CODABARMinLenSetting.Value = otherSetting.CODABARMinLenSetting.Value = 1;
            }
            deviceSetting.CODABARMinLenSetting.Value = otherSetting.CODABARMinLenSetting.Value;
            if (otherSetting.CODABARMaxLenSetting.Value == 0)
            {
                deviceSetting.CODABARMaxLenSetting.Value = otherSetting.CODABARMaxLenSetting.Value = 1;
            }
            deviceSetting.CODABARMinLenSetting.Value = otherSetting.CODABARMinLenSetting.Value;
            if (otherSetting.CODABARMaxLenSetting.Value == 0)
            {
                deviceSetting.CODABARMaxLenSetting.Value = otherSetting.CODABARMaxLenSetting.Value = 1;
            }
            deviceSetting.CODABARMaxLenSetting.Value = otherSetting.CODABARMaxLenSetting.Value;
            // D25, I25, CODE93, CODE11 and MSI repeat the same guard for each minimum and maximum.
            // Each guard reads and writes only its own setting, so a 0 in one limit does not
            // affect any other limit.
            if (otherSetting.D25MinLenSetting.Value == 0)
            {
                deviceSetting.D25MinLenSetting.Value = otherSetting.D25MinLenSetting.Value = 1;
            }
            deviceSetting.D25MinLenSetting.Value = otherSetting.D25MinLenSetting.Value;
            if (otherSetting.D25MaxLenSetting.Value == 0)
            {
                deviceSetting.D25MaxLenSetting.Value = otherSetting.D25MaxLenSetting.Value = 1;
            }
            deviceSetting.D25MaxLenSetting.Value = otherSetting.D25MaxLenSetting.Value;
            if (otherSetting.I25MinLenSetting.Value == 0)
            {
                deviceSetting.I25MinLenSetting.Value = otherSetting.I25MinLenSetting.Value = 1;
            }
            deviceSetting.I25MinLenSetting.Value = otherSetting.I25MinLenSetting.Value;
            if (otherSetting.I25MaxLenSetting.Value == 0)
            {
                deviceSetting.I25MaxLenSetting.Value = otherSetting.I25MaxLenSetting.Value = 1;
            }
            deviceSetting.I25MaxLenSetting.Value = otherSetting.I25MaxLenSetting.Value;
            if (otherSetting.CODE93MinLenSetting.Value == 0)
            {
                deviceSetting.CODE93MinLenSetting.Value = otherSetting.CODE93MinLenSetting.Value = 1;
            }
            deviceSetting.CODE93MinLenSetting.Value = otherSetting.CODE93MinLenSetting.Value;
            if (otherSetting.CODE93MaxLenSetting.Value == 0)
            {
                deviceSetting.CODE93MaxLenSetting.Value = otherSetting.CODE93MaxLenSetting.Value = 1;
            }
            deviceSetting.CODE93MaxLenSetting.Value = otherSetting.CODE93MaxLenSetting.Value;
            if (otherSetting.CODE11MinLenSetting.Value == 0)
            {
                deviceSetting.CODE11MinLenSetting.Value = otherSetting.CODE11MinLenSetting.Value = 1;
            }
            deviceSetting.CODE11MinLenSetting.Value = otherSetting.CODE11MinLenSetting.Value;
            if (otherSetting.CODE11MaxLenSetting.Value == 0)
            {
                deviceSetting.CODE11MaxLenSetting.Value = otherSetting.CODE11MaxLenSetting.Value = 1;
            }
            deviceSetting.CODE11MaxLenSetting.Value = otherSetting.CODE11MaxLenSetting.Value;
            if (otherSetting.MSIMinLenSetting.Value == 0)
            {
                deviceSetting.MSIMinLenSetting.Value = otherSetting.MSIMinLenSetting.Value = 1;
            }
            deviceSetting.MSIMinLenSetting.Value = otherSetting.MSIMinLenSetting.Value;
            if (otherSetting.MSIMaxLenSetting.Value == 0)
            {
                deviceSetting.MSIMaxLenSetting.Value = otherSetting.MSIMaxLenSetting.Value = 1;
            }
            deviceSetting.MSIMaxLenSetting.Value = otherSetting.MSIMaxLenSetting.Value;

            // Safety, redundancy, character gap and blank levels have no zero guard, unlike the
            // length limits around them. A 0 in the source reaches the target as 0.
            deviceSetting.SafeLevel.Value = otherSetting.SafeLevel.Value;
            deviceSetting.RedundanceLevel.Value = otherSetting.RedundanceLevel.Value ;
            deviceSetting.CharacterGapSize.Value = otherSetting.CharacterGapSize.Value;
            deviceSetting.BarcodeBlankLevel.Value = otherSetting.BarcodeBlankLevel.Value;
            deviceSetting.CODE39SafeLevel.Value = otherSetting.CODE39SafeLevel.Value;
            deviceSetting.CODE128SafeLevel.Value = otherSetting.CODE128SafeLevel.Value ;
            deviceSetting.I25SafeLevel.Value = otherSetting.I25SafeLevel.Value ;
            // M25 limits get the same zero-to-1 guard as the other length limits. A 0 minimum or
            // maximum becomes 1 in both source and target.
            if (otherSetting.M25MinLenSetting.Value == 0)
            {
                deviceSetting.M25MinLenSetting.Value = otherSetting.M25MinLenSetting.Value = 1;
            }
            deviceSetting.M25MinLenSetting.Value = otherSetting.M25MinLenSetting.Value;
            if (otherSetting.M25MaxLenSetting.Value == 0)
            {
                deviceSetting.M25MaxLenSetting.Value = otherSetting.M25MaxLenSetting.Value = 1;
            }
            deviceSetting.M25MaxLenSetting.Value = otherSetting.M25MaxLenSetting.Value;
            deviceSetting.UPCEANJANsup1.Value = otherSetting.UPCEANJANsup1.Value;
            // Power mode, sleep time and decode mode are plain copies with no guard, so zero and
            // any other value pass through as they are.
            deviceSetting.PowMode.Value = otherSetting.PowMode.Value;
            deviceSetting.SleepTime.Value = otherSetting.SleepTime.Value ;
            deviceSetting.DecodeMode.Value = otherSetting.DecodeMode.Value;
            if (otherSetting.QYDecode.Value == 0)
            {
                deviceSetting.QYDecode.Value = otherSetting.QYDecode.Value  ;
            }
            // As for the length limits, the copy after each guard carries a nonzero value too.
            deviceSetting.QYDecode.Value = otherSetting.QYDecode.Value;
            if (otherSetting.MidRight.Value == 0)
            {
                deviceSetting.MidRight.Value = otherSetting.MidRight.Value ;
            }
            deviceSetting.MidRight.Value = otherSetting.MidRight.Value;
            if (otherSetting.MidLeft.Value == 0)
            {
                deviceSetting.MidLeft.Value = otherSetting.MidLeft.Value ;
            }
            deviceSetting.MidLeft.Value = otherSetting.MidLeft.Value;
            if (otherSetting.MidTop.Value == 0)
            {
                deviceSetting.MidTop.Value = otherSetting.MidTop.Value ;
            }
            deviceSetting.MidTop.Value = otherSetting.MidTop.Value;
            if (otherSetting.MidBot.Value == 0)
            {
                deviceSetting.MidBot.Value = otherSetting.MidBot.Value;
            }
            deviceSetting.MidBot.Value = otherSetting.MidBot.Value;
            // Aimer offsets are copied unchanged, with no clamping against the decode area values
            // assigned just above.
            deviceSetting.AreaDecAimmerOffsetX.Value = otherSetting.AreaDecAimmerOffsetX.Value;
            deviceSetting.AreaDecAimmerOffsetY.Value = otherSetting.AreaDecAimmerOffsetY.Value;
            deviceSetting.LumColor.Value = otherSetting.LumColor.Value;
            deviceSetting.NGsw.Value = otherSetting.NGsw.Value;
            deviceSetting.HidOverride.Value = otherSetting.HidOverride.Value;
            deviceSetting.DFM_EN.Value = otherSetting.DFM_EN.Value;
            deviceSetting.DFM_Switch.Value = otherSetting.DFM_Switch.Value;
            deviceSetting.DFM0.Value = otherSetting.DFM0.Value;
            deviceSetting.DFM1.Value = otherSetting.DFM1.Value;
            deviceSetting.DFM2.Value = otherSetting.DFM2.Value;
            deviceSetting.DFM3.Value = otherSetting.DFM3.Value;

            // OCR enable, scan direction and template are copied as a group. The direction and
            // template are copied whatever value the OCR switch holds.
            deviceSetting.OCR.Value = otherSetting.OCR.Value;
            deviceSetting.OCRScanDirection.Value = otherSetting.OCRScanDirection.Value ;
            deviceSetting.OCRTemplate.Value = otherSetting.OCRTemplate.Value;

            // DC and its reverse and mirror flags end the copy. The method returns nothing, so
            // callers read the updated target object itself, and the source as well, where its
            // null prefix, null suffix or zero limits were rewritten.
            deviceSetting.DC.Value = otherSetting.DC.Value;
            deviceSetting.DCReverse.Value = otherSetting.DCReverse.Value;
            deviceSetting.DCMirror.Value = otherSetting.DCMirror.Value;
        }
    }
}
