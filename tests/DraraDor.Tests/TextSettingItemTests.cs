using DraraDor.Models.Setting;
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
    }
}
