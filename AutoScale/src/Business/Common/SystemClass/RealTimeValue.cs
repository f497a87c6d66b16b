/*
 * Static state for the weighing machine: notify objects and collections for live weight, alarms,
 * weighing errors and auto/manual mode, plus a current batch and work order for each of eight
 * scales. Its methods read and update the work-command list and scheduling collection held by
 * MicroScale. UpdateWorkOrderBatch advances the head command's batch and completion and mirrors
 * them into matching scheduling entries. GetWorkOrderNo maps a barrel to its feeding port's
 * scheduled work order, and UpdateWorkOrderParameter flags the head command for a formula update.
 * Exceptions are only logged, and the methods then return false or an empty string.
 */
using AutoScale.Business.PropertyUI;
using AutoScale.Business.StationUI;
using AutoScale.Model;
using Common;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace AutoScale.Business.Common.SystemClass
{
    /// <summary>
    /// 机械的实时值
    /// </summary>
    public class RealTimeValue
    {
        /// <summary>
        /// 实时称重
        /// </summary>
        public static RealTimeWeighingNotify RealTimeWeighing = new RealTimeWeighingNotify();
        /// <summary>
        /// 机械报警实时值
        /// </summary>
        public static AlarmNotify MachineAlarm = new AlarmNotify();
        /// <summary>
        /// 称重异常实时值
        /// </summary>
        public static ObservableCollection<WeighingErrorNotify> listWeighingErrorNotifys = new ObservableCollection<WeighingErrorNotify>();
        public static AutoScale.Business.PropertyUI.AutoNotify AutoManualNotify = new AutoScale.Business.PropertyUI.AutoNotify();
        /// <summary>
        /// 当前报警清单
        /// </summary>
        public static ObservableCollection<ErrorListNotify> AlarmLists = new ObservableCollection<ErrorListNotify>();
        /// <summary>
        /// 本次称重的类型(配方称重时批记录才交出)与标为安全物料的物料
        /// </summary>
        public static WeighingTypeModel WeighingStart = new WeighingTypeModel();
        public static ObservableCollection<SafeMaterialModel> listSafeMaterialModels = new ObservableCollection<SafeMaterialModel>();

        public static int CurrentBatch = 0;
        public static string CurrentWorkOrderNo = "";
        /// <summary>
        /// Starts as StateMachine.Error until other code assigns a state.
        /// </summary>
        public static StateMachine runningState = StateMachine.Error;

        /// <summary>
        /// 第1台称的工单号码
        /// </summary>
        public static int CurrentBatch_1 = 0;
        /// <summary>
        /// Pairs with CurrentBatch_1 above; the same batch and work-order pairing repeats for
        /// scales 2 to 8.
        /// </summary>
        public static string CurrentWorkOrderNo_1 = "";
        /// <summary>
        /// 第2台称的工单号码
        /// </summary>
        public static int CurrentBatch_2 = 0;
        public static string CurrentWorkOrderNo_2 = "";
        /// <summary>
        /// 第3台称的工单号码
        /// </summary>
        public static int CurrentBatch_3 = 0;
        public static string CurrentWorkOrderNo_3 = "";
        /// <summary>
        /// 第4台称的工单号码
        /// </summary>
        public static int CurrentBatch_4 = 0;
        public static string CurrentWorkOrderNo_4 = "";
        /// <summary>
        /// 第5台称的工单号码
        /// </summary>
        public static int CurrentBatch_5 = 0;
        public static string CurrentWorkOrderNo_5 = "";
        /// <summary>
        /// 第6台称的工单号码
        /// </summary>
        public static int CurrentBatch_6 = 0;
        public static string CurrentWorkOrderNo_6 = "";
        /// <summary>
        /// 第7台称的工单号码
        /// </summary>
        public static int CurrentBatch_7 = 0;
        public static string CurrentWorkOrderNo_7 = "";
        /// <summary>
        /// 第8台称的工单号码
        /// </summary>
        public static int CurrentBatch_8 = 0;
        public static string CurrentWorkOrderNo_8 = "";

        public delegate void UpdateWorkOrderBatchSWSEventArgs(string MachineID, string WorkOrderNo, int Batch, bool isComplete);
        /// <summary>
        /// Null until a handler is assigned; UpdateWorkOrderBatch_SWS is the only shown caller and
        /// skips the call when it is null.
        /// </summary>
        public static UpdateWorkOrderBatchSWSEventArgs UpdateWorkOrderBatchSWS;
        /// <summary>
        /// Acts only on the first command in MicroScale.listWorkCommandModels, and only when its
        /// work order matches and the reported Batch is not below its CurrentBatch. Returns true
        /// only then, and false on an empty list, another work order, a lower batch or a logged
        /// exception.
        /// </summary>
        public static bool UpdateWorkOrderBatch(string WorkOrderNo, int Batch, bool isComplete)
        {
            bool flag = false;
            try
            {
                if (MicroScale.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScale.listWorkCommandModels[0].WorkOrderNo)
                    {
                        if (MicroScale.listWorkCommandModels[0].CurrentBatch <= Batch)
                        {
                            // A reported batch below the stored Batch keeps the caller's
                            // isComplete, while reaching or passing it forces completion. Example:
                            // with stored Batch 5, reporting 3 with false leaves the command
                            // incomplete, and reporting 5 marks it complete.
                            if (MicroScale.listWorkCommandModels[0].Batch > Batch)
                            {
                                MicroScale.listWorkCommandModels[0].isComplete = isComplete;
                            }
                            else
                            {
                                MicroScale.listWorkCommandModels[0].isComplete = true;
                            }
                            // The stored Batch is overwritten with the reported value, so after
                            // reporting 3 against 5 the next comparison is against 3.
                            MicroScale.listWorkCommandModels[0].Batch = Batch;
                            // Every scheduling entry with the same work order, not just the first,
                            // receives the new batch and the head command's completion state.
                            for (int i = 0; i < MicroScale.qScaleSchedulingModels.Count; i++)
                            {
                                if (MicroScale.qScaleSchedulingModels.ElementAt(i).WorkOrderNo == WorkOrderNo)
                                {
                                    MicroScale.qScaleSchedulingModels.ElementAt(i).Batch = Batch;
                                    MicroScale.qScaleSchedulingModels.ElementAt(i).isComplete = MicroScale.listWorkCommandModels[0].isComplete;
                                }
                            }
                            flag = true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Command);
            }
            return flag;
        }

        public static void UpdateWorkOrderBatch_SWS(string MachineID, string WorkOrderNo, int Batch, bool isComplete)
        {
            if (UpdateWorkOrderBatchSWS != null)
                UpdateWorkOrderBatchSWS(MachineID, WorkOrderNo, Batch, isComplete);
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
                // Only barrels 1 to 20 are accepted; anything else returns an empty string without
                // touching the collections.
                if (BarrelNo > 20 || BarrelNo <= 0)
                    return "";
                // Two barrels share a feeding port. Barrel 7 gives 7/2 = 3.5, rounded up to port
                // 4, and barrels 19 and 20 both give port 10.
                int feedingPort = (int)Math.Ceiling((double)BarrelNo / 2);

                if (MicroScale.qScaleSchedulingModels.Count >= feedingPort)
                {
                    if (MicroScale.ScaleIndex.Count() > feedingPort - 1)
                    {
                        // The port is mapped through ScaleIndex to a position in the scheduling
                        // collection. If that position is past its end, ElementAt throws and the
                        // catch returns an empty string.
                        return MicroScale.qScaleSchedulingModels.ElementAt(MicroScale.ScaleIndex[feedingPort - 1]).WorkOrderNo;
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
                if (MicroScale.listWorkCommandModels.Count > 0)
                {
                    if (WorkOrderNo == MicroScale.listWorkCommandModels[0].WorkOrderNo)
                    {
                        // Only sets the flag on the head command when the work order matches;
                        // other commands and non-matching calls change nothing.
                        MicroScale.listWorkCommandModels[0].UpdateFormula = true;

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
