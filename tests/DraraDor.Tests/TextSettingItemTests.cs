using DraraDor.Models.Setting;
using System.Reflection;
using Xunit;

namespace DraraDor.Tests
{
    public class TextSettingItemTests
    {
        [Fact]
        public void ConvertTextToHex_ReadsThePrefixTheDeviceReported()
        {
            // A prefix of HT, 0x9B, DC1, CR, 'A' in the form BarcodeSettingsParser gives it.
            Assert.Equal("099B110D41", new TextSettingItem().ConvertTextToHex("/HT/9B/DC1/CRA"));
            Assert.Equal("2F41", new TextSettingItem().ConvertTextToHex("//A"));
            Assert.Throws<System.ArgumentException>(() => new TextSettingItem().ConvertTextToHex("/QQ"));
        }

        [Fact]
        public void HexToTextAndBack_KeepsEverySlash()
        {
            // Unticking HEX shows the text (ConvertHexToText), ticking it again converts it back
            var item = new TextSettingItem();
            var toText = typeof(TextSettingItem).GetMethod("ConvertHexToText", BindingFlags.NonPublic | BindingFlags.Instance);
            foreach (var hex in new[] { "2F41", "2F2F", "412F4352" })
                Assert.Equal(hex, item.ConvertTextToHex((string)toText.Invoke(item, new object[] { hex })));
        }
    }
}
