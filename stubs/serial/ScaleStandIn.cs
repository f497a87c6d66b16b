// Stand-in for the PC manual scale's weighing indicator on a serial line (the other end of the
// port ScalePort opens): R is answered with the net weight it holds as one line in the frame the
// configured scale type reads (ManualScaleConfig's fifth field): 0 (the Little scales' GetScaleWeightData,
// value space unit) "+ 012.345 kg", 1 (the Big scales, 11 characters, weight in 2 to 8) "+ 012.345kg";
// T and Z (tare, zero) make the load now on it count as zero.
using System;
using System.Configuration;
using System.Globalization;
using System.IO.Ports;
using System.Threading;

namespace Stubs.Serial
{
    public class ScaleStandIn : IDisposable
    {
        public decimal Load;//秤上的毛重
        decimal zero;
        readonly string unit = ConfigurationManager.AppSettings["ManualScaleConfig"].Split('-')[4] == "0" ? " kg" : "kg";
        SerialPort port;

        public ScaleStandIn(string portName)
        {
            port = new SerialPort(portName, 9600, Parity.None, 8, StopBits.One);
            port.ReadTimeout = 100;
            port.Open();
            new Thread(Answer) { IsBackground = true }.Start();
        }

        void Answer()
        {
            while (port.IsOpen)
            {
                int c;
                try { c = port.ReadByte(); }
                catch (TimeoutException) { continue; }
                catch (Exception) { return; }
                decimal net = Load - zero;
                if (c == 'R') port.Write((net < 0 ? "-" : "+") + " " + Math.Abs(net).ToString("000.000", CultureInfo.InvariantCulture) + unit + "\r\n");
                if (c == 'T' || c == 'Z') zero = Load;
            }
        }

        public void Dispose()
        {
            port.Close();
        }
    }
}
