/*
 * Handles each weight message the scale sends to this manual weighing station. The message clears
 * the offline counter and is parsed by the inherited GetScaleWeightData. The reading is then
 * queued to the UI thread to update the work order's gross and net weight, while the stability
 * flag is set at once from the same reading against the order's limits.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Common;
using CustomControl;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /*
     *  人工称量工位，Falcon磅
     */
    public class ManualScalePCMS_Little : ManualScalePCMS
    {
        #region 构造方法
        public ManualScalePCMS_Little()
            : base()
        {
        }
        public ManualScalePCMS_Little(string stationName)
            : base(stationName)
        {
        }
        #endregion

        /// <summary>
        /// falcon秤接收数据处理入口
        /// </summary>
        protected override void netGetWeight_DataReceived(object sender, string data)
        {
            try
            {
                // Reset on every message, whatever its content, before parsing.
                ScaleOffLineTime = 0;
                // Parsing is left to the shared GetScaleWeightData, unlike the length-checked
                // parse in ManualScalePCMS_Big.
                var weight = this.GetScaleWeightData(data);

                // BeginInvoke returns without waiting, so the flag check below uses the local
                // weight rather than RealWeight.
                this.Dispatcher.BeginInvoke(new Action
                  (
                   delegate()
                   {
                       CurrentWorkOrder.CurrentState.ScaleState = true;//初始化秤线程处理取料线程时误触发还料完成。
                       CurrentWorkOrder.CurrentState.RealWeight = weight;
                       // With 5.30 read and PreSumWeight at 2.00, the net value becomes 3.30.
                       CurrentWorkOrder.CurrentState.RealWeightValue = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight;
                   }
                 ), null);
                //判断是否稳定
                stWeighingTimes.stableTimesModel.StableTimesFlag = weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;

            }
            catch (Exception er)
            {
                // Logging comes first because MessageBox.Show blocks this callback until the
                // operator closes it.
                Log.GetIns().WriteErrorLog(er, Log.LogType.Auto);
                MessageBox.Show(er.Message);
            }
        }
    }

}
