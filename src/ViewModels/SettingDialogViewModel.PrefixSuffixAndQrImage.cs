/*
 * Builds the device's per-symbology prefix and suffix settings into CodePsSetting, turns hex text
 * into a QR code bitmap, shows a bitmap as the dialog's ImageSource, and drops the view model's
 * references on disposal. GetCodeSettings repeats one pattern for each symbology. It copies each
 * prefix, suffix and derived flag Value into OldValue, derives the flag from which of prefix and
 * suffix are empty, and appends the block GenerateBarcodePrefixSuffixBlock builds for that index.
 * GetQrCode gets its input bytes from HexStringToByteArray and returns a System.Drawing bitmap,
 * the kind UpdateImageControl converts through a GDI handle into a WPF image. Dispose and
 * Dispose(bool) share the disposed flag, so the cleanup body runs once.
 */
using DraraDor.Models.Setting;
using DraraDor.Utils.Mvvm;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using QRCoder;

namespace DraraDor.ViewModels
{
    public partial class SettingDialogViewModel : ObservableObject, IDisposable
    {
        /// <summary>
        /// Builds one prefix/suffix block per symbology and appends them to CodePsSetting in a
        /// fixed order, with the symbology index running from 0 for Code39 to 20 for PDF417.
        /// CodePsSetting is cleared first, so it holds exactly these 21 blocks.
        /// </summary>
        private void GetCodeSettings()
        {
            CodePsSetting.Clear();

            //Code39
            DeviceAllSettingItems.Code39Prefix.OldValue = DeviceAllSettingItems.Code39Prefix.Value;
            // Together with the prefix line above, this makes OldValue equal Value for both texts
            // of this symbology. The flag gets the same treatment in its chained assignment below,
            // so all three pairs match once the section ends.
            DeviceAllSettingItems.Code39Suffix.OldValue = DeviceAllSettingItems.Code39Suffix.Value;
            // IsNullOrEmpty counts both null and "" as no prefix. Text made only of spaces counts
            // as present and leads to a flag of 1 or 3.
            bool no_prefix_code39 = string.IsNullOrEmpty(DeviceAllSettingItems.Code39Prefix.Value);
            bool no_suffix_code39 = string.IsNullOrEmpty(DeviceAllSettingItems.Code39Suffix.Value);
            // The flag depends only on which texts are empty: both empty gives 131, only the
            // prefix empty gives 2, only the suffix empty gives 1, and both present gives 3. For
            // example, prefix "AB" with a null suffix gives 1. The chained assignment stores the
            // byte in Value first and then copies that same byte to OldValue. The identical
            // expression is repeated in all 21 sections, so a change to the mapping has to be made
            // in each one.
            DeviceAllSettingItems.Code39PrefixSuffix.OldValue = DeviceAllSettingItems.Code39PrefixSuffix.Value = no_prefix_code39 ? (no_suffix_code39 ? (byte)131 : (byte)2) : (no_suffix_code39 ? (byte)1 : (byte)3);
            // Index 0 identifies this symbology to GenerateBarcodePrefixSuffixBlock. The call
            // passes the flag just stored, plus each text with its own IsHexFormat setting, so the
            // prefix and suffix can use different formats.
            var settingCode39 = GenerateBarcodePrefixSuffixBlock(0,
                DeviceAllSettingItems.Code39PrefixSuffix.Value,
                DeviceAllSettingItems.Code39Prefix.Value,
                DeviceAllSettingItems.Code39Prefix.IsHexFormat,
                DeviceAllSettingItems.Code39Suffix.Value,
                DeviceAllSettingItems.Code39Suffix.IsHexFormat);
            // AddRange appends after whatever the earlier sections added. A block's position in
            // CodePsSetting therefore follows the order of the sections, not the index passed in,
            // and reordering sections moves blocks even though their indices stay the same.
            CodePsSetting.AddRange(settingCode39);
         

            //Code 32
            DeviceAllSettingItems.Code32Prefix.OldValue = DeviceAllSettingItems.Code32Prefix.Value;
            DeviceAllSettingItems.Code32Suffix.OldValue = DeviceAllSettingItems.Code32Suffix.Value;
            bool no_prefix_code32 = string.IsNullOrEmpty(DeviceAllSettingItems.Code32Prefix.Value);
            bool no_suffix_code32 = string.IsNullOrEmpty(DeviceAllSettingItems.Code32Suffix.Value);
            // This is the same mapping as for Code39, applied to the Code32 texts. For example, an
            // empty Code32 prefix with the suffix "X" gives 2.
            DeviceAllSettingItems.Code32PrefixSuffix.OldValue = DeviceAllSettingItems.Code32PrefixSuffix.Value = no_prefix_code32 ? (no_suffix_code32 ? (byte)131 : (byte)2) : (no_suffix_code32 ? (byte)1 : (byte)3);
            // Index 1. Each following section passes the next integer, up to 20 for PDF417.
            var settingCode32 = GenerateBarcodePrefixSuffixBlock(1,
                 DeviceAllSettingItems.Code32PrefixSuffix.Value,
                 DeviceAllSettingItems.Code32Prefix.Value,
                 DeviceAllSettingItems.Code32Prefix.IsHexFormat,
                 DeviceAllSettingItems.Code32Suffix.Value,
                 DeviceAllSettingItems.Code32Suffix.IsHexFormat);
            CodePsSetting.AddRange(settingCode32);

            //Code128
            DeviceAllSettingItems.Code128Prefix.OldValue = DeviceAllSettingItems.Code128Prefix.Value;
            DeviceAllSettingItems.Code128Suffix.OldValue = DeviceAllSettingItems.Code128Suffix.Value;
            bool no_prefix_code128 = string.IsNullOrEmpty(DeviceAllSettingItems.Code128Prefix.Value);
            bool no_suffix_code128 = string.IsNullOrEmpty(DeviceAllSettingItems.Code128Suffix.Value);
            DeviceAllSettingItems.Code128PrefixSuffix.OldValue = DeviceAllSettingItems.Code128PrefixSuffix.Value = no_prefix_code128 ? (no_suffix_code128 ? (byte)131 : (byte)2) : (no_suffix_code128 ? (byte)1 : (byte)3);
            var settingCode128 = GenerateBarcodePrefixSuffixBlock(2,
                DeviceAllSettingItems.Code128PrefixSuffix.Value,
                DeviceAllSettingItems.Code128Prefix.Value,
                DeviceAllSettingItems.Code128Prefix.IsHexFormat,
                DeviceAllSettingItems.Code128Suffix.Value,
                DeviceAllSettingItems.Code128Suffix.IsHexFormat);
            CodePsSetting.AddRange(settingCode128);

            //GS1128
            DeviceAllSettingItems.GS1128Prefix.OldValue = DeviceAllSettingItems.GS1128Prefix.Value;
            DeviceAllSettingItems.GS1128Suffix.OldValue = DeviceAllSettingItems.GS1128Suffix.Value;
            bool no_prefix_GS1128 = string.IsNullOrEmpty(DeviceAllSettingItems.GS1128Prefix.Value);
            bool no_suffix_GS1128 = string.IsNullOrEmpty(DeviceAllSettingItems.GS1128Suffix.Value);
            // GS1128 reads its own prefix, suffix and flag items, so its settings are independent
            // of Code128's even though both sections run the same steps.
            DeviceAllSettingItems.GS1128PrefixSuffix.OldValue = DeviceAllSettingItems.GS1128PrefixSuffix.Value = no_prefix_GS1128 ? (no_suffix_GS1128 ? (byte)131 : (byte)2) : (no_suffix_GS1128 ? (byte)1 : (byte)3);
            var settingGS1128 = GenerateBarcodePrefixSuffixBlock(3,
                DeviceAllSettingItems.GS1128PrefixSuffix.Value,
                DeviceAllSettingItems.GS1128Prefix.Value,
                DeviceAllSettingItems.GS1128Prefix.IsHexFormat,
                DeviceAllSettingItems.GS1128Suffix.Value,
                DeviceAllSettingItems.GS1128Suffix.IsHexFormat);
            CodePsSetting.AddRange(settingGS1128);

            //upca
            DeviceAllSettingItems.UpcaPrefix.OldValue = DeviceAllSettingItems.UpcaPrefix.Value;
            DeviceAllSettingItems.UpcaSuffix.OldValue = DeviceAllSettingItems.UpcaSuffix.Value;
			bool no_prefix_Upca = string.IsNullOrEmpty(DeviceAllSettingItems.UpcaPrefix.Value);
			bool no_suffix_Upca = string.IsNullOrEmpty(DeviceAllSettingItems.UpcaSuffix.Value);
			// If both UPC-A texts are null or empty, the flag is 131, and that value is what both
			// Value and OldValue of UpcaPrefixSuffix hold afterwards.
			DeviceAllSettingItems.UpcaPrefixSuffix.OldValue = DeviceAllSettingItems.UpcaPrefixSuffix.Value = no_prefix_Upca ? (no_suffix_Upca ? (byte)131 : (byte)2) : (no_suffix_Upca ? (byte)1 : (byte)3);
			var settingUpca = GenerateBarcodePrefixSuffixBlock(4,
                DeviceAllSettingItems.UpcaPrefixSuffix.Value,
                DeviceAllSettingItems.UpcaPrefix.Value,
                DeviceAllSettingItems.UpcaPrefix.IsHexFormat,
                DeviceAllSettingItems.UpcaSuffix.Value,
                DeviceAllSettingItems.UpcaSuffix.IsHexFormat);
            CodePsSetting.AddRange(settingUpca);



            //upce
            DeviceAllSettingItems.UpcePrefix.OldValue = DeviceAllSettingItems.UpcePrefix.Value;
            DeviceAllSettingItems.UpceSuffix.OldValue = DeviceAllSettingItems.UpceSuffix.Value;
			bool no_prefix_Upce = string.IsNullOrEmpty(DeviceAllSettingItems.UpcePrefix.Value);
			bool no_suffix_Upce = string.IsNullOrEmpty(DeviceAllSettingItems.UpceSuffix.Value);
			DeviceAllSettingItems.UpcePrefixSuffix.OldValue = DeviceAllSettingItems.UpcePrefixSuffix.Value = no_prefix_Upce ? (no_suffix_Upce ? (byte)131 : (byte)2) : (no_suffix_Upce ? (byte)1 : (byte)3);
			// Index 5 for UPC-E follows UPC-A's index 4. Both are built before the EAN sections.
			var settingUpce = GenerateBarcodePrefixSuffixBlock(5,
                DeviceAllSettingItems.UpcePrefixSuffix.Value,
                DeviceAllSettingItems.UpcePrefix.Value,
                DeviceAllSettingItems.UpcePrefix.IsHexFormat,
                DeviceAllSettingItems.UpceSuffix.Value,
                DeviceAllSettingItems.UpceSuffix.IsHexFormat);
            CodePsSetting.AddRange(settingUpce);



            //EAN-13
            DeviceAllSettingItems.EAN13Prefix.OldValue = DeviceAllSettingItems.EAN13Prefix.Value;
            DeviceAllSettingItems.EAN13Suffix.OldValue = DeviceAllSettingItems.EAN13Suffix.Value;
			bool no_prefix_EAN13 = string.IsNullOrEmpty(DeviceAllSettingItems.EAN13Prefix.Value);
			bool no_suffix_EAN13 = string.IsNullOrEmpty(DeviceAllSettingItems.EAN13Suffix.Value);
			DeviceAllSettingItems.EAN13PrefixSuffix.OldValue = DeviceAllSettingItems.EAN13PrefixSuffix.Value = no_prefix_EAN13 ? (no_suffix_EAN13 ? (byte)131 : (byte)2) : (no_suffix_EAN13 ? (byte)1 : (byte)3);
			// Index 6 for EAN-13. The two-digit and five-digit variants further down get their own
			// indices, 8 and 9, and read their own prefix and suffix items, so EAN-13 texts do not
			// carry over to them.
			var settingEAN13 = GenerateBarcodePrefixSuffixBlock(6,
                DeviceAllSettingItems.EAN13PrefixSuffix.Value,
                DeviceAllSettingItems.EAN13Prefix.Value,
                DeviceAllSettingItems.EAN13Prefix.IsHexFormat,
                DeviceAllSettingItems.EAN13Suffix.Value,
                DeviceAllSettingItems.EAN13Suffix.IsHexFormat);
            CodePsSetting.AddRange(settingEAN13);

            //EAN-8
            DeviceAllSettingItems.EAN8Prefix.OldValue = DeviceAllSettingItems.EAN8Prefix.Value;
            DeviceAllSettingItems.EAN8Suffix.OldValue = DeviceAllSettingItems.EAN8Suffix.Value;
			bool no_prefix_EAN8 = string.IsNullOrEmpty(DeviceAllSettingItems.EAN8Prefix.Value);
			bool no_suffix_EAN8 = string.IsNullOrEmpty(DeviceAllSettingItems.EAN8Suffix.Value);
			DeviceAllSettingItems.EAN8PrefixSuffix.OldValue = DeviceAllSettingItems.EAN8PrefixSuffix.Value = no_prefix_EAN8 ? (no_suffix_EAN8 ? (byte)131 : (byte)2) : (no_suffix_EAN8 ? (byte)1 : (byte)3);
			var settingEAN8 = GenerateBarcodePrefixSuffixBlock(7,
                DeviceAllSettingItems.EAN8PrefixSuffix.Value,
                DeviceAllSettingItems.EAN8Prefix.Value,
                DeviceAllSettingItems.EAN8Prefix.IsHexFormat,
                DeviceAllSettingItems.EAN8Suffix.Value,
                DeviceAllSettingItems.EAN8Suffix.IsHexFormat);
            CodePsSetting.AddRange(settingEAN8);

            //EAN-13-2digits
            DeviceAllSettingItems.EAN132DigitsPrefix.OldValue = DeviceAllSettingItems.EAN132DigitsPrefix.Value;
            DeviceAllSettingItems.EAN132DigitsSuffix.OldValue = DeviceAllSettingItems.EAN132DigitsSuffix.Value;
			bool no_prefix_EAN132Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN132DigitsPrefix.Value);
			bool no_suffix_EAN132Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN132DigitsSuffix.Value);
			DeviceAllSettingItems.EAN132DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.EAN132DigitsPrefixSuffix.Value = no_prefix_EAN132Digits ? (no_suffix_EAN132Digits ? (byte)131 : (byte)2) : (no_suffix_EAN132Digits ? (byte)1 : (byte)3);
			// Index 8 covers the EAN-13 two-digit variant, built from the EAN132Digits items
			// rather than the EAN13 ones.
			var setting132Digits = GenerateBarcodePrefixSuffixBlock(8,
                DeviceAllSettingItems.EAN132DigitsPrefixSuffix.Value,
                DeviceAllSettingItems.EAN132DigitsPrefix.Value,
                DeviceAllSettingItems.EAN132DigitsPrefix.IsHexFormat,
                DeviceAllSettingItems.EAN132DigitsSuffix.Value,
                DeviceAllSettingItems.EAN132DigitsSuffix.IsHexFormat);
            CodePsSetting.AddRange(setting132Digits);

			//EAN-13 5digits
			DeviceAllSettingItems.EAN135DigitsPrefix.OldValue = DeviceAllSettingItems.EAN135DigitsPrefix.Value;
			DeviceAllSettingItems.EAN135DigitsSuffix.OldValue = DeviceAllSettingItems.EAN135DigitsSuffix.Value;
			bool no_prefix_EAN135Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN135DigitsPrefix.Value);
			bool no_suffix_EAN135Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN135DigitsSuffix.Value);
			DeviceAllSettingItems.EAN135DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.EAN135DigitsPrefixSuffix.Value = no_prefix_EAN135Digits ? (no_suffix_EAN135Digits ? (byte)131 : (byte)2) : (no_suffix_EAN135Digits ? (byte)1 : (byte)3);
			var setting135Digits = GenerateBarcodePrefixSuffixBlock(9,
				DeviceAllSettingItems.EAN135DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.EAN135DigitsPrefix.Value,
				DeviceAllSettingItems.EAN135DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.EAN135DigitsSuffix.Value,
				DeviceAllSettingItems.EAN135DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(setting135Digits);

			//EAN-8 2digits
			DeviceAllSettingItems.EAN82DigitsPrefix.OldValue = DeviceAllSettingItems.EAN82DigitsPrefix.Value;
			DeviceAllSettingItems.EAN82DigitsSuffix.OldValue = DeviceAllSettingItems.EAN82DigitsSuffix.Value;
			bool no_prefix_EAN82Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN82DigitsPrefix.Value);
			bool no_suffix_EAN82Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN82DigitsSuffix.Value);
			DeviceAllSettingItems.EAN82DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.EAN82DigitsPrefixSuffix.Value = no_prefix_EAN82Digits ? (no_suffix_EAN82Digits ? (byte)131 : (byte)2) : (no_suffix_EAN82Digits ? (byte)1 : (byte)3);
			// Indices 10 and 11 go to the EAN-8 two-digit and five-digit variants, each with
			// separate texts and flag.
			var setting82Digits = GenerateBarcodePrefixSuffixBlock(10,
				DeviceAllSettingItems.EAN82DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.EAN82DigitsPrefix.Value,
				DeviceAllSettingItems.EAN82DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.EAN82DigitsSuffix.Value,
				DeviceAllSettingItems.EAN82DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(setting82Digits);

			//EAN-8 5digits
			DeviceAllSettingItems.EAN85DigitsPrefix.OldValue = DeviceAllSettingItems.EAN85DigitsPrefix.Value;
			DeviceAllSettingItems.EAN85DigitsSuffix.OldValue = DeviceAllSettingItems.EAN85DigitsSuffix.Value;
			bool no_prefix_EAN85Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN85DigitsPrefix.Value);
			bool no_suffix_EAN85Digits = string.IsNullOrEmpty(DeviceAllSettingItems.EAN85DigitsSuffix.Value);
			DeviceAllSettingItems.EAN85DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.EAN85DigitsPrefixSuffix.Value = no_prefix_EAN85Digits ? (no_suffix_EAN85Digits ? (byte)131 : (byte)2) : (no_suffix_EAN85Digits ? (byte)1 : (byte)3);
			var setting85Digits = GenerateBarcodePrefixSuffixBlock(11,
				DeviceAllSettingItems.EAN85DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.EAN85DigitsPrefix.Value,
				DeviceAllSettingItems.EAN85DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.EAN85DigitsSuffix.Value,
				DeviceAllSettingItems.EAN85DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(setting85Digits);

			//UPC-A 2digits
			DeviceAllSettingItems.Upca2DigitsPrefix.OldValue = DeviceAllSettingItems.Upca2DigitsPrefix.Value;
			DeviceAllSettingItems.Upca2DigitsSuffix.OldValue = DeviceAllSettingItems.Upca2DigitsSuffix.Value;
			bool no_prefix_Upca2Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upca2DigitsPrefix.Value);
			bool no_suffix_Upca2Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upca2DigitsSuffix.Value);
			DeviceAllSettingItems.Upca2DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.Upca2DigitsPrefixSuffix.Value = no_prefix_Upca2Digits ? (no_suffix_Upca2Digits ? (byte)131 : (byte)2) : (no_suffix_Upca2Digits ? (byte)1 : (byte)3);
			// The UPC-A variants take indices 12 and 13, and the UPC-E variants that follow take
			// 14 and 15.
			var settingUpca2Digits = GenerateBarcodePrefixSuffixBlock(12,
				DeviceAllSettingItems.Upca2DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.Upca2DigitsPrefix.Value,
				DeviceAllSettingItems.Upca2DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.Upca2DigitsSuffix.Value,
				DeviceAllSettingItems.Upca2DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(settingUpca2Digits);

			//UPC-A 5digits
			DeviceAllSettingItems.Upca5DigitsPrefix.OldValue = DeviceAllSettingItems.Upca5DigitsPrefix.Value;
			DeviceAllSettingItems.Upca5DigitsSuffix.OldValue = DeviceAllSettingItems.Upca5DigitsSuffix.Value;
			bool no_prefix_Upca5Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upca5DigitsPrefix.Value);
			bool no_suffix_Upca5Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upca5DigitsSuffix.Value);
			DeviceAllSettingItems.Upca5DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.Upca5DigitsPrefixSuffix.Value = no_prefix_Upca5Digits ? (no_suffix_Upca5Digits ? (byte)131 : (byte)2) : (no_suffix_Upca5Digits ? (byte)1 : (byte)3);
			var settingUpca5Digits = GenerateBarcodePrefixSuffixBlock(13,
				DeviceAllSettingItems.Upca5DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.Upca5DigitsPrefix.Value,
				DeviceAllSettingItems.Upca5DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.Upca5DigitsSuffix.Value,
				DeviceAllSettingItems.Upca5DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(settingUpca5Digits);

			//UPC-E 2digits
			DeviceAllSettingItems.Upce2DigitsPrefix.OldValue = DeviceAllSettingItems.Upce2DigitsPrefix.Value;
			DeviceAllSettingItems.Upce2DigitsSuffix.OldValue = DeviceAllSettingItems.Upce2DigitsSuffix.Value;
			bool no_prefix_Upce2Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upce2DigitsPrefix.Value);
			bool no_suffix_Upce2Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upce2DigitsSuffix.Value);
			DeviceAllSettingItems.Upce2DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.Upce2DigitsPrefixSuffix.Value = no_prefix_Upce2Digits ? (no_suffix_Upce2Digits ? (byte)131 : (byte)2) : (no_suffix_Upce2Digits ? (byte)1 : (byte)3);
			var settingUpce2Digits = GenerateBarcodePrefixSuffixBlock(14,
				DeviceAllSettingItems.Upce2DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.Upce2DigitsPrefix.Value,
				DeviceAllSettingItems.Upce2DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.Upce2DigitsSuffix.Value,
				DeviceAllSettingItems.Upce2DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(settingUpce2Digits);

			//UPC-E 5digits
			DeviceAllSettingItems.Upce5DigitsPrefix.OldValue = DeviceAllSettingItems.Upce5DigitsPrefix.Value;
			DeviceAllSettingItems.Upce5DigitsSuffix.OldValue = DeviceAllSettingItems.Upce5DigitsSuffix.Value;
			bool no_prefix_Upce5Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upce5DigitsPrefix.Value);
			bool no_suffix_Upce5Digits = string.IsNullOrEmpty(DeviceAllSettingItems.Upce5DigitsSuffix.Value);
			DeviceAllSettingItems.Upce5DigitsPrefixSuffix.OldValue = DeviceAllSettingItems.Upce5DigitsPrefixSuffix.Value = no_prefix_Upce5Digits ? (no_suffix_Upce5Digits ? (byte)131 : (byte)2) : (no_suffix_Upce5Digits ? (byte)1 : (byte)3);
			var settingUpce5Digits = GenerateBarcodePrefixSuffixBlock(15,
				DeviceAllSettingItems.Upce5DigitsPrefixSuffix.Value,
				DeviceAllSettingItems.Upce5DigitsPrefix.Value,
				DeviceAllSettingItems.Upce5DigitsPrefix.IsHexFormat,
				DeviceAllSettingItems.Upce5DigitsSuffix.Value,
				DeviceAllSettingItems.Upce5DigitsSuffix.IsHexFormat);
			CodePsSetting.AddRange(settingUpce5Digits);

			//Code93
			DeviceAllSettingItems.Code93Prefix.OldValue = DeviceAllSettingItems.Code93Prefix.Value;
			DeviceAllSettingItems.Code93Suffix.OldValue = DeviceAllSettingItems.Code93Suffix.Value;
			bool no_prefix_Code93 = string.IsNullOrEmpty(DeviceAllSettingItems.Code93Prefix.Value);
			bool no_suffix_Code93 = string.IsNullOrEmpty(DeviceAllSettingItems.Code93Suffix.Value);
			DeviceAllSettingItems.Code93PrefixSuffix.OldValue = DeviceAllSettingItems.Code93PrefixSuffix.Value = no_prefix_Code93 ? (no_suffix_Code93 ? (byte)131 : (byte)2) : (no_suffix_Code93 ? (byte)1 : (byte)3);
			// Code93 takes index 16, after all the add-on variants, even though it is a standalone
			// symbology like Code39 and Code128.
			var settingCode93 = GenerateBarcodePrefixSuffixBlock(16,
				DeviceAllSettingItems.Code93PrefixSuffix.Value,
				DeviceAllSettingItems.Code93Prefix.Value,
				DeviceAllSettingItems.Code93Prefix.IsHexFormat,
				DeviceAllSettingItems.Code93Suffix.Value,
				DeviceAllSettingItems.Code93Suffix.IsHexFormat);
			CodePsSetting.AddRange(settingCode93);

			//I2 of 5
			DeviceAllSettingItems.I25Prefix.OldValue = DeviceAllSettingItems.I25Prefix.Value;
			DeviceAllSettingItems.I25Suffix.OldValue = DeviceAllSettingItems.I25Suffix.Value;
			bool no_prefix_I25 = string.IsNullOrEmpty(DeviceAllSettingItems.I25Prefix.Value);
			bool no_suffix_I25 = string.IsNullOrEmpty(DeviceAllSettingItems.I25Suffix.Value);
			DeviceAllSettingItems.I25PrefixSuffix.OldValue = DeviceAllSettingItems.I25PrefixSuffix.Value = no_prefix_I25 ? (no_suffix_I25 ? (byte)131 : (byte)2) : (no_suffix_I25 ? (byte)1 : (byte)3);
			var settingI25 = GenerateBarcodePrefixSuffixBlock(17,
				DeviceAllSettingItems.I25PrefixSuffix.Value,
				DeviceAllSettingItems.I25Prefix.Value,
				DeviceAllSettingItems.I25Prefix.IsHexFormat,
				DeviceAllSettingItems.I25Suffix.Value,
				DeviceAllSettingItems.I25Suffix.IsHexFormat);
			CodePsSetting.AddRange(settingI25);

			//QR
			DeviceAllSettingItems.QRPrefix.OldValue = DeviceAllSettingItems.QRPrefix.Value;
			DeviceAllSettingItems.QRSuffix.OldValue = DeviceAllSettingItems.QRSuffix.Value;
			bool no_prefix_Qr = string.IsNullOrEmpty(DeviceAllSettingItems.QRPrefix.Value);
			bool no_suffix_Qr = string.IsNullOrEmpty(DeviceAllSettingItems.QRSuffix.Value);
			DeviceAllSettingItems.QRPrefixSuffix.OldValue = DeviceAllSettingItems.QRPrefixSuffix.Value = no_prefix_Qr ? (no_suffix_Qr ? (byte)131 : (byte)2) : (no_suffix_Qr ? (byte)1 : (byte)3);
			// Indices 18 to 20 cover QR, DM and PDF417, the last three sections.
			var settingQR = GenerateBarcodePrefixSuffixBlock(18,
				DeviceAllSettingItems.QRPrefixSuffix.Value,
				DeviceAllSettingItems.QRPrefix.Value,
				DeviceAllSettingItems.QRPrefix.IsHexFormat,
				DeviceAllSettingItems.QRSuffix.Value,
				DeviceAllSettingItems.QRSuffix.IsHexFormat);
			CodePsSetting.AddRange(settingQR);

			//DM
			DeviceAllSettingItems.DMPrefix.OldValue = DeviceAllSettingItems.DMPrefix.Value;
			DeviceAllSettingItems.DMSuffix.OldValue = DeviceAllSettingItems.DMSuffix.Value;
			bool no_prefix_Dm = string.IsNullOrEmpty(DeviceAllSettingItems.DMPrefix.Value);
			bool no_suffix_Dm = string.IsNullOrEmpty(DeviceAllSettingItems.DMSuffix.Value);
			DeviceAllSettingItems.DMPrefixSuffix.OldValue = DeviceAllSettingItems.DMPrefixSuffix.Value = no_prefix_Dm ? (no_suffix_Dm ? (byte)131 : (byte)2) : (no_suffix_Dm ? (byte)1 : (byte)3);
			var settingDM = GenerateBarcodePrefixSuffixBlock(19,
				DeviceAllSettingItems.DMPrefixSuffix.Value,
				DeviceAllSettingItems.DMPrefix.Value,
				DeviceAllSettingItems.DMPrefix.IsHexFormat,
				DeviceAllSettingItems.DMSuffix.Value,
				DeviceAllSettingItems.DMSuffix.IsHexFormat);
			CodePsSetting.AddRange(settingDM);

			//PDF417
			DeviceAllSettingItems.PDF417Prefix.OldValue = DeviceAllSettingItems.PDF417Prefix.Value;
			DeviceAllSettingItems.PDF417Suffix.OldValue = DeviceAllSettingItems.PDF417Suffix.Value;
			bool no_prefix_Pdf417 = string.IsNullOrEmpty(DeviceAllSettingItems.PDF417Prefix.Value);
			bool no_suffix_Pdf417 = string.IsNullOrEmpty(DeviceAllSettingItems.PDF417Suffix.Value);
			DeviceAllSettingItems.PDF417PrefixSuffix.OldValue = DeviceAllSettingItems.PDF417PrefixSuffix.Value = no_prefix_Pdf417 ? (no_suffix_Pdf417 ? (byte)131 : (byte)2) : (no_suffix_Pdf417 ? (byte)1 : (byte)3);
			var settingPDF417 = GenerateBarcodePrefixSuffixBlock(20,
				DeviceAllSettingItems.PDF417PrefixSuffix.Value,
				DeviceAllSettingItems.PDF417Prefix.Value,
				DeviceAllSettingItems.PDF417Prefix.IsHexFormat,
				DeviceAllSettingItems.PDF417Suffix.Value,
				DeviceAllSettingItems.PDF417Suffix.IsHexFormat);
			// PDF417's block is appended last, so it ends CodePsSetting.
			CodePsSetting.AddRange(settingPDF417);


		}



		/// <summary>
		/// Turns hex text into bytes, two hex digits per byte, after removing spaces so that "0A
		/// 1F" and "0A1F" give the same result.
		/// </summary>
		private byte[] HexStringToByteArray(string hexString)
		{
			// Only ordinary space characters are removed. Tabs, newlines and other separators stay
			// in the string and are passed to Convert.ToByte with the digits.
			hexString = hexString.Replace(" ", "");
			int numberChars = hexString.Length;
			// Length / 2 truncates, so an odd count of digits such as "ABC" gives a 1-byte array.
			// The loop still reaches i = 2, where Substring(2, 2) runs past the end and throws
			// ArgumentOutOfRangeException.
			byte[] bytes = new byte[numberChars / 2];

			for (int i = 0; i < numberChars; i += 2)
			{
				// Each step reads two characters as one base-16 byte. For example, "0A1F" gives
				// 0x0A at index 0 and 0x1F at index 1, that is, bytes 10 and 31. Convert.ToByte
				// accepts both upper- and lower-case digits.
				bytes[i / 2] = Convert.ToByte(hexString.Substring(i, 2), 16);
			}

			// Empty or all-space input skips the loop and returns an empty array. Null input fails
			// earlier, at the Replace call.
			return bytes;
		}


		/// <summary>
		/// Encodes the bytes given as hex text into a QR code and returns it as a System.Drawing
		/// bitmap. Malformed hex text fails inside HexStringToByteArray before any QR work starts.
		/// </summary>
		private System.Drawing.Bitmap GetQrCode(string hexString)
		{
			byte[] byteData = HexStringToByteArray(hexString);
			Console.WriteLine(hexString);
			// The using declarations dispose the generator, the encoded data and the renderer when
			// the method returns. The bitmap from GetGraphic is not among them, so it stays usable
			// and ownership passes to the caller.
			using var qrGenerator = new QRCodeGenerator();
			// The bytes are encoded as binary data with error correction level L, the lowest of
			// the four QR levels, which allows the smallest symbol for a given payload.
			using var qrCodeData = qrGenerator.CreateQrCode(byteData, QRCodeGenerator.ECCLevel.L);
			using var qrCode = new QRCoder.QRCode(qrCodeData);
			// GetGraphic(20) draws each module as a 20-pixel square. For example, a 21-module
			// symbol with its quiet zone of 4 modules on each side becomes (21 + 8) × 20 = 580
			// pixels wide.
			var qrCodeImage = qrCode.GetGraphic(20);
			return qrCodeImage;
		}


		/// <summary>
		/// Shows bmp in the dialog by setting ImageSource, or clears the image when bmp is null. An
		/// exception from the conversion is caught and written to the console, and ImageSource then
		/// keeps whatever it held before. bmp itself is not disposed here, so the caller keeps
		/// ownership of it.
		/// </summary>
		private void UpdateImageControl(System.Drawing.Bitmap bmp)
        {
            try
            {
                // GetHbitmap creates a GDI bitmap handle from the System.Drawing image so WPF can
                // build a BitmapSource from it. The GC does not track the handle; the
                // BitmapSource holds a copy of the pixels, so the handle is deleted right after.
                if (bmp != null)
                {
                    // The arguments below pass no palette, an empty source rectangle and default
                    // size options, which copies the whole bitmap at its own pixel size.
                    IntPtr hBitmap = bmp.GetHbitmap();
                    // Convert Bitmap to BitmapSource
                    System.Windows.Media.Imaging.BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                        hBitmap,
                        IntPtr.Zero,
                        System.Windows.Int32Rect.Empty,
                        System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()
                    );
                    DeleteObject(hBitmap);

                    // Convert BitmapSource to BitmapImage
                    ImageSource = ConvertBitmapSourceToBitmapImage(bitmapSource);
                }
                else
                {
                    ImageSource = null;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Error updating Image control: " + ex.Message);
            }
        }
        /// <summary>
        /// Declares the Win32 GDI function that frees a GDI object such as the handle GetHbitmap
        /// returns. It reports success as true.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);

        /// <summary>
        /// Runs the cleanup with disposing set to true and then calls GC.SuppressFinalize, which
        /// tells the runtime not to run a finalizer for this object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The disposed flag makes the body run only on the first call, so a second Dispose does
        /// nothing. With disposing true, the view model drops its references to the setting
        /// collections, the selected item and the displayed image. With disposing false, only the
        /// flag is set. A subclass can override this method to add its own cleanup.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Setting these to null releases the references only. Nothing here calls
                    // Dispose on the objects themselves.
                    AllSettingItems = null;
                    DeviceAllSettingItems = null;
                    SelectedSettingItem = null;
                    ImageSource = null;
                }
                disposed = true;
            }
        }
    }
}
