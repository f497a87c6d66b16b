namespace DeviceServiceEx.OPCDevice
{
    /// <summary>
    /// OPC 项目的设定值,由 IOPCGroup.GetItems 取得
    /// </summary>
    public interface IDevicePropertySets
    {
        object DeviceValue { get; set; }
    }
}
