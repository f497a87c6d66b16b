using System.Collections.Generic;

namespace RS4In4Out
{
    /// <summary>
    /// IO板事件
    /// </summary>
    public class ReceiveEvent
    {
        /// <summary>
        /// 输入点变化: 输入点 → 是否接通(只含变化的点)
        /// </summary>
        public delegate void DictionaryDataReceivedHandler(object sender, Dictionary<StateID, bool> data);
    }
}
