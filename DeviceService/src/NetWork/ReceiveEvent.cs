using System.Collections.Generic;

namespace DeviceService.NetWork.ReceiveEvent
{
    /// <summary>
    /// PLC 回覆: 点位 → 值 (离散点 "0"/"1", 寄存器为十六进位字串)
    /// </summary>
    public delegate void PLCRespondHandler(object sender, Dictionary<string, string> pointValue);

    /// <summary>
    /// 串口收到的字串
    /// </summary>
    public delegate void StringDataReceivedHandler(object sender, string data);
}
