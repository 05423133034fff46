namespace DraraDor.Models.Configuration
{
    /// <summary>
    /// 配置项标签: the config TLV tags that DynamicSettingItemFactory treats apart. SpecialFunctions
    /// is the per-symbology prefix/suffix block, the only tag with a two-byte length; the others
    /// only choose the item class, which keeps the same bytes either way.
    /// </summary>
    public enum eConfigItem : byte
    {
        SpecialFunctions = 0x0E,
        oaeFeedback = 0x12,
        OutputCodeInhibit = 0x13,
        aiTmplCache = 0x14,
        aiTmplPPM = 0x15,
        TimePeriod = 0x16,
    }
}
