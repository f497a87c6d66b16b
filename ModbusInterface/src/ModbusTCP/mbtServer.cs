/*
 * Runs a Modbus TCP slave. A background thread accepts masters, and each connection gets its own
 * thread that reads MBAP-framed requests, answers them from the shared point lists in
 * RealTimeValueClass, and writes the reply. Reads copy point bits or words into the reply, and
 * writes update the points in place. The isRun flag and the client list are shared by the accept
 * thread, the connection threads and Dispose. Nothing is served until RunSocketServer is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ModbusTCP.DTC
{
    /// <summary>
    /// Modbus TCP 从站: 按 RealTimeValueClass 的点表回应主站的读写功能码(01-06, 15, 16),
    /// 自定义功能码0x65(刷新工单)触发 CustomFunCodeRefreshWOEvent. 监听端口取自配置 ModbusTcpPort
    /// </summary>
    public class mbtServer : IDisposable
    {
        public delegate void ParamEventArgs3();
        public event ParamEventArgs3 CustomFunCodeRefreshWOEvent;

        /// <summary>
        /// 自定义功能码: 刷新工单
        /// </summary>
        public const byte FunCodeRefreshWO = 0x65;

        private TcpListener listener;
        private List<TcpClient> clients = new List<TcpClient>();
        /// <summary>
        /// Checked by the accept loop and every connection loop. Dispose clears it first.
        /// </summary>
        private bool isRun = false;

        /// <summary>
        /// 开始监听(所有网卡), 每个主站连接一个线程
        /// </summary>
        public void RunSocketServer()
        {
            // The port setting is parsed with no fallback, so a missing or non-numeric
            // ModbusTcpPort makes this call throw.
            listener = new TcpListener(IPAddress.Any, int.Parse(ConfigurationManager.AppSettings["ModbusTcpPort"]));
            listener.Start();
            isRun = true;
            Thread t = new Thread(AcceptClients);
            t.IsBackground = true;
            t.Start();
        }

        private void AcceptClients()
        {
            try
            {
                while (isRun)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    lock (clients) clients.Add(client);
                    Thread t = new Thread(ServeClient);
                    t.IsBackground = true;
                    t.Start(client);
                }
            }
            catch (Exception ex)
            {
                // Dispose 停止监听时 AcceptTcpClient 抛出, 不记日志
                if (isRun) Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Message);
            }
        }

        /// <summary>
        /// 读 MBAP 头(事务号2, 协议号2, 长度2, 单元号1)与 PDU, 回复同一事务号与单元号; 主站断开即结束
        /// </summary>
        private void ServeClient(object obj)
        {
            TcpClient client = (TcpClient)obj;
            try
            {
                NetworkStream ns = client.GetStream();
                byte[] header = new byte[7];
                while (isRun && ReadFull(ns, header))
                {
                    // The MBAP length counts the unit byte plus the PDU, so the PDU is length - 1
                    // bytes. A length below 2 carries no function code and ends the connection.
                    int length = header[4] * 256 + header[5];
                    if (length < 2) break;
                    byte[] pdu = new byte[length - 1];
                    if (!ReadFull(ns, pdu)) break;
                    byte[] reply = Process(pdu);
                    byte[] frame = new byte[7 + reply.Length];
                    // Transaction and protocol numbers are echoed unchanged, and the new length is
                    // the reply PDU plus the unit byte. For example, reading 2 registers gives a
                    // 6-byte PDU, length 7 and a 13-byte frame.
                    Array.Copy(header, frame, 4);
                    frame[4] = (byte)((reply.Length + 1) >> 8);
                    frame[5] = (byte)(reply.Length + 1);
                    frame[6] = header[6];
                    Array.Copy(reply, 0, frame, 7, reply.Length);
                    ns.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                // 连接中断
            }
            finally
            {
                lock (clients) clients.Remove(client);
                client.Close();
            }
        }

        private static bool ReadFull(NetworkStream ns, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = ns.Read(buffer, read, buffer.Length - read);
                // Returns false when the peer closes before the buffer is full, which ends the
                // connection loop.
                if (n <= 0) return false;
                read += n;
            }
            return true;
        }

        /// <summary>
        /// 处理一个请求 PDU, 返回回复 PDU; 不支持的功能码回异常码01, 数量或长度不合回03, 其他失败回04
        /// </summary>
        private byte[] Process(byte[] pdu)
        {
            byte fc = pdu[0];
            try
            {
                switch (fc)
                {
                    case 1:
                        return ReadBits(pdu, RealTimeValueClass.blCoilStatus);
                    case 2:
                        return ReadBits(pdu, RealTimeValueClass.blInputStatus);
                    case 3:
                        return ReadRegisters(pdu, RealTimeValueClass.blHoldingReg);
                    case 4:
                        return ReadRegisters(pdu, RealTimeValueClass.blInputReg);
                    case 5:
                        // Only 0xFF00 turns the coil on. Any other value turns it off.
                        SetBit(Word(pdu, 1), Word(pdu, 3) == 0xFF00);
                        // Write replies echo the first five PDU bytes: function code, address, and
                        // quantity or value.
                        return pdu.Take(5).ToArray();
                    case 6:
                        SetRegister(Word(pdu, 1), (ushort)Word(pdu, 3));
                        return pdu.Take(5).ToArray();
                    case 15:
                        // Bit i of the request data is bit i%8 of byte 6 + i/8, lowest bit first,
                        // after the byte count at offset 5.
                        for (int i = 0; i < Word(pdu, 3); i++)
                            SetBit(Word(pdu, 1) + i, ((pdu[6 + i / 8] >> (i % 8)) & 1) == 1);
                        return pdu.Take(5).ToArray();
                    case 16:
                        // Register values start at offset 6, after the byte count, two bytes each,
                        // high byte first.
                        for (int i = 0; i < Word(pdu, 3); i++)
                            SetRegister(Word(pdu, 1) + i, (ushort)Word(pdu, 6 + i * 2));
                        return pdu.Take(5).ToArray();
                    case FunCodeRefreshWO:
                        if (CustomFunCodeRefreshWOEvent != null) CustomFunCodeRefreshWOEvent();
                        // The custom code is answered with the bare function code once the event
                        // handlers have returned.
                        return new byte[] { fc };
                    default:
                        return new byte[] { (byte)(fc | 0x80), 1 };
                }
            }
            catch (IndexOutOfRangeException)
            {
                // Reached from the count checks in ReadBits and ReadRegisters, and from indexing
                // past the end of a short PDU, such as a write request that lacks its value bytes.
                return new byte[] { (byte)(fc | 0x80), 3 };
            }
            catch (Exception ex)
            {
                // Other failures, such as a non-numeric IOAddress in the point table, are logged
                // and answered with code 04.
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Message);
                return new byte[] { (byte)(fc | 0x80), 4 };
            }
        }

        private static int Word(byte[] pdu, int index)
        {
            return pdu[index] * 256 + pdu[index + 1];
        }

        /// <summary>
        /// 读线圈/输入状态: 数量1-2000, 每字节8点(低位在前); 点表中没有的地址为0
        /// </summary>
        private static byte[] ReadBits(byte[] pdu, BindingList<IOModel> list)
        {
            int start = Word(pdu, 1);
            int count = Word(pdu, 3);
            if (count < 1 || count > 2000) throw new IndexOutOfRangeException();
            // Example: start 10 and count 10 give 2 data bytes. A set point at address 13 sets bit
            // 3 of the first byte, and one at address 18 sets bit 0 of the second.
            byte[] reply = new byte[2 + (count + 7) / 8];
            reply[0] = pdu[0];
            reply[1] = (byte)(reply.Length - 2);
            // Iterates a snapshot copy of the list. Points outside the requested range are
            // ignored.
            foreach (IOModel m in list.ToList())
            {
                int i = int.Parse(m.IOAddress) - start;
                if (i >= 0 && i < count && m.BitValue) reply[2 + i / 8] |= (byte)(1 << (i % 8));
            }
            return reply;
        }

        /// <summary>
        /// 读保持/输入寄存器: 数量1-125; 点表中没有的地址为0
        /// </summary>
        private static byte[] ReadRegisters(byte[] pdu, BindingList<IOModel> list)
        {
            int start = Word(pdu, 1);
            int count = Word(pdu, 3);
            if (count < 1 || count > 125) throw new IndexOutOfRangeException();
            byte[] reply = new byte[2 + count * 2];
            reply[0] = pdu[0];
            reply[1] = (byte)(count * 2);
            foreach (IOModel m in list.ToList())
            {
                int address = int.Parse(m.IOAddress);
                // A multi-register point fills every requested slot it covers. A 2-register point
                // at 100, read with start 101 and count 3, fills only slot 0. When points overlap,
                // the later one in the list wins.
                for (int k = 0; k < m.Length; k++)
                {
                    int i = address + k - start;
                    if (i < 0 || i >= count) continue;
                    reply[2 + i * 2] = (byte)(m.GetWord(k) >> 8);
                    reply[3 + i * 2] = (byte)m.GetWord(k);
                }
            }
            return reply;
        }

        private static void SetBit(int address, bool value)
        {
            // Only the first coil point with that exact address changes. Unknown addresses are
            // ignored.
            IOModel m = RealTimeValueClass.blCoilStatus.ToList().Where(o => int.Parse(o.IOAddress) == address).FirstOrDefault();
            if (m != null) m.BitValue = value;
        }

        private static void SetRegister(int address, ushort value)
        {
            // Every holding point whose register range covers the address is updated, so
            // overlapping points all get the value.
            foreach (IOModel m in RealTimeValueClass.blHoldingReg.ToList())
            {
                int k = address - int.Parse(m.IOAddress);
                if (k >= 0 && k < m.Length) m.SetWord(k, value);
            }
        }

        public void Dispose()
        {
            isRun = false;
            if (listener != null) listener.Stop();
            // Closing a client makes its thread leave the read. That thread's removal from the
            // list waits on this same lock, so the list is not changed while this loop runs.
            lock (clients)
            {
                foreach (TcpClient c in clients) c.Close();
            }
        }
    }
}
