using DraraDor.Models;
using DraraDor.Models.Setting;
using System.Linq;
using Xunit;

namespace DraraDor.Tests
{
    public class TextSettingItemTests
    {
        [Fact]
        public void ConvertTextToHex_ReadsThePrefixTheDeviceReported()
        {
            // A Code39 prefix of HT, 0x9B, DC1, CR, 'A' as the device reports it.
            var record = new byte[43];
            new byte[] { 0x01, 5, 0x09, 0x9B, 0x11, 0x0D, (byte)'A' }.CopyTo(record, 0);
            var data = record.Concat(Enumerable.Range(0, 20).SelectMany(_ => new byte[43].Select((b, i) => i == 0 ? (byte)0x83 : b))).ToArray();
            string prefix = new BarcodeSettingsParser().Parse(data)[0].Prefix;

            Assert.Equal("/HT/9B/DC1/CRA", prefix);
            Assert.Equal("099B110D41", new TextSettingItem().ConvertTextToHex(prefix));
            Assert.Equal("2F41", new TextSettingItem().ConvertTextToHex("//A"));
            Assert.Throws<System.ArgumentException>(() => new TextSettingItem().ConvertTextToHex("/QQ"));
        }
    }
}
