namespace Operation.NetWork
{
    /// <summary>
    /// 模块名称:用于存储网络连接类型的某个设备的服务地址
    /// 模块功能:用于存储网络连接类型的某个设备的服务地址     
    /// </summary>
    public class NetServer
    {
        /// <summary>
        /// TCP:IpPort 和UDP:IpPort  和 Rs232:_0_0表示COM1
        /// </summary>
        public string RemoteIP { get; set; }
        /// <summary>
        /// TCP:IpPort 和UDP:IpPort  和 Rs232:_0_0表示COM1
        /// </summary>
        public int RemotePort { get; set; }
        public string LocalIP { get; set; }
        /// <summary>
        /// NetTCPClient passes LocalPort, with RemoteIP, to build the local endpoint it binds to.
        /// Parity and StopBits below are cast straight to the SerialPort enums, e.g. Parity 2 is
        /// Even and StopBits 1 is One.
        /// </summary>
        public int LocalPort { get; set; }


        /// <summary>
        /// Rs232:设备地址 串口号
        /// </summary>
        public int StationNo { get; set; }
        /// <summary>
        /// Rs232:_0_0表示COM1 --- 串口号__0号
        /// </summary>
        public string PortName { get; set; }
        /// <summary>
        /// Rs232:Baud
        /// </summary>
        public int BaudRate { get; set; }
        /// <summary>
        /// Rs232: Parity
        /// </summary>
        public int Parity { get; set; }
        /// <summary>
        /// Rs232: DataBits
        /// </summary>
        public int DataBits { get; set; }
        /// <summary>
        /// Rs232: StopBits
        /// </summary>
        public int StopBits { get; set; }
    }
}
