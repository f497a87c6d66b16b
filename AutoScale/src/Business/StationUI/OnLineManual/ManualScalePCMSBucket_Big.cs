using System;
using System.Windows;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 在线手工磅(料桶投料), 大秤: the bucket-fed online manual scale (ManualScalePCMSBucket) read
    /// like ManualScalePCMS_Big's scale (11-character messages, weight in characters 2 to 8).
    /// The start windows (AotoManualScale, AotoManualScale2412) create it
    /// when MSBucket is set and MSScaleType is 1.
    /// </summary>
    public class ManualScalePCMSBucket_Big : ManualScalePCMSBucket
    {
        public ManualScalePCMSBucket_Big(string stationName)
            : base(stationName)
        {
        }

        protected override void netGetWeight_DataReceived(object sender, string data)
        {
            try
            {
                ScaleOffLineTime = 0;
                decimal weight;
                if (data.Length == 11 && Decimal.TryParse(data.Substring(2, 7), out weight))
                {
                    this.Dispatcher.BeginInvoke(new Action(delegate()
                    {
                        CurrentWorkOrder.CurrentState.ScaleState = true;
                        CurrentWorkOrder.CurrentState.RealWeight = weight;
                        CurrentWorkOrder.CurrentState.RealWeightValue = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight;
                    }), null);
                    stWeighingTimes.stableTimesModel.StableTimesFlag = weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;
                }
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }
    }
}
