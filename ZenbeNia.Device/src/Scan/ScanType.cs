using ZenbeNia.Device.HardInterface;


namespace ZenbeNia.Device.Scan
{
    /// <summary>
    /// 扫瞄模式
    /// </summary>
    public enum ScanType
    {
        /// <summary>
        /// None is -1, so a ScanType left at its default value is MotorSound.
        /// </summary>
        None = -1,
        MotorSound = 0,
        Motor = 1,
        Sound = 2,
        ScanEmptySound =3,
        /// <summary>
        /// Motor and sound, as MotorSound.
        /// </summary>
        Any = MotorSound
    }
}
