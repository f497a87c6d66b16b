using System;
using System.Windows;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 料桶式线旁手工秤的大秤(AotoManualScale 的 MSBucket 与 MSScaleType 1): 秤的读数与 ManualScalePCMS_Big 相同,
    /// 11 字符一帧, 第 3~9 字符为重量
    /// </summary>
    public class ManualScalePCMSBucket_Big : ManualScalePCMSBucket
    {
        public ManualScalePCMSBucket_Big()
            : base()
        {
        }
        public ManualScalePCMSBucket_Big(string stationName)
            : base(stationName)
        {
        }

        protected override void netGetWeight_DataReceived(object sender, string data)
        {
            try
            {
                ScaleOffLineTime = 0;
                decimal weight = 0;
                if (data.Length != 11 || !Decimal.TryParse(data.Substring(2, 7), out weight))
                    return;
                this.Dispatcher.BeginInvoke(new Action(delegate()
                {
                    CurrentWorkOrder.CurrentState.ScaleState = true;
                    CurrentWorkOrder.CurrentState.RealWeight = weight;
                    CurrentWorkOrder.CurrentState.RealWeightValue = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight;
                }), null);
                stWeighingTimes.stableTimesModel.StableTimesFlag = CurrentWorkOrder.CurrentState.RealWeight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && CurrentWorkOrder.CurrentState.RealWeight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;
            }
            catch (Exception er)
            {
                MessageBox.Show(er.Message);
            }
        }
    }
}
