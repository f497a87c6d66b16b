/*
 * Parses each network scale message into a weight, which is written to the work order's state on
 * the UI thread and checked against the order's weight limits to set the stability flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CustomControl;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /*
     *  人工称量工位，Falcon磅
     */
    public class ManualScalePCMS_Big : ManualScalePCMS
    {
        #region 构造方法
        public ManualScalePCMS_Big()
            : base()
        {
        }
        public ManualScalePCMS_Big(string stationName)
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
                ScaleOffLineTime = 0;
                // Messages of any other length, or with an unparsable slice, change nothing except
                // the offline counter reset above.
                if (data.Length == 11)
                {
                    decimal weight = 0;
                    // Skips two leading characters and keeps the next seven; the last two of the
                    // eleven are ignored.
                    data = data.Substring(2, 7);
                    if (Decimal.TryParse(data, out weight))
                    {
                        // The dispatched block may run later, so the limit check below compares
                        // the local weight, not RealWeight.
                        this.Dispatcher.BeginInvoke(new Action
                          (
                           delegate()
                           {
                               CurrentWorkOrder.CurrentState.ScaleState = true;//初始化秤线程处理取料线程时误触发还料完成。
                               CurrentWorkOrder.CurrentState.RealWeight = weight;
                               CurrentWorkOrder.CurrentState.RealWeightValue = CurrentWorkOrder.CurrentState.RealWeight - PreSumWeight;
                           }
                         ), null);
                        //判断是否稳定
                        stWeighingTimes.stableTimesModel.StableTimesFlag = weight <= CurrentWorkOrder.CurrentState.WeightUpperLimit && weight >= CurrentWorkOrder.CurrentState.WeightLowerLimit;
                    }
                }
            }
            catch (Exception er)
            {
                // Errors are only shown to the user here; nothing is logged.
                MessageBox.Show(er.Message);
            }
        }
    }

}
