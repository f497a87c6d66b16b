namespace PCManualScale
{
    /// <summary>
    /// 磅秤串口事件
    /// </summary>
    public class ReceiveEvent
    {
        /// <summary>
        /// 收到磅秤的一行数据(不含行尾)
        /// </summary>
        public delegate void StringDataReceivedHandler(object sender, string data);
    }
}
