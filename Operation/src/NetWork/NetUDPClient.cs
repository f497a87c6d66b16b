/*
 * Sends request datagrams over one shared UDP socket and raises NetComplete with each reply. Send
 * creates and connects the socket when none is open, posts an asynchronous receive, then sends;
 * ReceiveCallback ends that receive and passes the bytes on. One lock covers both methods and
 * guards the socket wrapper, the unanswered-send counter and the latest callback state. Errors are
 * logged, not thrown, and a socket that goes unanswered or fails to receive is closed, so a later
 * Send opens a new one.
 */
using System;
using System.Net;
using System.Net.Sockets;
namespace Operation.NetWork
{
    public class NetUDPClient : IDisposable
    {
        private Object lockUDPClient = new Object();
        /// <summary>
        /// Counts sends made on an already connected socket since the last reply; ReceiveCallback
        /// resets it to zero.
        /// </summary>
        private int SendCount =0;
        public delegate void NetRespondHandler(Object sender, NetCallback netCallback, byte[] data);

        public event NetRespondHandler NetComplete;
        
        private UDPClient udpClient;
        private NetCallback currentCallback = null;
        /// <summary>
        /// 同步方式发送
        /// </summary>
        /// <param name="netServer"></param>
        /// <param name="netCallback"></param>
        /// <param name="data"></param>
        public void Send(NetServer netServer, NetCallback netCallback, byte[] data)
        {
            IPEndPoint ipLocalEndPoint = null;
             lock (lockUDPClient)
             {
                 try
                 {
                     if (udpClient == null)
                     {
                         udpClient = new UDPClient();
                     }
                     // A new socket binds to a local address that ValidationRules picks for the
                     // remote's LAN, and it connects with the netServer of that Send; later calls
                     // reuse the connection whatever netServer they pass.
                     if (udpClient.UdpClient == null)
                     {
                         ipLocalEndPoint = ValidationRules.GetIns().GetLocalIPEndPoint(netServer.RemoteIP, netServer.LocalPort);
                         udpClient.UdpClient = new UdpClient(ipLocalEndPoint);
                     }
                     if (!udpClient.UdpClient.Client.Connected)
                     {

                         udpClient.UdpClient.Connect(netServer.RemoteIP, netServer.RemotePort);
                         udpClient.ipLocalEndPoint = (IPEndPoint)udpClient.UdpClient.Client.LocalEndPoint;
                         udpClient.Name = string.Concat(udpClient.ipLocalEndPoint.Port, "->", udpClient.UdpClient.Client.RemoteEndPoint.ToString());
                     }
                     else
                     {
                         // Trace: the connecting send leaves the counter at 0 and the next four
                         // unanswered sends raise it to 4. The sixth send with no reply in between
                         // closes the socket and is dropped, and the following Send reconnects.
                         if (SendCount > 3)
                         {
                             udpClient.Dispose();
                              SendCount=0;
                             return;
                         }
                         SendCount++;
                     }
                     // The callback state carries this UDPClient so the reply is read from the
                     // same socket. A reply goes with the latest request, even when it completes
                     // the receive posted for an earlier, unanswered one.
                     netCallback.UdpClient = udpClient;
                     currentCallback = netCallback;
                     udpClient.UdpClient.BeginReceive(new AsyncCallback(this.ReceiveCallback), netCallback);
                     udpClient.UdpClient.Send(data, data.Length);
                 }
                 catch (Exception ex)
                 {
                     // Errors are only logged, so the caller gets no sign that the datagram was
                     // not sent.
                     Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                 }
             }
        }
        /// <summary>
        /// 数据接收回调方法
        /// </summary>
        /// <param name="iAsyncResult">异步对象</param>
        private void ReceiveCallback(IAsyncResult iAsyncResult)
        {

            lock (lockUDPClient)
            {
                try
                {
                    // Any completed receive, including one that fails below, counts as a reply for
                    // the retry limit.
                    SendCount = 0;
                    NetCallback netCallback = currentCallback ?? (NetCallback)iAsyncResult.AsyncState;
                    try
                    {
                       if( netCallback == null ||  netCallback.UdpClient == null)
                        return;
                        // Once the socket has been closed, for example by the retry limit in Send,
                        // the wrapper's socket is null, so a pending receive lands in the else
                        // branch and is only logged.
                        if (netCallback.UdpClient.UdpClient != null && netCallback.UdpClient.UdpClient.Client != null && netCallback.UdpClient.UdpClient.Client.Connected)
                        {
                             // EndReceive overwrites remoteEP with the datagram's sender; the
                             // local endpoint is only its starting value.
                             IPEndPoint remoteEP = netCallback.UdpClient.ipLocalEndPoint;
                            Byte[] data = netCallback.UdpClient.UdpClient.EndReceive(iAsyncResult, ref remoteEP);
                            string Name = string.Concat(netCallback.UdpClient.ipLocalEndPoint.Port,"->" , remoteEP.ToString());
                            if (NetComplete != null)
                            {
                                // Handlers run asynchronously and get the Name string as sender,
                                // so this callback does not wait for them while it holds the lock.
                                NetComplete.BeginInvoke(Name, netCallback, data, null, null);
                            }
                        }
                        else
                        {
                            Log.GetIns().WriteErrorLog(new Exception("ERROR 返回值是异常"), Log.LogType.System);
                        }
                    }
                    catch
                    {
                        Log.GetIns().WriteErrorLog(new Exception("ERROR 返回值是异常,可能链接中断"), Log.LogType.System);
                        // Closing the wrapper's socket makes the next Send create and connect a
                        // new one.
                        netCallback.UdpClient.Dispose(); //接收失败时关闭连接
                    }
                }
                catch (Exception ex)
                {
                    Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                }
            }
        }
        public void Dispose()
        {
            if (udpClient != null)
            {
                udpClient.Close();
            }
        }
        /// <summary>
        /// 析构方法
        /// </summary>
        ~NetUDPClient()
        {
            Dispose();
        }
    }
}
