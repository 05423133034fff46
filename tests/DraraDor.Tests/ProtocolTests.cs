using DraraDor.Models;
using DraraDor.Models.Configuration;
using DraraDor.Models.Setting;
using DraraDor.Utils.Builder;
using System;
using System.Linq;
using Xunit;

namespace DraraDor.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void BuildMessage_GivesTheFramesTheDeviceIsSent()
        {
            MessageBuilder.ResetSequence();
            Assert.Equal(ConstInfo.GetQrMasked, MessageBuilder.BuildMessage(0x04, 0x0D, 0x00, 0x01));
            Assert.Equal(ConstInfo.trigger, MessageBuilder.BuildMessage(0x04, 0x11, 0x00, 0x00, new byte[] { 0x01 }));

            MessageBuilder.ResetSequence(0x00);
            Assert.Equal(ConstInfo.GetAllSetting, MessageBuilder.BuildMessage(0x04, 0x12, 0x00, 0x01));
            Assert.Equal(ConstInfo.GetAllCodeSetting, MessageBuilder.BuildMessage(0x04, 0x20, 0x00, 0x05));
            MessageBuilder.ResetSequence();
        }

        private static byte[] Record(params byte[] bytes)
        {
            var record = new byte[43];
            bytes.CopyTo(record, 0);
            return record;
        }

        [Fact]
        public void Parse_ReadsPrefixAndSuffixOfEachSymbology()
        {
            // Code39: prefix "AB" and suffix CR; Code32: prefix with a byte above 0x7E; the rest: none.
            var data = Record(0x03, 2, (byte)'A', (byte)'B', 1, 0x0D)
                .Concat(Record(0x01, 2, 0x09, 0x9B))
                .Concat(Enumerable.Range(0, 19).SelectMany(_ => Record(0x83)))
                .ToArray();

            var settings = new BarcodeSettingsParser().Parse(data);

            Assert.Equal(21, settings.Count);
            Assert.Equal(("Code39", "AB", "/CR"), (settings[0].Type, settings[0].Prefix, settings[0].Suffix));
            Assert.Equal(("Code32", "/HT/9B", ""), (settings[1].Type, settings[1].Prefix, settings[1].Suffix));
            Assert.Equal(("PDF417", "", ""), (settings[20].Type, settings[20].Prefix, settings[20].Suffix));
            Assert.Throws<ArgumentException>(() => new BarcodeSettingsParser().Parse(new byte[902]));
        }

        [Fact]
        public void Parse220_NamesRecordsByTheirTypeId()
        {
            // 44-byte records carry the type id first, so they may come in any order.
            var data = Enumerable.Range(0, 21).SelectMany(i =>
            {
                var record = new byte[44];
                record[0] = (byte)(20 - i);
                record[1] = i == 0 ? (byte)0x02 : (byte)0x83;
                if (i == 0) { record[2] = 1; record[3] = (byte)'#'; }
                return record;
            }).ToArray();

            var settings = new BarcodeSettingsParser().Parse220(data);

            Assert.Equal(("PDF417", "", "#"), (settings[0].Type, settings[0].Prefix, settings[0].Suffix));
            Assert.Equal("Code39", settings[20].Type);
        }

        [Fact]
        public void DeviceConfiguration_WritesBackWhatItRead()
        {
            // Reply to the read-all frame: header with status 0, then tag 0x00, two settings and
            // the 0x0E prefix/suffix block, which is written by its own command.
            byte[] tlv = { 0x00, 0x01, 0x10, 0x01, 0x01, 0x01, 0x03, 0x01, 0x05, 0x0E, 0x02, 0xAA, 0xBB };
            byte[] reply = new byte[] { 0x02, 0x00, 0x01, 0x12, 0x00, 0x84, 0x12, 0x00, 0x00 }
                .Concat(tlv).Concat(new byte[] { 0x00, 0x03 }).ToArray();

            var configuration = new DeviceConfiguration();
            Assert.True(configuration.LoadFromDeviceResponse(reply));
            Assert.True(configuration.ContainsTag(0x03));

            Assert.Equal(new byte[] { 0x00, 0x01, 0x09, 0x01, 0x01, 0x01, 0x03, 0x01, 0x05 }, configuration.BuildDataForWriteCommand());
            // The full setting code carries the values shown: CodeSwitch (01) and the edited BackLight (03)
            var setting = new DeviceSetting().InitSettingItems();
            setting.BackLight.Value = 9;
            configuration.SetSettingValues(setting);
            Assert.Equal(new byte[] { 0x00, 0x01, 0x09, 0x01, 0x01, 0x00, 0x03, 0x01, 0x09 }, configuration.BuildDataForWriteCommand());
            // A general prefix read as one byte (0B 01 83, none) and then typed: the whole record
            configuration.SetSettingValue<byte[]>(0x0B, new byte[] { 0x83 });
            setting.Prefix.Value = "AB";
            configuration.SetSettingValues(setting);
            Assert.Equal(new byte[] { 0x0B, 0x04, 0x01, 0x02, 0x41, 0x42 }, configuration.BuildDataForWriteCommand().Skip(9));
            Assert.False(configuration.LoadFromDeviceResponse(new byte[] { 0x02, 0x00, 0x01, 0x12, 0x00, 0x84, 0x12, 0x00, 0x01, 0x00, 0x03 }));
        }

        [Fact]
        public void DeviceConfiguration_WritesTheHeaderWhenNoStartTagWasRead()
        {
            // Filled only through SetSettingValue: the header is still tag 00, width 01, total length
            var configuration = new DeviceConfiguration();
            configuration.SetSettingValue<byte>(0x03, 0x05);

            Assert.Equal(new byte[] { 0x00, 0x01, 0x06, 0x03, 0x01, 0x05 }, configuration.BuildDataForWriteCommand());
        }
    }
}
