/*
 * Runs a manual weighing station that can also take readings from a serial device. The constructor
 * that takes a station name opens an RSPort built from the RSCOM app setting and sends its data to
 * rs_ChangeDataReceived. Each reading from the network scale resets the offline counter. It then
 * posts the gross and net weight to the work order's state on the UI thread and marks the reading
 * stable when it lies within the order's weight limits.
 */
using Common;
using RS4In4Out;
using System;
using System.Configuration;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace AutoScale.Business.StationUI.Manual
{
    public class ManualScalePCLittle : ManualScalePC
    {
        public ManualScalePCLittle()
        {
        }

        public ManualScalePCLittle(string StationName):base(StationName)
        {
            try
            {
                // RSCOM needs five comma-separated values: port name, then integers, with the
                // third cast to Parity and the fifth to StopBits, as in "COM3,9600,0,8,1". Any
                // other count opens no port and raises no error. A missing key or a non-numeric
                // value is logged and shown.
                string strRSCOM = ConfigurationManager.AppSettings["RSCOM"].ToString();
                string[] strRS = strRSCOM.Split(',');
                if (strRS.Count() == 5)//如果配置五项，则初始化端口
                {
                    rs = new RSPort(strRS[0], int.Parse(strRS[1]), (System.IO.Ports.Parity)int.Parse(strRS[2]), int.Parse(strRS[3]), (System.IO.Ports.StopBits)int.Parse(strRS[4]));
                    rs.ChangeDataReceived += new ReceiveEvent.DictionaryDataReceivedHandler(rs_ChangeDataReceived);
                    rs.Open();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Station);
                MessageBox.Show(ex.Message);
            }
        }

        protected override void netGetWeight_DataReceived(object sender, string data)
        {
            try
            {
                ScaleOffLineTime = 0;
                decimal weight = GetScaleWeightData(data);
                this.Dispatcher.BeginInvoke(new Action(delegate
                {
                    this.CurrentWorkOrder.CurrentState.ScaleState = true;
                    this.CurrentWorkOrder.CurrentState.RealWeight = weight;
                    // The net value subtracts what was already weighed: a reading of 12.5 with
                    // PreSumWeight 10 gives 2.5.
                    this.CurrentWorkOrder.CurrentState.RealWeightValue = weight - PreSumWeight;
                }));
                // This runs before the queued UI update, so it compares the weight just read
                // rather than RealWeight.
                this.stWeighingTimes.stableTimesModel.StableTimesFlag = weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Station);
                MessageBox.Show(ex.Message);
            }
        }
    }
}
