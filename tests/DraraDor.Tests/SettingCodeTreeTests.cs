/*
 * Tests how TreeMode.FromSettingItems sorts setting items into three lists, and how DeviceSetting
 * turns items and tree node names into setting-code frames. Each test builds its own items or a
 * fresh DeviceSetting through InitSettingItems, so the tests share no state.
 */
using DraraDor.Models;
using DraraDor.Models.Setting;
using DraraDor.Utils.Builder;
using System.Linq;
using Xunit;

namespace DraraDor.Tests
{
    public class SettingCodeTreeTests
    {
        [Fact]
        public void FromSettingItems_ListsCodeItemsOnceAndTheNamesGenerateQrKnows()
        {
            var baud = new ComboBoxSettingItem { Name = "波特率", Command = "0x10" };
            var items = new SettingItemBase[]
            {
                baud,
                new NumberSettingItem { Name = "一维码全局最大长度", Command = "1A2B" },
                new NumberSettingItem { Name = "一维码全局最大长度", Command = "1A2B" },
                new TextSettingItem { Name = "DFM0" },
                new ButtonSettingItem { Name = "复位" },
                null,
            };

            // Of the six inputs, only the two items with a Command are expected in the first list,
            // with the duplicate 1A2B item listed once; the text item without a command, the
            // button and the null do not appear there.
            var tree = TreeMode.FromSettingItems(items);

            Assert.Equal(3, tree.Count);
            Assert.Equal(new[] { ("波特率", "0x10"), ("一维码全局最大长度", "1A2B") },
                tree[0].SettingItems.Select(s => (s.Name, s.Command)));
            Assert.Equal(new[] { "串口设置", "条码长度输出", "蜂鸣器控制", "超时时间", "前后缀设置", "降功耗模式", "HID键盘配置" },
                tree[1].SettingItems.Select(s => s.Name));
            Assert.Equal(new[] { "恢复出厂设置", "复位", "保存为用户默认配置", "恢复为用户默认配置", "UVC模式", "BOOT模式" },
                tree[2].SettingItems.Select(s => s.Name));
        }

        [Fact]
        public void EveryTreeNodeAndWrittenItemHasAFrameWithItsCommand()
        {
            var setting = new DeviceSetting().InitSettingItems();

            // GetSettingCode returns a hex string, so it is converted to bytes before byte 6,
            // where the test expects the command byte, is checked as non-zero.
            foreach (var node in TreeMode.FromSettingItems(setting.AllSettingItems).SelectMany(t => t.SettingItems))
                Assert.NotEqual(0, DeviceHelper.HexStringToByteArray(setting.GetSettingCode(node.Name))[6]);
            // Buttons and OEMmes are left out of the per-item frame check; the items in
            // exctraSettingItems are checked as well.
            foreach (var item in setting.AllSettingItems.Concat(setting.exctraSettingItems).Where(i => !(i is ButtonSettingItem) && i != setting.OEMmes))
                Assert.NotEqual(0, setting.GetSettingFrame(item)[6]);
            // A group member gives its group's frame
            Assert.Equal(setting.GetSettingCode("串口设置"), setting.GetSettingCode(setting.SerialPortBaudRateSetting.Name));
            // The lookup is against the assembly's manifest names, so the image must stay embedded
            // under exactly this name.
            Assert.Contains("DraraDor.Resources.设置码开关.png", typeof(DeviceSetting).Assembly.GetManifestResourceNames());
        }

        [Fact]
        public void GetSettingFrame_GivesAnAddPrefixOrSuffixItsTypedText()
        {
            var setting = new DeviceSetting().InitSettingItems();
            // Traced: "XY" is expected as length 2 followed by the ASCII bytes 0x58 0x59 under
            // command 0x0E.
            setting.Code39AddPrefix.Value = "XY";
            setting.AddSuffix.Value = "/CR";

            // Code39's block: id 0, prefix only, "XY"; the general record: suffix only, CR
            Assert.Equal(MessageBuilder.BuildMessage(0x04, 0x0E, 0x00, 0x00, new byte[] { 0x00, 0x01, 2, 0x58, 0x59 }), setting.GetSettingFrame(setting.Code39AddPrefix));
            // The typed "/CR" becomes the single byte 0x0D after the suffix marker 0x02 and a
            // length of 1, under command 0x0B.
            Assert.Equal(MessageBuilder.BuildMessage(0x04, 0x0B, 0x00, 0x00, new byte[] { 0x02, 1, 0x0D }), setting.GetSettingFrame(setting.AddSuffix));
        }

        [Fact]
        public void GetSettingCode_GivesTheUserDefaultActionsTheirOwnFrames()
        {
            var setting = new DeviceSetting().InitSettingItems();

            // Saving or restoring the user default must not send the reset frame.
            Assert.Equal(setting.SaveUserSetting.Command.Replace("-", " "), setting.GetSettingCode("保存为用户默认配置"));
            // The expected code is the item's Command with its dashes turned into spaces, the form
            // GetSettingCode returns.
            Assert.Equal(setting.RestoreUserSetting.Command.Replace("-", " "), setting.GetSettingCode("恢复为用户默认配置"));
            Assert.NotEqual(setting.GetSettingCode("复位"), setting.GetSettingCode("恢复为用户默认配置"));
        }
    }
}
