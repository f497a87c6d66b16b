using DeviceServiceEx.NetWork.ReceiveEvent;
namespace DeviceServiceEx.Handshake
{
    /// <summary>
    /// 监控一个信号的 ON/OFF
    /// </summary>
    public interface IMonitorDevice
    {
        event DeviceActionEventArgs DeviceActionComplete;
        bool DeviceValue { get; set; }
    }

    /// <summary>
    /// PC 向 PLC 请求握手:Start/Request(1/2) -> PLC Receive/Complete(3/4)
    /// </summary>
    public interface IPCRequestHandshake
    {
        event DeviceActionEventArgs DeviceActionComplete;
        void DeviceAction();
        void Refresh();
    }

    /// <summary>
    /// PLC 向 PC 请求握手:PLC Start/Request(1/2) -> PC Receive/Complete(3/4)
    /// </summary>
    public interface IPLCRepuestHandshake
    {
        event DeviceActionEventArgs DeviceActionComplete;
        event DeviceActionEventArgs RequestOFFComplete;
        event DeviceActionEventArgs StartOFFComplete;
        event DeviceActionEventArgs ReceiveONComplete;
        event DeviceActionEventArgs ReceiveOFFComplete;
        void ReceiveON();
        void ReceiveOFF();
        void GetRequestOFF();
        void Refresh();
        /// <summary>
        /// PLC 的启动与请求两点(由读到的实时值写入); 两点同时 ON 时触发 DeviceActionComplete
        /// </summary>
        bool Start { get; set; }
        bool Request { get; set; }
    }
}
