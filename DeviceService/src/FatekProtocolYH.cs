using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using DeviceService.NetWork.ReceiveEvent;
using Log = NorteFen.Log;

namespace DeviceService
{
    /// <summary>
    /// 永宏 Fatek FBs 通讯 over TCP. Each call sends one frame built by Common.CheckSumLRC
    /// (STX + station + command + data + sum + ETX), waits for the reply on the caller's thread and
    /// answers through its *Complete event with point → value. A request that gets no reply is
    /// logged and raises nothing. Requests to one IP:Port share one connection, one at a time.
    /// </summary>
    public class FatekProtocolYH : IDisposable
    {
        public event PLCRespondHandler ReadSeriesDataComplete;
        public event PLCRespondHandler ReadMixedDataComplete;
        public event PLCRespondHandler WriteSeriesDataComplete;
        public event PLCRespondHandler WriteMixedDataComplete;
        public event PLCRespondHandler LoopBackComplete;

        /// <summary>
        /// 连线与等待回覆的时间(毫秒)
        /// </summary>
        const int TimeOut = 3000;

        /// <summary>
        /// 每个 IP:Port 一条连线
        /// </summary>
        static Dictionary<string, TcpClient> dicClient = new Dictionary<string, TcpClient>();

        Common common = new Common();

        #region 读
        /// <summary>
        /// 连续读取 Length 个点: 离散点(M0100)用命令 44, 寄存器(D00100, DR00100)用命令 46
        /// </summary>
        public void ReadSeriesData(string IP, int Port, string StationNo, CommandCode commandCode, string StartPoint, int Length)
        {
            bool isDiscrete = StartPoint.Length == 5;
            byte[] recdata = Send(IP, Port, StationNo, isDiscrete ? "44" : "46", Length.ToString("X2") + StartPoint);
            if (recdata != null && ReadSeriesDataComplete != null)
            {
                ReadSeriesDataComplete(this, common.GetSeriesPointValue(recdata,
                    isDiscrete ? CommandCode.MultiPointStateReading : CommandCode.MultiPointBufferStateReading, StartPoint, Length));
            }
        }

        /// <summary>
        /// 混合读取(命令 48): 每个点的值宽度由地址长度决定
        /// </summary>
        public void ReadMixedData(string IP, int Port, string StationNo, CommandCode commandCode, string[] Points)
        {
            byte[] recdata = Send(IP, Port, StationNo, "48", Points.Length.ToString("X2") + string.Concat(Points));
            if (recdata != null && ReadMixedDataComplete != null)
            {
                ReadMixedDataComplete(this, common.GetMixedPointValue(recdata, CommandCode.MixedReading, string.Join(",", Points)));
            }
        }

        /// <summary>
        /// 从 StartPoint 起混合读取 Length 个连续点
        /// </summary>
        public void ReadMixedData(string IP, int Port, string StationNo, string StartPoint, int DataType, int Length)
        {
            ReadMixedData(IP, Port, StationNo, CommandCode.ReadMixedData, Enumerable.Range(0, Length).Select(i => PointName(StartPoint, i)).ToArray());
        }
        #endregion

        #region 写
        /// <summary>
        /// 连续写入: 离散点用命令 45(值 "0"/"1"), 寄存器用命令 47(值为十六进位字串)
        /// </summary>
        public void WriteSeriesData(string IP, int Port, string StationNo, CommandCode commandCode, string StartPoint, string[] Values)
        {
            byte[] recdata = Send(IP, Port, StationNo, StartPoint.Length == 5 ? "45" : "47", Values.Length.ToString("X2") + StartPoint + string.Concat(Values));
            if (recdata != null && common.GetSeriesPointValue(recdata) == "0" && WriteSeriesDataComplete != null)
            {
                Dictionary<string, string> dicValue = new Dictionary<string, string>();
                for (int i = 0; i < Values.Length; i++)
                {
                    dicValue[PointName(StartPoint, i)] = Values[i];
                }
                WriteSeriesDataComplete(this, dicValue);
            }
        }

        /// <summary>
        /// 把同一个值写入从 StartPoint 起的 Length 个点
        /// </summary>
        public void WriteSeriesData(string IP, int Port, string StationNo, string StartPoint, int Value, int Length)
        {
            WriteSeriesData(IP, Port, StationNo, CommandCode.WriteSeriesData, StartPoint,
                Enumerable.Repeat(StartPoint.Length == 5 ? Value.ToString() : Value.ToString("X" + (StartPoint.Length == 7 ? 8 : 4)), Length).ToArray());
        }

        /// <summary>
        /// 不连续的点一次写入(命令 49), 以 WriteSeriesDataComplete 回覆
        /// </summary>
        public void WriteSeriesData(string IP, int Port, string StationNo, string[] Points, string[] Values, CommandCode commandCode)
        {
            Dictionary<string, string> dicValue = WriteMixed(IP, Port, StationNo, Points, Values);
            if (dicValue != null && WriteSeriesDataComplete != null)
            {
                WriteSeriesDataComplete(this, dicValue);
            }
        }

        /// <summary>
        /// 混合写入(命令 49): 每列 {地址, 值}
        /// </summary>
        public void WriteMixedData(string IP, int Port, string StationNo, CommandCode commandCode, string[,] PointValue)
        {
            int iCount = PointValue.GetLength(0);
            WriteMixedData(IP, Port, StationNo, commandCode, Enumerable.Range(0, iCount).Select(i => PointValue[i, 0]).ToArray(),
                Enumerable.Range(0, iCount).Select(i => PointValue[i, 1]).ToArray());
        }

        /// <summary>
        /// 混合写入(命令 49): 地址与值各一个数组. Every reply raises WriteMixedDataComplete with
        /// 地址 → the PLC's status ("0" = written, else its error code), which its callers test
        /// with pointValue[pointValue.Keys.First()] == "0".
        /// </summary>
        public void WriteMixedData(string IP, int Port, string StationNo, CommandCode commandCode, string[] Points, string[] Values)
        {
            string strState;
            WriteMixed(IP, Port, StationNo, Points, Values, out strState);
            if (strState != null && WriteMixedDataComplete != null)
            {
                WriteMixedDataComplete(this, Points.Distinct().ToDictionary(p => p, p => strState));
            }
        }

        /// <summary>
        /// 送出命令 49, 成功时返回 地址 → 写入的值, 否则 null; strState is the reply's status
        /// (null with no reply)
        /// </summary>
        Dictionary<string, string> WriteMixed(string IP, int Port, string StationNo, string[] Points, string[] Values)
        {
            string strState;
            return WriteMixed(IP, Port, StationNo, Points, Values, out strState);
        }

        Dictionary<string, string> WriteMixed(string IP, int Port, string StationNo, string[] Points, string[] Values, out string strState)
        {
            byte[] recdata = Send(IP, Port, StationNo, "49", Points.Length.ToString("X2") + string.Concat(Points.Select((p, i) => p + Values[i])));
            strState = recdata == null ? null : common.GetMixedPointValue(recdata);
            if (strState != "0")
            {
                return null;
            }
            Dictionary<string, string> dicValue = new Dictionary<string, string>();
            for (int i = 0; i < Points.Length; i++)
            {
                dicValue[Points[i]] = Values[i];
            }
            return dicValue;
        }
        #endregion

        /// <summary>
        /// 回路测试(命令 4E): PLC 原样送回 Data 时以 {Data, 回覆} 触发 LoopBackComplete
        /// </summary>
        public void LoopBack(string IP, int Port, string StationNo, CommandCode commandCode, string Data)
        {
            byte[] recdata = Send(IP, Port, StationNo, "4E", Data);
            if (recdata != null)
            {
                // Common.LoopBack gives the status character followed by the echo.
                string strEcho = common.LoopBack(recdata);
                if (strEcho == "0" + Data && LoopBackComplete != null)
                {
                    LoopBackComplete(this, new Dictionary<string, string>() { { Data, strEcho } });
                }
            }
        }

        /// <summary>
        /// ConnectPLC 的写法: SetM 继电器(M)置 ON, SetR 寄存器(D)写值
        /// </summary>
        public enum WriteTypeEnum
        {
            SetM,
            SetR
        }

        /// <summary>
        /// 写入 Synchronou 这台 PLC. SetM: 从 M{Address} 起 Length 个继电器置 ON(WriteSeriesDataComplete).
        /// SetR: PointValue[Address] 写入 D{DeviceType}, Devices 里每个编号 n 的 PointValue[n] 写入 D{n},
        /// 值为十六进位, 补足 4 位(WriteMixedDataComplete)
        /// </summary>
        public void ConnectPLC(Device.DeviceService Synchronou, WriteTypeEnum WriteType, int DeviceType, string Address, object[] Devices, int Length, Dictionary<string, string> PointValue)
        {
            if (WriteType == WriteTypeEnum.SetM)
            {
                WriteSeriesData(Synchronou.IP, Synchronou.Port, Synchronou.StationNo, CommandCode.WriteM, "M" + int.Parse(Address).ToString("0000"), Enumerable.Repeat("1", Length).ToArray());
            }
            else
            {
                string[] keys = new[] { Address }.Concat(Devices.Select(n => n.ToString())).ToArray();
                string[] registers = new[] { DeviceType }.Concat(Devices.Select(n => Convert.ToInt32(n))).Select(n => "D" + n.ToString("00000")).ToArray();
                WriteMixedData(Synchronou.IP, Synchronou.Port, Synchronou.StationNo, CommandCode.WriteMixed, registers, keys.Select(k => PointValue[k].PadLeft(4, '0')).ToArray());
            }
        }

        /// <summary>
        /// 第 index 个点的名称, 与 Common 解析回覆时的命名相同; 32 位寄存器每点占两个地址
        /// </summary>
        static string PointName(string StartPoint, int index)
        {
            int iLetter = 0;
            while (char.IsLetter(StartPoint[iLetter])) { iLetter++; }
            string strNo = StartPoint.Substring(iLetter);
            return StartPoint.Substring(0, iLetter) +
                (int.Parse(strNo) + index * (StartPoint.Length == 7 ? 2 : 1)).ToString(new string('0', strNo.Length));
        }

        /// <summary>
        /// 送出一帧并读到 ETX 为止; 失败时记日志, 关闭这条连线(下次重连)并返回 null
        /// </summary>
        byte[] Send(string IP, int Port, string StationNo, string Command, string Data)
        {
            string key = IP + ":" + Port;
            TcpClient client;
            lock (dicClient)
            {
                if (!dicClient.TryGetValue(key, out client))
                {
                    client = new TcpClient();
                    dicClient.Add(key, client);
                }
            }
            lock (client)
            {
                try
                {
                    byte[] frame = common.CheckSumLRC(StationNo + Command + Data);
                    if (!client.Connected)
                    {
                        if (!client.ConnectAsync(IP, Port).Wait(TimeOut))
                        {
                            throw new TimeoutException("Connect " + key);
                        }
                        client.ReceiveTimeout = TimeOut;
                    }
                    NetworkStream stream = client.GetStream();
                    stream.Write(frame, 0, frame.Length);
                    List<byte> listByte = new List<byte>();
                    int b = 0;
                    while (b != 0x03)
                    {
                        b = stream.ReadByte();
                        if (b < 0)
                        {
                            throw new SocketException((int)SocketError.ConnectionReset);
                        }
                        listByte.Add((byte)b);
                    }
                    return listByte.ToArray();
                }
                catch (Exception ex)
                {
                    lock (dicClient)
                    {
                        if (dicClient.ContainsKey(key) && dicClient[key] == client)
                        {
                            dicClient.Remove(key);
                        }
                    }
                    client.Close();
                    Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
                    return null;
                }
            }
        }

        /// <summary>
        /// 解除所有事件
        /// </summary>
        public void Dispose()
        {
            ReadSeriesDataComplete = null;
            ReadMixedDataComplete = null;
            WriteSeriesDataComplete = null;
            WriteMixedDataComplete = null;
            LoopBackComplete = null;
        }
    }

    /// <summary>
    /// The name most callers give the Fatek protocol; the station code casts it to FatekProtocolYH,
    /// which carries every member.
    /// </summary>
    public class FatekProtocol : FatekProtocolYH
    {
    }
}
