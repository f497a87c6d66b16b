/*
 * Sends request bytes over one reused TCP connection and hands each received chunk to NetComplete.
 * Under lockTCPClient, Send drops a dead link, creates and connects the socket with keep-alive
 * when needed, posts a single pending read and then writes the data. ReceiveCallback finishes that
 * read and raises NetComplete on a thread-pool thread. readPending and currentCallback are shared
 * between the two, so the reply goes to the most recent Send's NetCallback rather than the one the
 * read was posted with.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Operation.NetWork
{
    /// <summary>
    /// 模块名称: TCP网络通信
    /// 模块功能: 封装TCP网络通信   
    /// </summary>
    public class NetTCPClient : IDisposable
    {
        //委托名：NetRespondHandler 参数列表：(object sender, NetCallback netCallback, byte[] data)
        //申明委托变量叫：NetComplete
        public delegate void NetRespondHandler(object sender, NetCallback netCallback, byte[] data);

        /// <summary>
        /// Created on the first Send and kept for the life of this object.
        /// </summary>
        private TCPClient tcpClient = null;
        //定义委托事件
        public event NetRespondHandler NetComplete;
        private object lockTCPClient = new object();
        /// <summary>
        /// True from posting a read until its callback starts. It keeps Send from posting a second
        /// read or closing the socket under a pending one.
        /// </summary>
        private bool readPending = false;
        /// <summary>
        /// Request that the next completed read belongs to; each Send overwrites it.
        /// </summary>
        private NetCallback currentCallback = null;
        public void Send(NetServer netServer, NetCallback netCallback, byte[] data)
        {
            try
            {
                lock (lockTCPClient)
                {
                    if (tcpClient == null)
                    {
                        tcpClient = new TCPClient();
                    }
                    // A link the peer has closed is dropped once no read is pending on it, so it is
                    // made anew below.
                    if (!readPending && tcpClient.TcpClient != null && tcpClient.TcpClient.Connected && !IsOnline(tcpClient.TcpClient))
                    {
                        tcpClient.Close();
                    }
                    if (tcpClient.TcpClient == null)
                    {
                        // Bound to a local endpoint built from RemoteIP and LocalPort before
                        // connecting. The client is made again after a Close.
                        IPEndPoint ipLocalEndPoint = ValidationRules.GetIns().GetLocalIPEndPoint(netServer.RemoteIP, netServer.LocalPort);
                        tcpClient.TcpClient = new TcpClient(ipLocalEndPoint);
                    }
                    if (!tcpClient.TcpClient.Connected && !IsOnline(tcpClient.TcpClient))
                    {
                        tcpClient.TcpClient.Connect(netServer.RemoteIP, netServer.RemotePort);
                        // Turns on keep-alive with 3000 ms idle before the first probe and 1000 ms
                        // between probes.
                        tcpClient.TcpClient.Client.IOControl(IOControlCode.KeepAliveValues, KeepAlive(1, 3000, 1000), null);
                        tcpClient.ipLocalEndPoint = (IPEndPoint)tcpClient.TcpClient.Client.LocalEndPoint;
                        // Label made of the local port, an arrow and the remote endpoint text.
                        tcpClient.Name = tcpClient.ipLocalEndPoint.Port + "->" + tcpClient.TcpClient.Client.RemoteEndPoint.ToString();
                    }
                    // Checked again after any connect, so data is written only to a link that is
                    // connected and not closed by the peer. Otherwise Send returns without writing
                    // or reporting.
                    bool blIsOnline = IsOnline(tcpClient.TcpClient);
                    if (tcpClient.TcpClient.Connected && blIsOnline)
                    {
                        netCallback.TcpClient = tcpClient;
                        currentCallback = netCallback;
                        // The read is posted before the write; at most one read is pending at a time.
                        // ReceiveCallback does not post another.
                        if (!readPending)
                        {
                            readPending = true;
                            try
                            {
                                tcpClient.TcpClient.GetStream().BeginRead(tcpClient.buffer, 0, tcpClient.buffer.Length, ReceiveCallback, netCallback);
                            }
                            catch
                            {
                                readPending = false;
                                throw;
                            }
                        }
                        tcpClient.resultData = null;
                        tcpClient.data = null;
                        // Blocking write made after the read is posted, so a quick reply is not
                        // missed. A write error is caught below and only logged.
                        tcpClient.TcpClient.GetStream().Write(data, 0, data.Length);
                    }
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        private void ReceiveCallback(IAsyncResult iAsyncResult)
        {
            try
            {
                //锁死
                lock (lockTCPClient)
                {
                    // Cleared first so the next Send can post a new read even if this one failed.
                    readPending = false;
                    NetCallback netCallback = currentCallback ?? (NetCallback)iAsyncResult.AsyncState;
                    if (netCallback == null || netCallback.TcpClient == null)
                        return;
                    try
                    {
                        //接收数据
                        NetworkStream stream = netCallback.TcpClient.TcpClient.GetStream();
                        // Zero bytes means the peer closed the connection in an orderly way.
                        int count = stream.EndRead(iAsyncResult);
                        if (count > 0)
                        {
                            Byte[] data = new Byte[count];
                            Array.Copy(netCallback.TcpClient.buffer, data, data.Length); //底层缓存复制到临时缓存
                            // tcpClient.data is null here after every Send and every delivery, so
                            // the result is normally just this chunk. Each read is delivered as it
                            // came, with no length check.
                            Byte[] TempRecbytes = new Byte[data.Length + (tcpClient.data != null ? tcpClient.data.Length : 0)];
                            if (tcpClient.data != null)
                            {
                                tcpClient.data.CopyTo(TempRecbytes, 0);
                                data.CopyTo(TempRecbytes, tcpClient.data.Length);
                            }
                            else
                                data.CopyTo(TempRecbytes, 0);
                            tcpClient.data = TempRecbytes;
                            if (NetComplete != null)//数据接收完全成功的话 进入回调委托
                            {
                                // Raised with a null sender on a thread-pool thread. Clearing the
                                // field afterwards does not touch the array already passed.
                                NetComplete.BeginInvoke(null, netCallback, tcpClient.data, null, null);
                            }
                            tcpClient.data = null;
                        }
                        else
                        {
                            Log.GetIns().WriteErrorLog(new Exception("ERROR  返回值是异常,可能链接中断"), Log.LogType.System);
                            // A closed link or a failing read disposes the shared TCPClient
                            // wrapper, and NetComplete is not raised.
                            netCallback.TcpClient.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        netCallback.TcpClient.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.System);
            }
        }

        private byte[] KeepAlive(int onOff, int keepAliveTime, int keepAliveInterval)
        {
            // Builds the 12-byte value for the keep-alive IOControl: three 4-byte ints in machine
            // byte order at offsets 0, 4 and 8. On little-endian hardware, onOff 1 gives 01 00 00
            // 00.
            byte[] inValue = new byte[12];
            BitConverter.GetBytes(onOff).CopyTo(inValue, 0);
            BitConverter.GetBytes(keepAliveTime).CopyTo(inValue, 4);
            BitConverter.GetBytes(keepAliveInterval).CopyTo(inValue, 8);
            return inValue;
        }

        private bool IsOnline(TcpClient c)
        {
            try
            {
                if (c != null && c.Client != null)
                {
                    // A 100 microsecond poll that reports readable while no bytes are available
                    // means the peer has closed, so the link counts as offline.
                    bool part1 = c.Client.Poll(100, SelectMode.SelectRead);
                    bool part2 = (c.Client.Available == 0);
                    if ((part1 && part2) || !c.Client.Connected)
                        return false;
                    else
                        return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
                // Poll errors, such as on a disposed socket, are logged and count as offline.
                return false;
            }
        }

        public void Dispose()
        {
            try
            {
                if (tcpClient != null)
                {
                    // Closes the reused client; the finalizer also calls this.
                    tcpClient.Close();
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        ~NetTCPClient()
        {
            Dispose();
        }
    }
}
