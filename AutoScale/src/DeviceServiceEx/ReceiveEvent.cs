namespace DeviceServiceEx.NetWork.ReceiveEvent
{
    /// <summary>
    /// 非同步读取完成
    /// </summary>
    public delegate void AsyncReadCompleteEventHandler(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle);
    /// <summary>
    /// 非同步写入完成
    /// </summary>
    public delegate void AsyncWriteCompleteEventHandler(DeviceServiceEx.Device.Item[] ItemValues, object requestHandle);
    /// <summary>
    /// 订阅组的资料异动
    /// </summary>
    public delegate void DataChangeEventHandler(object subscriptionHandle, object requestHandle, DeviceServiceEx.Device.Item[] values);
    /// <summary>
    /// 握手或监控动作完成
    /// </summary>
    public delegate void DeviceActionEventArgs(object ActionEventArgs);
    /// <summary>
    /// 倒计时结束,带 Start 时给的参数
    /// </summary>
    public delegate void DountdownEventArgs(object[] ActionEventArgs);
    /// <summary>
    /// OPC 服务器关闭,带关闭原因
    /// </summary>
    public delegate void ServerShutDownEventHandler(string Reason);
}
