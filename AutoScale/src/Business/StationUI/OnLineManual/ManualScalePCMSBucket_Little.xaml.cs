using System;
using System.Windows;
using Common;

namespace AutoScale.Business.StationUI.OnLineManual
{
    public class ManualScalePCMSBucket_Little : ManualScalePCMSBucket
    {

        #region 构造方法
        public ManualScalePCMSBucket_Little()
            : base()
        {
        }
        public ManualScalePCMSBucket_Little(string stationName)
            : base(stationName)
        {
        }

        #endregion


        //更新界面事件
        //以不同的秤显示更新界面

        /// <summary>
        /// 接收数据事件
        /// </summary>
        protected override void netGetWeight_DataReceived(object sender, string data)
        {
            // The handler runs off the UI thread, so only the dispatched block may touch UI-bound
            // state; the limit check after it uses the parsed reading directly, since that block
            // may not have run yet.
            try
            {
                // Any received message, even one that fails to parse, counts as the scale being
                // online.
                ScaleOffLineTime = 0;
                var weight = GetScaleWeightData(data);
                this.Dispatcher.BeginInvoke(new Action
                  (
                   delegate()
                   {
                       CurrentWorkOrder.CurrentState.ScaleState = true;//初始化秤线程处理取料线程时误触发还料完成。
                       CurrentWorkOrder.CurrentState.RealWeight = weight;
                       // Net weight is gross minus PreSumWeight, e.g. 12.50 read with 10.00
                       // already weighed gives 2.50.
                       CurrentWorkOrder.CurrentState.RealWeightValue = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight;
                   }
                 ), null);
                //判断是否稳定
                stWeighingTimes.stableTimesModel.StableTimesFlag = weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;
            }
            catch (Exception er)
            {
                Log.GetIns().WriteErrorLog(er, Log.LogType.Auto);
                // Parse or state errors are logged and shown to the operator rather than escaping
                // the receive callback.
                MessageBox.Show(er.Message);
            }
        }
    }
}
