using DraraDor.Models;
using DraraDor.Models.Comm;
using DraraDor.Models.Configuration;
using DraraDor.Models.Setting;
using ScannerStandIn;
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using Xunit;

namespace DraraDor.Tests
{
    /// <summary>
    /// DeviceHelper's exchanges with the stand-in scanner over TcpClientComm on 127.0.0.1.
    /// </summary>
    public class DeviceHelperTests : IDisposable
    {
        private readonly Scanner _scanner = new Scanner();
        private readonly Device _device;

        public DeviceHelperTests()
        {
            int port = _scanner.StartTcpListener(IPAddress.Loopback, 0).Port;
            _device = new Device { Comm = new TcpClientComm { RemoteIp = "127.0.0.1", RemotePort = port } };
            // The out value of Start is discarded, and the connection is open before any test
            // sends a frame.
            _device.Comm.Start(out _);
        }

        public void Dispose()
        {
            _device.Comm.Stop();
            _scanner.Stop();
        }

        [Fact]
        public void SetDeviceAllSettingValue_WritesTheChangedSettingsWithTheirFrames()
        {
            var ds = _device.DeviceSetting;
            ds.BeepVolume.Value = 7;                // config tag 04
            ds.StartVoice.Value = 1;                // tag 05, written as one group with its neighbours
            ds.QrIdentifyVoice.Value = 1;
            ds.CODE93.Value = 1;                    // barcode id 0400
            ds.CODE39MinLenSetting.Value = 4;       // ASCII C39MIN
            ds.Code39Prefix.Value = "A/CR";         // tag 0E, Code39's block
            ds.DataFormat.Value = 1;                // tag 0C: flag, head and tail
            ds.DataFormatHeadRemoveCharsSetting.Value = 2;

            // One call writes every changed item; false here, while the temporary-save test passes
            // true and expects that text in the scanner log.
            Assert.True(DeviceHelper.SetDeviceAllSettingValue(_device, false));

            var state = _scanner.State;
            Assert.Equal(new byte[] { 7 }, state.ConfigTags[0x04]);
            // Tag 05 holds 0x03 although only StartVoice and QrIdentifyVoice were set to 1,
            // because the group goes out as one byte.
            Assert.Equal(new byte[] { 0x03 }, state.ConfigTags[0x05]);
            Assert.Equal(1, state.CodeParams[0x0400]);
            Assert.Equal(4, state.AsciiParams["C39MIN"]);
            Assert.Equal(0x01, state.Affixes[0].Flag);
            // "A/CR" arrives as 'A' then 0x0D, so the /CR text goes out as a carriage return byte
            // in Code39's affix block.
            Assert.Equal(new byte[] { (byte)'A', 0x0D }, state.Affixes[0].Prefix);
            Assert.Equal((1, 2, 0), (state.DataFormat.Enabled, state.DataFormat.Head, state.DataFormat.Tail));
            // After a successful write the values become the baseline, so nothing counts as
            // changed.
            Assert.False(ds.IsDeviceSettingChanged());
        }

        [Fact]
        public void SetDeviceAllSettingValue_SendsPrefixesAsTheirBytesAndMarksOnlyWhatItSent()
        {
            var ds = _device.DeviceSetting;
            ds.Code128Prefix.Value = "#";
            // HEX ticked (the IsHexFormat setter shows a WPF message box on a bad value, so the flag is set directly)
            var hex = typeof(TextSettingItem).GetField("_isHexFormat", BindingFlags.NonPublic | BindingFlags.Instance);
            hex.SetValue(ds.Code39Prefix, true);
            // With the hex flag set, "0D0A" goes out as the two bytes 0x0D 0x0A rather than as
            // four characters.
            ds.Code39Prefix.Value = "0D0A";
            hex.SetValue(ds.Prefix, true);          // general prefix, tag 0B
            ds.Prefix.Value = "4142";
            ds.Code93AddPrefix.Value = "X";         // its value is never sent

            Assert.True(DeviceHelper.SetDeviceAllSettingValue(_device, false));

            var state = _scanner.State;
            Assert.Equal(new byte[] { 0x0D, 0x0A }, state.Affixes[0].Prefix);
            // Tag 0B holds 0x01, then 2, then 0x41 0x42 from "4142", and the 2 matches the number
            // of bytes that follow.
            Assert.Equal(new byte[] { 0x01, 2, 0x41, 0x42 }, state.ConfigTags[0x0B]);
            // Code93AddPrefix was not sent, so its OldValue stays behind and it still counts as a
            // change.
            Assert.NotEqual(ds.Code93AddPrefix.Value, ds.Code93AddPrefix.OldValue);

            // Second read: the all-settings reply as the program parses it
            Assert.True(DeviceHelper.WriteSingleByteCommandNoStartByte(_device, ConstInfo.GetAllSetting, out string reply, 2000));
            var configuration = new DeviceConfiguration();
            // The reply is dash-separated hex, so the dashes are removed before
            // HexStringToByteArray turns it into bytes.
            Assert.True(configuration.LoadFromDeviceResponse(DeviceHelper.HexStringToByteArray(reply.Replace("-", ""))));
            // Tag 0x0E's value is the raw affix block, which Parse220 splits per barcode.
            var affixes = new BarcodeSettingsParser().Parse220((byte[])configuration.GetAllSettings()[0x0E].Value);
            Assert.Equal("#", affixes.Single(a => a.Type == "Code128").Prefix);
        }

        [Fact]
        public void SettingFrames_SetTheirItemOnTheScanner()
        {
            var ds = _device.DeviceSetting;
            _device.Version = _scanner.State.FirmwareText;
            ds.CODE39MinLenSetting.Value = 6;       // ASCII name C39MIN
            ds.Code39DataFormat.Value = 1;          // multi-byte tag 0F
            ds.Code128Prefix.Value = "#";           // prefix block, tag 0E
            ds.TimeOutSetData1.Value = 9;           // "40": member of the 0x08 group

            foreach (var item in new SettingItemBase[] { ds.CODE39MinLenSetting, ds.Code39DataFormat, ds.Code128Prefix, ds.TimeOutSetData1 })
                Assert.True(DeviceHelper.WriteSingleByteCommandNoStartByte(_device, ds.GetSettingFrame(item), out _, 2000));

            var state = _scanner.State;
            Assert.Equal(6, state.AsciiParams["C39MIN"]);
            Assert.Equal(1, state.CodeFormats[0].Enabled);
            Assert.Equal(new[] { (byte)'#' }, state.Affixes[2].Prefix);
            // The 9 from TimeOutSetData1 lands in the second byte of tag 08, after a 0.
            Assert.Equal(new byte[] { 0, 9 }, state.ConfigTags[0x08]);
        }

        [Fact]
        public void SetDeviceAllSettingValue_WritesEnglishUkAsTheReadGivesIt()
        {
            var ds = _device.DeviceSetting;
            // OldValue 1 differs from Value 0, so the keyboard item counts as changed and is
            // written.
            ds.HidKeyBoard.OldValue = 1;            // read from the scanner: English (US)
            ds.HidKeyBoard.Value = 0;               // 英国英语

            Assert.True(DeviceHelper.SetDeviceAllSettingValue(_device, false));
            // GetDeviceAllSettingValue (WPF) reads 09-08-00-00 as 0
            Assert.Equal(new byte[] { 0x09, 0x08, 0x00, 0x00 }, _scanner.State.ConfigTags[0x31].Take(4));
        }

        [Fact]
        public void SetDeviceAllSettingValue_FailsWithoutAReplyAndKeepsTheChanges()
        {
            // With the scanner stopped no reply comes, so the write fails and the edit is still
            // pending afterwards.
            _scanner.Stop();
            _device.DeviceSetting.BeepVolume.Value = 9;

            Assert.False(DeviceHelper.SetDeviceAllSettingValue(_device, false));
            Assert.True(_device.DeviceSetting.IsDeviceSettingChanged());
        }

        [Fact]
        public void SetDeviceAllSettingValue_TemporarySaveSendsTheLegacyCommandInConfigMode()
        {
            string log = "";
            // Scanner log lines are appended to a local string, and the test only needs the
            // temporary save text to appear somewhere in it.
            _scanner.Log += line => log += line + "\n";
            _device.DeviceSetting.BeepVolume.Value = 5;

            Assert.True(DeviceHelper.SetDeviceAllSettingValue(_device, true));
            Assert.Contains("temporary save", log);
        }

        [Fact]
        public void GetSensor_ReadsExposureGainAndBrightness()
        {
            _scanner.State.Exposure = 420;
            _scanner.State.GainRaw = 16;
            _scanner.State.Brightness = 33;

            Assert.True(DeviceHelper.GetSensor(_device, false, 2000));

            var ds = _device.DeviceSetting;
            Assert.Equal((420, 16, 33), (ds.Expo.Value, ds.Gain.Value, ds.Lum.Value));
            // OldValue matches as well, so the values read become the baseline rather than edits.
            Assert.Equal((420, 16, 33), (ds.Expo.OldValue, ds.Gain.OldValue, ds.Lum.OldValue));
        }

        [Fact]
        public void GetSensor_WithoutAReplyKeepsTheValuesAndReturnsTrue()
        {
            _scanner.Stop();
            _device.DeviceSetting.Expo.Value = 77;

            // With no reply the call still returns true, and Expo keeps 77 because nothing was
            // read.
            Assert.True(DeviceHelper.GetSensor(_device, false, 2000));
            Assert.Equal(77, _device.DeviceSetting.Expo.Value);
        }

        [Fact]
        public void WriteSingleSettingValue_ReturnsTheReplyAndFailsOnABadStatus()
        {
            Assert.True(DeviceHelper.WriteSingleSettingValue(_device, "02-01-01-04-00-00-94-00-00-90-03", out string reply, 2000));
            // The reply repeats the request's first bytes, with 0x80 in place of its sixth byte.
            Assert.StartsWith("02-01-01-04-00-80-94-00-00", reply);
            Assert.Equal(1, _scanner.State.LightMode);

            // CLA 0x00 INS 0x99 is not a command: the scanner answers status 0x40
            Assert.False(DeviceHelper.WriteSingleSettingValue(_device, "02-01-01-04-00-00-99-00-00-9D-03", out reply, 2000));
        }

        [Fact]
        public void BootCommand_PutsTheScannerIntoBootMode()
        {
            var command = DeviceHelper.GetBootModeFrame(_device, true);

            Assert.True(DeviceHelper.WriteSingleByteCommandNoStartByte(_device, command, out _, 2000));
            // Sending the frame from GetBootModeFrame(_device, true) must leave Mode at 1, the
            // BOOT value.
            Assert.Equal(1, _scanner.State.Mode);
        }
    }
}
