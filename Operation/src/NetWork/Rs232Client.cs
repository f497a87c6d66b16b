/*
 * Holds the state of one serial-port exchange: the open SerialPort, a name, the first item and
 * length of the request, a transaction ID, a 1024-byte buffer, and the sent frame and the reply
 * text. Apart from Close, the class only stores values that other code fills in and reads.
 */
using System;
using System.IO.Ports;
using DriverObject;

namespace Operation.NetWork
{
    public class Rs232Client
    {
        private string _Name = "";
        private SubItem _StartItem;
        private int _Length;
        private int _TransactionID;
        private SerialPort _SerialPort = null;
        /// <summary>
        /// Fixed at 1024 bytes, and Close leaves it untouched.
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


        public SerialPort SerialPort
        {
            get
            {
                return this._SerialPort;
            }
            set
            {
                this._SerialPort = value;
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
                // Nothing is cleared when the port is null or already closed, so in that case Name
                // and StartItem keep their values.
                if (SerialPort != null && SerialPort.IsOpen)
                {
                    SerialPort.BaseStream.Close();
                    SerialPort.Close();
                    // Only Name, SerialPort and StartItem are reset; the frames, the buffer,
                    // Length and TransactionID remain.
                    this.Name = "";
                    this.SerialPort = null;
                    this.StartItem = null;
                }
            }
            catch (Exception ex)
            {
                // Close errors are logged and not rethrown, so Dispose and the finalizer do not
                // throw from here.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.System);
            }
        }
        public void Dispose()
        {
            Close();
        }
        /// <summary>
        /// Also closes the port if the object is collected without Dispose.
        /// </summary>
        ~Rs232Client()
        {
            Close();
        }
    }
}
