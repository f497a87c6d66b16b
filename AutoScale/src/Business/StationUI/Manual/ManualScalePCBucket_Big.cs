/*
 * Handles readings from the large-bucket electronic scale. It accepts only 11-character messages
 * and parses the weight from them, then pushes that weight to the current work order's state on
 * the UI thread and sets the stability flag from the weight limits.
 */
using System;

using AutoScale.BLL;
using Common;

namespace AutoScale.Business.StationUI.Manual
{
    public class ManualScalePCBucket_Big : ManualScalePCBucket
    {
        public ManualScalePCBucket_Big() : base() { }
        public ManualScalePCBucket_Big(string StationName)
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
                ScaleOffLineTime = 0;
                // Messages of any other length are dropped without notice; for 01+094.76kg,
                // Substring(2, 7) gives +094.76, which parses as 94.76.
                if (data.Length == 11)
                {
                    //正确数据 格式01+094.76kg
                    decimal weight = 0;
                    data = data.Substring(2, 7);
                    if (decimal.TryParse(data, out weight))
                    {
                        // The state is written through the dispatcher; with PreSumWeight 50,
                        // RealWeightValue becomes 44.76.
                        this.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            this.CurrentWorkOrder.CurrentState.ScaleState = true;
                            this.CurrentWorkOrder.CurrentState.RealWeight = weight;
                            this.CurrentWorkOrder.CurrentState.RealWeightValue = weight - this.PreSumWeight;
                        }));
                        // Compares the gross weight, not the net value, inclusively against both
                        // limits.
                        stWeighingTimes.stableTimesModel.StableTimesFlag = (weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit);
                    }
                }
            }
            catch (Exception err)
            {
                System.Windows.MessageBox.Show(err.Message);
            }
        }
    }
}
