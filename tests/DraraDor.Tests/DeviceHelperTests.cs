using DraraDor.Models;
using DraraDor.Models.Comm;
using ScannerStandIn;
using System;
using System.Net;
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
            _device.Comm.Start(out _);
        }

        public void Dispose()
        {
            _device.Comm.Stop();
            _scanner.Stop();
        }

        [Fact]
        public void SetDeviceAllSettingValue1_WritesTheChangedSettingsWithTheirFrames()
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

            Assert.True(DeviceHelper.SetDeviceAllSettingValue1(_device, false));

            var state = _scanner.State;
            Assert.Equal(new byte[] { 7 }, state.ConfigTags[0x04]);
            Assert.Equal(new byte[] { 0x03 }, state.ConfigTags[0x05]);
            Assert.Equal(1, state.CodeParams[0x0400]);
            Assert.Equal(4, state.AsciiParams["C39MIN"]);
            Assert.Equal(0x01, state.Affixes[0].Flag);
            Assert.Equal(new byte[] { (byte)'A', 0x0D }, state.Affixes[0].Prefix);
            Assert.Equal((1, 2, 0), (state.DataFormat.Enabled, state.DataFormat.Head, state.DataFormat.Tail));
            Assert.False(ds.IsDeviceSettingChanged());
        }

        [Fact]
        public void SetDeviceAllSettingValue1_FailsWithoutAReplyAndKeepsTheChanges()
        {
            _scanner.Stop();
            _device.DeviceSetting.BeepVolume.Value = 9;

            Assert.False(DeviceHelper.SetDeviceAllSettingValue1(_device, false));
            Assert.True(_device.DeviceSetting.IsDeviceSettingChanged());
        }

        [Fact]
        public void SetDeviceAllSettingValue1_TemporarySaveSendsTheLegacyCommandInConfigMode()
        {
            string log = "";
            _scanner.Log += line => log += line + "\n";
            _device.DeviceSetting.BeepVolume.Value = 5;

            Assert.True(DeviceHelper.SetDeviceAllSettingValue1(_device, true));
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
            Assert.Equal((420, 16, 33), (ds.Expo.OldValue, ds.Gain.OldValue, ds.Lum.OldValue));
        }

        [Fact]
        public void GetSensor_WithoutAReplyKeepsTheValuesAndReturnsTrue()
        {
            _scanner.Stop();
            _device.DeviceSetting.Expo.Value = 77;

            Assert.True(DeviceHelper.GetSensor(_device, false, 2000));
            Assert.Equal(77, _device.DeviceSetting.Expo.Value);
        }

        [Fact]
        public void WriteSingleSettingValue1_ReturnsTheReplyAndFailsOnABadStatus()
        {
            Assert.True(DeviceHelper.WriteSingleSettingValue1(_device, "02-01-01-04-00-00-94-00-00-90-03", out string reply, 2000));
            Assert.StartsWith("02-01-01-04-00-80-94-00-00", reply);
            Assert.Equal(1, _scanner.State.LightMode);

            // CLA 0x00 INS 0x99 is not a command: the scanner answers status 0x40
            Assert.False(DeviceHelper.WriteSingleSettingValue1(_device, "02-01-01-04-00-00-99-00-00-9D-03", out reply, 2000));
        }

        [Fact]
        public void BootCommand_PutsTheScannerIntoBootMode()
        {
            var command = DeviceHelper.enter_exit_sleepcmdpack(_device, true);

            Assert.True(DeviceHelper.WriteSingleByteCommandNoStartByte(_device, command, out _, 2000));
            Assert.Equal(1, _scanner.State.Mode);
        }
    }
}
