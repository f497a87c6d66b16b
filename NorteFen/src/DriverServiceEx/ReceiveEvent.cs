namespace DriverServiceEx.ReceiveEvent
{
    /// <summary>
    /// 非同步读取完成
    /// </summary>
    public delegate void AsyncReadCompleteEventHandler(DriverServiceEx.Device.Item[] ItemValues, object requestHandle);
    /// <summary>
    /// 非同步写入完成
    /// </summary>
    public delegate void AsyncWriteCompleteEventHandler(DriverServiceEx.Device.Item[] ItemValues, object requestHandle);
    /// <summary>
    /// 资料异动
    /// </summary>
    public delegate void DataChangedEventHandler(DriverServiceEx.Device.Item[] ItemValues, object requestHandle);
    /// <summary>
    /// 握手或监控动作完成
    /// </summary>
    public delegate void DeviceActionEventArgs(object ActionEventArgs);
    /// <summary>
    /// 倒计时结束,带 Start 时给的参数
    /// </summary>
    public delegate void DountdownEventArgs(object[] ActionEventArgs);
}
