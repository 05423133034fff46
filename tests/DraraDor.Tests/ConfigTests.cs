/*
 * Round-trips a Config through XmlHelper.SerializeToFile and DeserializeFromFile, using a random
 * file in the temp folder. It also checks that SerializeToFile returns false when the target
 * folder does not exist.
 */
using DraraDor.Models;
using DraraDor.Models.Comm;
using DraraDor.Utils.Helpers;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Xunit;

namespace DraraDor.Tests
{
    public class ConfigTests
    {
        [Fact]
        public void ConfigXml_BringsBackQuickMessagesAndConsoleSettings()
        {
            // ConfigHelper.SaveConfig/LoadConfig write and read config.xml through these two calls.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            // The values cover an enum, strings, an int, a string list and a QuickMessageItem
            // collection; "\\STX" is a backslash followed by STX, and that literal text must
            // survive the XML.
            var config = new Config
            {
                CommType = CommType.TCP客户端,
                TcpClientRemoteIp = "127.0.0.1",
                TcpClientRemotePort = 8887,
                ScanNetSelectedNames = new List<string> { "127.0.0.1" },
                QuickMessages = new ObservableCollection<QuickMessageItem>
                {
                    new QuickMessageItem { MsgType = "ASCII", Message = "\\STXP998999\\ETX" },
                    new QuickMessageItem { MsgType = "HEX", Message = "020101" },
                },
            };
            try
            {
                Assert.True(XmlHelper.SerializeToFile(config, path));
                var loaded = XmlHelper.DeserializeFromFile<Config>(path);

                Assert.Equal((CommType.TCP客户端, "127.0.0.1", 8887), (loaded.CommType, loaded.TcpClientRemoteIp, loaded.TcpClientRemotePort));
                Assert.Equal(new[] { "127.0.0.1" }, loaded.ScanNetSelectedNames);
                // Both quick messages must come back in their saved order, with type and text
                // unchanged.
                Assert.Equal(new[] { ("ASCII", "\\STXP998999\\ETX"), ("HEX", "020101") },
                    loaded.QuickMessages.Select(m => (m.MsgType, m.Message)));
            }
            finally
            {
                // The random file is deleted even when an assertion fails.
                File.Delete(path);
            }
        }

        [Fact]
        public void SerializeToFile_ReportsAFileItCouldNotWrite()
        {
            // The folder does not exist, so nothing is saved.
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName(), "config.xml");

            Assert.False(XmlHelper.SerializeToFile(new Config(), path));
        }
    }
}
