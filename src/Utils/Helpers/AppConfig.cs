/*
 * Settings object that ConfigManager stores as JSON; holds the interface language.
 */
namespace DraraDor.Utils.Helpers
{
    /// <summary>
    /// 软件配置类
    /// </summary>
    public class AppConfig
    {
        public AppLanguage Language { get; set; }
    }
}
