/*
 * Talks to the manual scale over a serial port. Open starts a background thread that reads one
 * character at a time, gathers the characters into a line and raises DataReceived with each
 * complete line. SendData writes commands either as text or as hex bytes. Only the reading thread
 * touches the line buffer, and that thread ends when the port closes or a read fails.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace PCManualScale
{
    /// <summary>
    /// PC手动秤磅秤串口: 发送指令(R 读重, T 去皮, Z 清零), 磅秤回覆的每一行由 DataReceived 送出
    /// </summary>
    public class ScalePort
    {
        /// <summary>
        /// Raised on the background reading thread, so a handler that touches the UI has to marshal
        /// to it.
        /// </summary>
        public event ReceiveEvent.StringDataReceivedHandler DataReceived;

        SerialPort serialPort;
        StringBuilder line = new StringBuilder();//未收完的一行

        public ScalePort(string PortName, int BaudRate, Parity parity, int DataBits, StopBits stopBits)
        {
            serialPort = new SerialPort(PortName, BaudRate, parity, DataBits, stopBits);
            // A read that waits 500 ms throws TimeoutException, which ReadLoop catches to recheck
            // IsOpen, so closing the port stops the thread within about half a second.
            serialPort.ReadTimeout = 500;
        }

        public bool IsOpen
        {
            get { return serialPort.IsOpen; }
        }

        /// <summary>
        /// 打开串口并开始接收(读线程, 串口关闭时结束)
        /// </summary>
        public void Open()
        {
            serialPort.Open();
            Thread t = new Thread(ReadLoop);
            t.IsBackground = true;
            t.Start();
        }

        /// <summary>
        /// 发送指令; isHex 为 true 时 data 为十六进位字节(如 "52 0D")
        /// </summary>
        public void SendData(string data, bool isHex)
        {
            if (!isHex)
            {
                serialPort.Write(data);
                return;
            }
            // Example: "52 0D" becomes "520D", which gives the two bytes 0x52 and 0x0D. A trailing
            // odd digit is dropped by the integer division, and a non-hex pair throws
            // FormatException.
            string hex = data.Replace(" ", "");
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++) bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            serialPort.Write(bytes, 0, bytes.Length);
        }

        /// <summary>
        /// 读入字符, 遇 CR 或 LF 即把收齐的一行送出(空行略过)
        /// </summary>
        void ReadLoop()
        {
            while (serialPort.IsOpen)
            {
                int c;
                try
                {
                    c = serialPort.ReadChar();
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception)
                {
                    break;
                }
                if (c < 0) break;//对端已关闭
                if (c != '\r' && c != '\n')
                {
                    line.Append((char)c);
                    continue;
                }
                // With a CR LF pair the LF finds the buffer already empty, so each reply line is
                // raised only once.
                if (line.Length == 0) continue;
                string data = line.ToString();
                line.Clear();
                if (DataReceived != null) DataReceived(this, data);
            }
        }
    }
}
