/*
 * Wraps one serial port for devices such as scanners and scales. The constructor only configures
 * the port. Open reports failure as false after logging, and each burst of incoming text is passed
 * on through DataReceived.
 */
using System;
using System.IO.Ports;
using DeviceService.NetWork.ReceiveEvent;
using Log = NorteFen.Log;

namespace DeviceService
{
    /// <summary>
    /// 串口设备(扫描枪、秤): 打开串口, 收到的字串由 DataReceived 送出
    /// </summary>
    public class NetRs232
    {
        public event StringDataReceivedHandler DataReceived;

        SerialPort serialPort;

        public NetRs232(string PortName, int BaudRate, Parity parity, int DataBits, StopBits stopBits)
        {
            serialPort = new SerialPort(PortName, BaudRate, parity, DataBits, stopBits);
            serialPort.DataReceived += serialPort_DataReceived;
        }

        /// <summary>
        /// 打开串口, 失败时记日志并返回 false
        /// </summary>
        public bool Open()
        {
            try
            {
                serialPort.Open();
                return true;
            }
            catch (Exception ex)
            {
                // Errors such as a port already in use are logged here and not rethrown.
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
                return false;
            }
        }

        /// <summary>
        /// 关闭串口
        /// </summary>
        public void Close()
        {
            serialPort.Close();
        }

        void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // ReadExisting returns whatever is buffered, so one scan may arrive in several
                // pieces. SerialPort raises this event on a worker thread, not on the UI thread.
                string data = serialPort.ReadExisting();
                if (DataReceived != null)
                {
                    DataReceived(this, data);
                }
            }
            catch (Exception ex)
            {
                Log.Log.GetIns().WriteErrorLog(ex, Log.Log.LogType.System);
            }
        }
    }
}
