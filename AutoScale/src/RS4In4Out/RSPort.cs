/*
 * Drives an RS485 four-in, four-out IO board over Modbus RTU. Open starts a thread that sends a
 * read-inputs request every 200 ms, compares the 8 bits with the last ones and raises
 * ChangeDataReceived with the points that changed. WriteData switches one output. Both go through
 * Request, which locks the port so a write from another thread never interleaves with a poll, and
 * every answer sets OnLine.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace RS4In4Out
{
    /// <summary>
    /// RS485 四入四出IO板(继电器, 三色灯). 报文为 Modbus RTU, 站号 1:
    /// 05 写单个线圈(OutputNo, FF00 接通 / 0000 断开); 02 读 8 个离散输入(StateID), 每 200 毫秒一次.
    /// 轮询有正确回覆即 OnLine; 输入有变化时 ChangeDataReceived 送出变化的点(打开后第一次送出全部)
    /// </summary>
    public class RSPort
    {
        public event ReceiveEvent.DictionaryDataReceivedHandler ChangeDataReceived;

        /// <summary>
        /// Set by every request, writes included, so a single failed write also marks the board
        /// offline until the next good reply.
        /// </summary>
        public bool OnLine { get; private set; }

        const byte Station = 1;
        SerialPort serialPort;
        bool[] inputs;//上次读到的输入, null 为尚未读到

        public RSPort(string PortName, int BaudRate, Parity parity, int DataBits, StopBits stopBits)
        {
            serialPort = new SerialPort(PortName, BaudRate, parity, DataBits, stopBits);
            // If a reply does not arrive within 300 ms, Read throws TimeoutException inside
            // Request, which then returns null.
            serialPort.ReadTimeout = 300;
        }

        /// <summary>
        /// 打开串口并开始轮询输入(串口关闭时结束)
        /// </summary>
        public void Open()
        {
            serialPort.Open();
            Thread t = new Thread(ReadInputs);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// 写一个输出点
        /// </summary>
        public void WriteData(OutputNo outputNo, WriteState writeState)
        {
            // The frame 01 05 00 nn FF 00 plus CRC switches output nn on, and 00 00 switches it
            // off. The board echoes the request, 8 bytes with the CRC. Only the low address byte
            // is used, so OutputNo must be below 256.
            Request(new byte[] { Station, 0x05, 0, (byte)outputNo, (byte)(writeState == WriteState.On ? 0xFF : 0), 0 }, 8);
        }

        void ReadInputs()
        {
            while (serialPort.IsOpen)
            {
                // The reply is the station, function 02, a byte count, one data byte and two CRC
                // bytes, 6 in all; bit i of reply[3] is input i.
                byte[] reply = Request(new byte[] { Station, 0x02, 0, 0, 0, 8 }, 6);
                if (reply != null)
                {
                    Dictionary<StateID, bool> changed = new Dictionary<StateID, bool>();
                    for (int i = 0; i < 8; i++)
                    {
                        bool on = (reply[3] >> i & 1) == 1;
                        // On the first good read inputs is still null, so all 8 points are
                        // reported.
                        if (inputs == null || inputs[i] != on) changed.Add((StateID)i, on);
                    }
                    if (inputs == null) inputs = new bool[8];
                    foreach (var item in changed) inputs[(int)item.Key] = item.Value;
                    if (changed.Count > 0 && ChangeDataReceived != null) ChangeDataReceived(this, changed);
                }
                Thread.Sleep(200);
            }
        }

        /// <summary>
        /// 发送请求(补 CRC)并读回 replyLength 字节; 无回覆或回覆不对时 OnLine 为 false, 返回 null
        /// </summary>
        byte[] Request(byte[] frame, int replyLength)
        {
            lock (serialPort)
            {
                byte[] send = new byte[frame.Length + 2];
                Array.Copy(frame, send, frame.Length);
                ushort crc = Crc(send, frame.Length);
                // The CRC goes low byte first: 0x1234 is sent as 34 12.
                send[frame.Length] = (byte)crc;
                send[frame.Length + 1] = (byte)(crc >> 8);
                byte[] reply = new byte[replyLength];
                try
                {
                    // Drops stale bytes so that the reply read next belongs to this request.
                    serialPort.DiscardInBuffer();
                    serialPort.Write(send, 0, send.Length);
                    // Read may return fewer bytes than asked for, so the loop keeps reading until
                    // replyLength bytes have arrived.
                    for (int n = 0, r; n < replyLength; n += r)
                        if ((r = serialPort.Read(reply, n, replyLength - n)) == 0) throw new TimeoutException();//对端已关闭
                }
                catch (Exception)
                {
                    OnLine = false;
                    return null;
                }
                crc = Crc(reply, replyLength - 2);
                OnLine = reply[0] == Station && reply[1] == frame[1] && reply[replyLength - 2] == (byte)crc && reply[replyLength - 1] == (byte)(crc >> 8);
                return OnLine ? reply : null;
            }
        }

        /// <summary>
        /// Modbus CRC16(多项式 A001, 初值 FFFF)
        /// </summary>
        static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++) crc = (crc & 1) == 1 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }
    }
}
