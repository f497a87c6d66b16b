/*
 * Holds one UDP socket and its request state: a name, the local endpoint, the first item and
 * length, a transaction ID and the outgoing frame. NetUDPClient keeps one of these, sets the
 * socket and the name when it connects, and calls Dispose to drop the socket so that a later send
 * creates a new one.
 */
using System;
using System.Net;
using System.Net.Sockets;
using DriverObject;
namespace Operation.NetWork
{
    public class UDPClient : IDisposable
    {
        private string _Name = "";
        /// <summary>
        /// Local endpoint after Connect; NetUDPClient also uses it as the starting endpoint for
        /// EndReceive.
        /// </summary>
        private IPEndPoint _ipLocalEndPoint;
        private UdpClient _UdpClient = null;
        private SubItem _StartItem;
        private int _Length;
        private int _TransactionID;
        private byte[] _data = null;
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
        public UdpClient UdpClient
        {
            get
            {
                return this._UdpClient;
            }
            set
            {
                this._UdpClient = value;
            }
        }
        /// <summary>
        /// 发送数据帧
        /// </summary>
        public byte[] data
        {
            get
            {
                return _data;
            }
            set
            {
                 _data=value;
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            try
            {
                // For UDP, Connected is true only after Connect has set a default remote, so the
                // socket is closed whether or not it was connected, and the fields are cleared.
                if (UdpClient != null)
                {
                    UdpClient.Close();
                    // NetUDPClient checks for UdpClient being null to decide when to build a new
                    // socket; ipLocalEndPoint, Length and TransactionID are not reset.
                    this.Name = "";
                    this.UdpClient = null;
                    this.data = null;
                    this.StartItem = null;
                }
            }
            catch (Exception ex)
            {
                // Unlike the TCP and serial holders, this class rethrows errors. In NetUDPClient,
                // both calls to Dispose sit inside try blocks whose catch logs them.
                throw ex;
            }
        }
        public void Dispose()
        {
            Close();
        }
        /// <summary>
        /// A second Close, whether from here or from Dispose, finds UdpClient null and does
        /// nothing.
        /// </summary>
        ~UDPClient()
        {
            Close();
        }
    }
}
