/*
 * Polls a run of controller points over the Fatek protocol and turns each point's value into a
 * colour entry keyed by its point code. The reader field on MicroScalePCMS is static, so every
 * instance of that control shares one reader. BlockInfoAssist and MainWindow hold static values
 * that any code can read or change.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using DeviceService;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScalePCMS.GetRealTimeAlarm's reader:
    /// reads the total-alarm points and marks each red (FF0000) while it is on.
    /// </summary>
    public partial class MicroScalePCMS : UserControl
    {
        private static RealTimeAlarmReader FpRealTimeAlarm = new RealTimeAlarmReader();
    }

    public class RealTimeAlarmReader
    {
        public List<PixColour> ReadSeriesData(string IP, int Port, string StationNo, string StartPoint, int Length)
        {
            List<PixColour> list = new List<PixColour>();
            using (FatekProtocol fp = new FatekProtocol())
            {
                // The handler is attached before the read starts, so values reported during
                // ReadSeriesData reach the list. Any value other than "1", including an empty
                // string, gets 00FF00.
                fp.ReadSeriesDataComplete += (sender, values) =>
                {
                    foreach (KeyValuePair<string, string> kv in values)
                        list.Add(new PixColour() { PlcCode = kv.Key, SettedColour = kv.Value == "1" ? "FF0000" : "00FF00" });
                };
                fp.ReadSeriesData(IP, Port, StationNo, CommandCode.Data, StartPoint, Length);
            }
            // Holds only what the handler added before the protocol object was disposed. If the
            // event never fired, the list is empty.
            return list;
        }
    }

    /// <summary>
    /// 报警点与其显示颜色
    /// </summary>
    public class PixColour
    {
        public string PlcCode { get; set; }
        public string SettedColour { get; set; }
    }

    /// <summary>
    /// 实时报警: 报警点 → "Safe" / "Unsafe"
    /// </summary>
    public static class BlockInfoAssist
    {
        public static Dictionary<string, string> RealTimeAlarm = new Dictionary<string, string>();
    }

    /// <summary>
    /// 主画面旗标: 非空时实时报警的轮询结束
    /// </summary>
    public static class MainWindow
    {
        public static string IsExitRealTimeAlarm = string.Empty;
    }
}
