/*
 * Sets up a manual scale station that opens a serial port from the RSCOM app setting and parses
 * weight frames from the scale. Each frame of the right length becomes a decimal weight that is
 * written to the current work order's state on the UI dispatcher. The frame's weight is also
 * checked against the work order's limits to set the stability flag.
 */
using System;
using System.Linq;
using System.Windows;
using DeviceService;
using System.Collections.Concurrent;
using CustomControl;
using AutoScale.BLL;
using Common;
using RS4In4Out;
using System.Configuration;

namespace AutoScale.Business.StationUI.Manual
{
    public class ManualScalePCBig : ManualScalePC
    {
        public ManualScalePCBig()
        {


        }
        public ManualScalePCBig(string StationName)
            : base(StationName)
        {
            try
            {              
                // RSCOM must hold five comma-separated fields: field 2 is cast to Parity, field 4
                // to StopBits, and fields 1 and 3 are parsed as integers. With any other count, no
                // port is created.
                string[] strList = System.Configuration.ConfigurationManager.AppSettings["RSCOM"].ToString().Split(',');
                if (strList.Count() == 5)
                {
                    rs = new RSPort(strList[0], int.Parse(strList[1]), (System.IO.Ports.Parity)int.Parse(strList[2]), int.Parse(strList[3]), (System.IO.Ports.StopBits)int.Parse(strList[4]));
                    rs.ChangeDataReceived += new RS4In4Out.ReceiveEvent.DictionaryDataReceivedHandler(rs_ChangeDataReceived);
                    rs.Open();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.SYSTEM);
                MessageBox.Show(ex.Message);
            }
        }

        protected override void netGetWeight_DataReceived(object sender, string data)
        {
                try
                {
                    // Any received frame, even one of the wrong length, resets ScaleOffLineTime to
                    // 0.
                    ScaleOffLineTime = 0;
                    if (data.Length == 11)
                    {
                        decimal weight = 0;
                        // The seven characters at indices 2 through 8 of an 11-character frame are
                        // parsed; the first two and last two are dropped.
                        data = data.Substring(2, 7); 
                        if (decimal.TryParse(data, out weight))
                        {
                            // RealWeightValue is the weight above PreSumWeight: 120.5 with
                            // PreSumWeight 100 gives 20.5.
                            this.Dispatcher.BeginInvoke(new Action(
                             delegate
                             {
                                 CurrentWorkOrder.CurrentState.ScaleState = true;
                                 CurrentWorkOrder.CurrentState.RealWeight = weight;
                                 CurrentWorkOrder.CurrentState.RealWeightValue = weight - PreSumWeight;
                             }));
                            
                            // The limit check uses the weight parsed from this frame, not the
                            // state value that the queued dispatcher action sets later.
                            stWeighingTimes.stableTimesModel.StableTimesFlag = weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit
                                && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Unlike constructor failures, errors here are shown but not logged.
                    System.Windows.MessageBox.Show(ex.Message);
                }
  
        }
    }
}
