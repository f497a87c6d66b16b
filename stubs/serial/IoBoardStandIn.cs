// Stand-in for the RS485 4-in/4-out IO board behind RS4In4Out.RSPort (the other end of its
// serial port): a Modbus RTU slave, station 1, holding its outputs (coils) and inputs in memory.
// It answers 05 (write single coil) and 02 (read discrete inputs); a frame with a wrong CRC gets
// no answer, and so does every frame while Off (the board switched off).
using System;
using System.IO.Ports;
using System.Threading;

namespace Stubs.Serial
{
    public class IoBoardStandIn : IDisposable
    {
        public bool[] Coils = new bool[4];//输出 Y00-Y03
        public bool[] Inputs = new bool[8];//输入 X00-X07
        public bool Off;//断电: 不回覆
        SerialPort port;

        public IoBoardStandIn(string portName)
        {
            port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            port.ReadTimeout = 100;
            port.Open();
            new Thread(Answer) { IsBackground = true }.Start();
        }

        void Answer()
        {
            byte[] req = new byte[8];
            int n = 0;
            while (port.IsOpen)
            {
                try { n += port.Read(req, n, 8 - n); }
                catch (TimeoutException) { n = 0; continue; }
                catch (Exception) { return; }
                if (n < 8) continue;
                n = 0;
                ushort crc = Crc(req, 6);
                if (Off || req[0] != 1 || req[6] != (byte)crc || req[7] != (byte)(crc >> 8)) continue;
                if (req[1] == 0x05)
                {
                    Coils[req[3]] = req[4] == 0xFF;
                    port.Write(req, 0, 8);
                }
                else if (req[1] == 0x02)
                {
                    byte bits = 0;
                    for (int i = 0; i < 8; i++) if (Inputs[i]) bits |= (byte)(1 << i);
                    byte[] reply = { 1, 2, 1, bits, 0, 0 };
                    crc = Crc(reply, 4);
                    reply[4] = (byte)crc;
                    reply[5] = (byte)(crc >> 8);
                    port.Write(reply, 0, 6);
                }
            }
        }

        static ushort Crc(byte[] data, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= data[i];
                for (int b = 0; b < 8; b++) crc = (crc & 1) == 1 ? (ushort)(crc >> 1 ^ 0xA001) : (ushort)(crc >> 1);
            }
            return crc;
        }

        public void Dispose()
        {
            port.Close();
        }
    }
}
