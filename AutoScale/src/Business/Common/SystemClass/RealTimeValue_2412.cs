/*
 * Static state for the MicroScale_2412 station, using its own notify types for live weight and
 * alarms, plus weighing errors, auto/manual mode and one current batch and work order. The
 * work-order helpers use the same logic as RealTimeValue but act on MicroScale_2412's command list
 * and scheduling collection. GetWorkOrderNo accepts up to 24 barrels here. Exceptions are logged,
 * and the lookup then returns an empty string.
 */
using AutoScale.Business.PropertyUI;
using AutoScale.Business.StationUI;
using Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoScale.Business.Common.SystemClass
{
    /// <summary>
    /// 机械的实时值 20009501-Y2412
    /// </summary>
    public class RealTimeValue_2412
    {
        /// <summary>
        /// 实时称重
        /// </summary>
        public static RealTimeWeighingNotify_2412 RealTimeWeighing = new RealTimeWeighingNotify_2412();
        /// <summary>
        /// 机械报警实时值
        /// </summary>
        public static AlarmNotify_2412 MachineAlarm = new AlarmNotify_2412();
        /// <summary>
        /// 称重异常实时值
        /// </summary>
        public static ObservableCollection<WeighingErrorNotify> listWeighingErrorNotifys = new ObservableCollection<WeighingErrorNotify>();
        public static AutoScale.Business.PropertyUI.AutoNotify AutoManualNotify = new AutoScale.Business.PropertyUI.AutoNotify();

        public static int CurrentBatch = 0;
        public static string CurrentWorkOrderNo = "";
        /// <summary>
        /// Stays StateMachine.Error until other code sets it.
        /// </summary>
        public static StateMachine runningState = StateMachine.Error;

        /// <summary>
        /// Applies only when the head command of MicroScale_2412.listWorkCommandModels has this
        /// work order and a CurrentBatch no greater than Batch; nothing reports whether it applied.
        /// </summary>
        public static void UpdateWorkOrderBatch(string WorkOrderNo, int Batch, bool isComplete)
        {
            try
            {
                if (MicroScale_2412.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScale_2412.listWorkCommandModels[0].WorkOrderNo)
                    {
                        if (MicroScale_2412.listWorkCommandModels[0].CurrentBatch <= Batch)
                        {
                            // Example: with stored Batch 6, a report of 6 with isComplete false
                            // still marks the command complete, because 6 is not greater than 6.
                            if (MicroScale_2412.listWorkCommandModels[0].Batch > Batch)
                            {
                                MicroScale_2412.listWorkCommandModels[0].isComplete = isComplete;
                            }
                            else
                            {
                                MicroScale_2412.listWorkCommandModels[0].isComplete = true;
                            }
                            MicroScale_2412.listWorkCommandModels[0].Batch = Batch;
                            // Matching scheduling entries receive the reported batch and the head
                            // command's final completion state.
                            for (int i = 0; i < MicroScale_2412.qScaleSchedulingModels.Count; i++)
                            {
                                if (MicroScale_2412.qScaleSchedulingModels.ElementAt(i).WorkOrderNo == WorkOrderNo)
                                {
                                    MicroScale_2412.qScaleSchedulingModels.ElementAt(i).Batch = Batch;
                                        MicroScale_2412.qScaleSchedulingModels.ElementAt(i).isComplete = MicroScale_2412.listWorkCommandModels[0].isComplete;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
            }
        }
        /// <summary>
        /// 获取投料口的工单号码
        /// </summary>
        /// <param name="BarrelNo">料桶号码</param>
        /// <returns>工单号码</returns>
        public static string GetWorkOrderNo(int BarrelNo)
        {
            try
            {
                // Accepts barrels 1 to 24, four more than RealTimeValue and RealTimeValueMS, so
                // ports run 1 to 12.
                if (BarrelNo > 24 || BarrelNo <= 0)
                    return "";
                // Barrel 23 gives 23/2 = 11.5, rounded up to port 12; barrel 1 gives port 1.
                int feedingPort = (int)Math.Ceiling((double)BarrelNo / 2);

                if (MicroScale_2412.qScaleSchedulingModels.Count >= feedingPort)
                {
                    if (MicroScale_2412.ScaleIndex.Count() > feedingPort - 1)
                    {
                        // Requires enough scheduling entries for the port and a ScaleIndex entry
                        // for it. A mapped position past the end of the collection ends in the
                        // catch and returns an empty string.
                        return MicroScale_2412.qScaleSchedulingModels.ElementAt(MicroScale_2412.ScaleIndex[feedingPort - 1]).WorkOrderNo;
                    }
                    else
                        return "";
                }
                else
                    return "";
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
                return "";
            }
        }
        /// <summary>
        /// 工单调色阙值参数更新
        /// </summary>
        /// <param name="WorkOrderNo">工单号码</param>
        public static void UpdateWorkOrderParameter(string WorkOrderNo)
        {
            try
            {
                if (MicroScale_2412.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScale_2412.listWorkCommandModels[0].WorkOrderNo)
                    {
                        // Marks only the head command for a formula update, and only when its work
                        // order matches.
                        MicroScale_2412.listWorkCommandModels[0].UpdateFormula = true;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
            }
        }
    }
}
