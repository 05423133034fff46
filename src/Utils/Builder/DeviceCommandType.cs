namespace DraraDor.Utils.Builder
{
    /// <summary>
    /// MessageBuilder.BuildMessage 的 cla 字节
    /// </summary>
    public static class DeviceCommandType
    {
        /// <summary>
        /// 配置项的读写 (CLA 0x04, 同 ConstInfo 的 GetQrMasked、GetDataFormat 等读取帧)
        /// </summary>
        public const byte Setting = 0x04;
    }
}
