/*
 * Handles readings from the small-bucket scale. Unlike the large variant it has no length check
 * and leaves parsing to GetScaleWeightData. It then updates the work order state on the UI thread
 * and sets the stability flag.
 */
using System;
using AutoScale.Business;
using Common;
using AutoScale.BLL;

namespace AutoScale.Business.StationUI.Manual
{
    public class ManualScalePCBucket_Little : ManualScalePCBucket
    {
        public ManualScalePCBucket_Little() : base() { }
        public ManualScalePCBucket_Little(string StationName)
            : base(StationName)
        {

        }
        /// <summary>
        /// 重写电子秤数据接收 protected virtual void netGetWeight_DataReceived(object sender, string data)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        protected override void netGetWeight_DataReceived(object sender, string data)
        {
            try
            {
                // This is reset before parsing, so a message that later throws still clears it.
                ScaleOffLineTime = 0;
                    decimal weight = this.GetScaleWeightData(data);
                    this.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.CurrentWorkOrder.CurrentState.ScaleState = true;
                        this.CurrentWorkOrder.CurrentState.RealWeight = weight;
                        this.CurrentWorkOrder.CurrentState.RealWeightValue = weight - this.PreSumWeight;
                    }));
                    // Runs on the receiving thread right after the UI update is queued, so the
                    // flag can be set before RealWeight changes.
                    stWeighingTimes.stableTimesModel.StableTimesFlag = (weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit);
            }
            catch (Exception err)
            {
                // Errors are logged as station errors before the message box shows.
                Log.GetIns().WriteErrorLog(err, Log.LogType.Station);
                System.Windows.MessageBox.Show(err.Message);
            }
        }
    }
}
