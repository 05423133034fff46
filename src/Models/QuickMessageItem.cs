namespace DraraDor.Models
{
    /// <summary>
    /// 快捷消息: a saved command for the command console, kept in config.xml.
    /// </summary>
    public class QuickMessageItem
    {
        /// <summary>
        /// "ASCII" or "HEX"
        /// </summary>
        public string MsgType { get; set; }

        public string Message { get; set; }
    }
}
