/*
 * Names the three transports a device driver can use, numbered 0 to 2.
 */
namespace Operation
{
    /// <summary>
    /// 设备驱动类型
    /// </summary>
    public enum DeviceDriverTypeEnum
    {
        TCP = 0,
        UDP=1,
        Serial=2
    }
}
