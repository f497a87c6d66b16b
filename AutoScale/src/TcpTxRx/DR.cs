using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace TcpTxRx
{
    /// <summary>
    /// MES 消息接收: the start windows create it when Mtd.MESExist is set. It listens on the TCP
    /// port of appSettings MESPort; the MES sends one message a line, the name (or number) of a
    /// Function.MessageType, e.g. "SendWorkOrder\r\n". Each known message raises GetMessage, then is
    /// answered "OK"; anything else is answered "NG". Received lines go to the log (LogType.Interface).
    /// </summary>
    public class DR : IDisposable
    {
        public delegate void GetMessageArgs(Function.MessageType mt);
        public event GetMessageArgs GetMessage;

        readonly TcpListener listener;

        public DR() : this(int.Parse(ConfigurationManager.AppSettings["MESPort"] ?? "15090"))
        {
        }

        public DR(int Port)
        {
            listener = new TcpListener(IPAddress.Any, Port);
            listener.Start();
            Task.Factory.StartNew(Accept, TaskCreationOptions.LongRunning);
        }

        /// <summary>
        /// 实际监听的埠
        /// </summary>
        public int Port
        {
            get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
        }

        void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                Task.Factory.StartNew(() => Receive(client), TaskCreationOptions.LongRunning);
            }
        }

        void Receive(TcpClient client)
        {
            try
            {
                using (client)
                using (StreamReader reader = new StreamReader(client.GetStream(), Encoding.UTF8))
                using (StreamWriter writer = new StreamWriter(client.GetStream(), new UTF8Encoding(false)) { AutoFlush = true, NewLine = "\r\n" })
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        Common.Log.GetIns().WriteReadmeLog(new ArrayList() { "MES: " + line }, Common.Log.LogType.Interface);
                        Function.MessageType mt;
                        bool known = Enum.TryParse(line.Trim(), true, out mt) && Enum.IsDefined(typeof(Function.MessageType), mt);
                        if (known && GetMessage != null)
                        {
                            GetMessage(mt);
                        }
                        writer.WriteLine(known ? "OK" : "NG");
                    }
                }
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Interface);
            }
        }

        public void Dispose()
        {
            listener.Stop();
        }
    }

    /// <summary>
    /// MES 消息的种类
    /// </summary>
    public class Function
    {
        public enum MessageType
        {
            /// <summary>新工单已下发(刷新工单排程)</summary>
            SendWorkOrder = 1,
            /// <summary>工单已删除</summary>
            DeleteWorkorderMaster,
            /// <summary>手动刷新工单</summary>
            ManualRefreshWO,
            /// <summary>工单重新执行</summary>
            ReRunWO,
            /// <summary>有工单</summary>
            ShowHaveWorkOrder,
            /// <summary>工单消息</summary>
            Msg_WorkOrder,
            /// <summary>MES 消息</summary>
            GetMESMsg,
            /// <summary>刷新</summary>
            Refresh
        }
    }
}
