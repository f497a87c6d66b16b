/*
 * Sends a request frame over a serial port and delivers the reply to NetComplete once the expected
 * number of bytes has arrived. Send lazily builds one Rs232Client and SerialPort from the
 * NetServer settings, records the NetCallback whose Length is the expected reply size, and writes
 * the frame. The port's DataReceived handler collects bytes into rsClient.data until that size is
 * reached. Send and the receive paths all run under lockTCPClient, so a receive never sees a
 * half-prepared request. Only one request is tracked at a time: a new Send replaces
 * netCallbackParm and clears any partial reply.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Ports;

namespace Operation.NetWork
{
    /// <summary>
    /// 模块名称: Rs232网络通信
    /// 模块功能: 封装Rs232网络通信   
    /// </summary>
    public class NetRs232Client : IDisposable
    {
        //委托名：NetRespondHandler 参数列表：(object sender, NetCallback netCallback, byte[] data)
        //申明委托变量叫：NetComplete
        public delegate void NetRespondHandler(object sender, NetCallback netCallback, byte[] data);

        /// <summary>
        /// Created on the first Send and reused for every later request on this object.
        /// </summary>
        private Rs232Client rsClient = null;
        //定义委托事件
        public event NetRespondHandler NetComplete;
        //定义回调参数
        private NetCallback netCallbackParm;
        /// <summary>
        /// Guards rsClient, its accumulated data and netCallbackParm against the port's event
        /// thread.
        /// </summary>
        private object lockTCPClient = new object();
        public void Send(NetServer netServer, NetCallback netCallback, byte[] data)
        {
            try
            {
                lock (lockTCPClient)
                {
                    if (rsClient == null)
                    {
                        rsClient = new Rs232Client();
                    }
                    if (rsClient.SerialPort == null)
                    {
                        // The int settings are cast straight to the Parity and StopBits enums, so
                        // they must hold those enums' numeric values.
                        rsClient.SerialPort = new SerialPort(
                            netServer.PortName,
                            netServer.BaudRate,
                            (Parity)netServer.Parity,
                            netServer.DataBits,
                            (StopBits)netServer.StopBits
                            );
                        // Subscribed only when the port is created, so the handler is attached
                        // once per port.
                        rsClient.SerialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
                    }
                    if (!rsClient.SerialPort.IsOpen)
                    {
                        rsClient.SerialPort.Open();
                    }
                    if (rsClient.SerialPort.IsOpen)
                    {
                        netCallback.Rs232Client = rsClient;
                        string strDBG = BitConverter.ToString(data);
                        ArrayList arrayList = new ArrayList();
                        arrayList.Add("发T:" + strDBG);
                        // Outgoing bytes are logged as hyphen-separated hex, such as 01-03-00, to
                        // the System log in a file named ABCDE.
                        Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.System, "ABCDE");

                        // Stale bytes from an earlier exchange are dropped so they are not counted
                        // toward this reply.
                        netCallback.Rs232Client.SerialPort.DiscardInBuffer();    //清空输入缓存
                        netCallback.Rs232Client.SerialPort.DiscardOutBuffer();    //清空输出缓存
                        rsClient.resultData = null;
                        rsClient.data = null;
                        netCallbackParm = netCallback;
                        // DataReceived fires once this many bytes are buffered. SerialPort rejects
                        // values below 1, so a Length of 0 throws here, is logged, and nothing is
                        // sent.
                        rsClient.SerialPort.ReceivedBytesThreshold = netCallback.Length;//收到返回数据长度
                        rsClient.SerialPort.BaseStream.Write(data, 0, data.Length);
                    }
                }
            }
            catch (Exception e)
            {
                // Failures to open the port or to write are only logged. The caller is not told,
                // and NetComplete is not raised.
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                lock (lockTCPClient)
                {
                    SerialPort sp = (SerialPort)sender;
                    byte[] Recbytes = new byte[sp.BytesToRead];
                    sp.Read(Recbytes, 0, Recbytes.Length);
                    // Appends this chunk to what earlier events collected for the same request.
                    byte[] TempRecbytes = new byte[Recbytes.Length + (rsClient.data != null ? rsClient.data.Length : 0)];
                    if (rsClient.data != null)
                    {
                        rsClient.data.CopyTo(TempRecbytes, 0);
                        Recbytes.CopyTo(TempRecbytes, rsClient.data.Length);
                    }
                    else
                        Recbytes.CopyTo(TempRecbytes, 0);
                    rsClient.data = TempRecbytes;

                    //添加数据还没有完整，所以返回，继续接收
                    if (rsClient.data.Length < netCallbackParm.Length)
                    {
                        // Lowers the threshold to the bytes still missing: with Length 8 and 5
                        // bytes received, the next event waits for 3 more. Send sets it again for
                        // the next request.
                        sp.ReceivedBytesThreshold = netCallbackParm.Length - rsClient.data.Length;
                        return;
                    }

                    string strDBG = BitConverter.ToString(TempRecbytes);
                    ArrayList arrayList = new ArrayList();
                    arrayList.Add("收T:" + strDBG);
                    Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.System, "ABCDE");

                    if (NetComplete != null)
                    {
                        // The handler runs asynchronously on a thread-pool thread with a null
                        // sender. Clearing rsClient.data next replaces the field but leaves the
                        // array already passed. A reply longer than Length is passed whole.
                        NetComplete.BeginInvoke(null, netCallbackParm, rsClient.data, null, null);
                    }
                    rsClient.data = null;
                }
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.Error);
            }
        }

        /// <summary>
        /// Completion routine for a BeginRead on the port's BaseStream, with the NetCallback as
        /// async state. It accumulates bytes the same way as the DataReceived handler and posts the
        /// read again until Length bytes are in.
        /// </summary>
        private void ReceiveCallback(IAsyncResult iAsyncResult)
        {

            try
            {
                ArrayList arrayList = new ArrayList();
                arrayList.Add("收------------------------------------------------");
                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.System, "ABCDE");
                //锁死
                lock (lockTCPClient)
                {
                    NetCallback netCallback = (NetCallback)iAsyncResult.AsyncState;
                    if (netCallback == null || netCallback.Rs232Client == null || netCallback.Rs232Client.SerialPort == null)
                    {
                        arrayList = new ArrayList();
                        arrayList.Add("收------------------------------------------------");
                        Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.System, "ABCDE");
                        return;
                    }
                    try
                    {
                        if (netCallback.Rs232Client.SerialPort.IsOpen)
                        {
                            //接收数据
                            if (netCallback.Rs232Client.SerialPort.BaseStream != null)
                            {

                                Stream stream = netCallback.Rs232Client.SerialPort.BaseStream;
                                // EndRead gives the count read into the Rs232Client buffer, and
                                // only that many bytes are copied out.
                                Byte[] data = new Byte[stream.EndRead(iAsyncResult)];
                                Array.Copy(netCallback.Rs232Client.buffer, data, data.Length); //底层缓存复制到临时缓存


                                string strDBG = BitConverter.ToString(data);
                                arrayList = new ArrayList();
                                arrayList.Add("收E:" + strDBG);
                                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.System, "ABCDE");

                                //本次处理过数据和已经得到的数据合并
                                Byte[] TempRecbytes = new Byte[data.Length + (rsClient.data != null ? rsClient.data.Length : 0)];
                                if (rsClient.data != null)
                                {
                                    rsClient.data.CopyTo(TempRecbytes, 0);
                                    data.CopyTo(TempRecbytes, rsClient.data.Length);
                                }
                                else
                                    data.CopyTo(TempRecbytes, 0);
                                rsClient.data = TempRecbytes;

                                //添加数据还没有完整，所以返回，继续接收
                                if (rsClient.data.Length < netCallback.Length)
                                {

                                    //继续接收数据
                                    stream.BeginRead(rsClient.buffer, 0, rsClient.buffer.Length, ReceiveCallback, netCallback);
                                    return;
                                }
                                strDBG = BitConverter.ToString(TempRecbytes);
                                arrayList = new ArrayList();
                                arrayList.Add("收T:" + strDBG);
                                Log.GetIns().WriteReadmeLog(arrayList, Log.LogType.System, "ABCDE");

                                if (NetComplete != null)//数据接收完全成功的话 进入回调委托
                                {
                                    NetComplete.BeginInvoke(null, netCallback, rsClient.data, null, null);
                                }
                                rsClient.data = null;
                            }
                            else
                            {
                                Log.GetIns().WriteErrorLog(new Exception("BaseStream 数据为空"), Log.LogType.System);
                            }
                        }
                        else
                        {
                            Log.GetIns().WriteErrorLog(new Exception("ERROR  返回值是异常,可能链接中断"), Log.LogType.System);
                            // A closed port ends the exchange and disposes the client; NetComplete
                            // is not raised.
                            netCallback.Rs232Client.Dispose();
                        }
                    }
                    catch (Exception ex)
                    {
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
                        netCallback.Rs232Client.Dispose();
                    }
                }
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.Error);
            }
        }

        public void Dispose()
        {
            if (rsClient != null)
            {
                // Closes the shared Rs232Client. The finalizer calls this too, so it may run on
                // the finalizer thread.
                rsClient.Close();
            }
        }

        ~NetRs232Client()
        {
            Dispose();
        }
    }
}
