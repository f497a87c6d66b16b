/*
 * Holds one TCP connection to a device along with its request state: a name, the local endpoint,
 * the first item and length requested, a transaction ID, a 1024-byte buffer, and the sent frame
 * and the reply text. The properties only store values set elsewhere. Close shuts the connection
 * and clears the identifying fields, and both Dispose and the finalizer route to it.
 */
using System;
using System.Net;
using System.Net.Sockets;
using DriverObject;
namespace Operation.NetWork
{
    public class TCPClient
    {
        private string _Name = "";
        /// <summary>
        /// Local endpoint stored by the caller; Close does not reset it.
        /// </summary>
        private IPEndPoint _ipLocalEndPoint;
        private TcpClient _TcpClient = null;
        private SubItem _StartItem;
        private int _Length;
        private int _TransactionID;
        /// <summary>
        /// Fixed 1024-byte public buffer that is never resized or cleared here.
        /// </summary>
        public byte[] buffer = new byte[1024];
        private byte[] _data;
        private string _resultData;
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                this._Name = value;
            }
        }
        public SubItem StartItem
        {
            get
            {
                return this._StartItem;
            }
            set
            {
                this._StartItem = value;
            }
        }
        public int Length
        {
            get
            {
                return this._Length;
            }
            set
            {
                this._Length = value;
            }
        }
        public int TransactionID
        {
            get
            {
                return this._TransactionID;
            }
            set
            {
                this._TransactionID = value;
            }
        }
        public IPEndPoint ipLocalEndPoint
        {
            get
            {
                return this._ipLocalEndPoint;
            }
            set
            {
                this._ipLocalEndPoint = value;
            }
        }
        /// <summary>
        /// Null when no connection is held; Close sets it back to null.
        /// </summary>
        public TcpClient TcpClient
        {
            get
            {
                return this._TcpClient;
            }
            set
            {
                this._TcpClient = value;
            }
        }
        /// <summary>
        /// 发送数据帧
        /// </summary>
        public byte[] data
        {
            get
            {
                return this._data;
            }
            set
            {
                this._data = value;
            }
        }
        /// <summary>
        /// 返回数据帧
        /// </summary>
        public string resultData
        {
            get
            {
                return this._resultData;
            }
            set
            {
                this._resultData = value;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            try
            {
                // Runs whenever a client is held, also after the peer drops; the stream is only
                // fetched while Connected is true.
                if (TcpClient != null)
                {
                    if (TcpClient.Connected)
                        TcpClient.GetStream().Close();
                    TcpClient.Close();
                    // Nulling TcpClient turns a second Close into a no-op. data, resultData,
                    // buffer, ipLocalEndPoint, Length and TransactionID are kept.
                    this.Name = "";
                    this.TcpClient = null;
                    this.StartItem = null;
                }
            }
            catch (Exception ex)
            {
                // If a step fails partway, the later fields stay uncleared; the error is logged
                // and not rethrown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        public void Dispose()
        {
            Close();
        }
        /// <summary>
        /// Runs Close if the object is collected while it still holds a client.
        /// </summary>
        ~TCPClient()
        {
            Close();
        }
    }
}
