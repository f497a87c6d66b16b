/*
 * Turns one batch of PLC alarm bits, keyed by address text, into boolean flags on the shared
 * SystemClass.RealTimeValue.MachineAlarm object. UpdateData passes in the cached values of the
 * TotalAlarm device with FpAlarm as the sender, so this runs on whatever thread calls UpdateData.
 * Each address in the fixed switch owns exactly one flag, grouped into indexed runs and single
 * named alarms. Every assignment takes effect at once, not at the end of the batch, so a reader
 * can see a mix of old and new flags while the loop runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.ServiceProcess;
using System.Windows.Threading;
using System.Windows.Automation;

using System.Management;

using AutoScale.Business.Common;
using AutoScale.Model;
using AutoScale.BLL;

using AutoScale.Business.PropertyUI;

using Common;
using DeviceService;
using Melvirix.MicroScale;
using CustomControl;

using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
    /// <summary> 
    /// 手自动称量界面
    /// </summary>
    public partial class MicroScale : UserControl
    {
        #region 报警事件
        /// <summary>
        /// 报警信息通知
        /// </summary>
        private void FpAlarm_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Any exception from a single entry is logged and the rest of that batch is skipped.
            // Flags already written earlier in the same batch keep their new values, so the alarm
            // state can be left partly updated until the next read arrives.
            try
            {
                // Only the keys present in this batch are touched. A flag whose address is absent
                // keeps its previous value rather than being cleared, so a partial read never
                // resets alarms it did not report.
                foreach (string key in pointValue.Keys)
                {

                    // Keys are matched exactly and case-sensitively against the address strings.
                    // An address with a different spelling, padding or case falls through with no
                    // effect, as does any address not listed here.
                    switch (key)
                    {
                        // The conversion rule used throughout: a flag is set only when the value
                        // text is exactly "1". Any other text, including "0", "", " 1" or "true",
                        // clears the flag. A null value throws on ToString and ends the batch
                        // through the catch below.
                        case "M0801": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // A Dictionary holds each key once, so each flag is written at most once
                        // per call. The order in which flags change follows the dictionary's
                        // enumeration order, not address order.
                        case "M0802": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0803": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0804": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0805": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0806": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0807": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0808": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0809": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0810": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0811": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_11 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0812": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_12 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // Worked example: a batch of {"M0813": "1", "M0814": "0"} sets
                        // MeteringTimeout_NO_13 and clears MeteringTimeout_NO_14, while
                        // MeteringTimeout_NO_15 and every other flag keep their earlier values.
                        case "M0813": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_13 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0814": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_14 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0815": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_15 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0816": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_16 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0817": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_17 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0818": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_18 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0819": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_19 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0820": SystemClass.RealTimeValue.MachineAlarm.MeteringTimeout_NO_20 = pointValue[key].ToString() == "1" ? true : false;
                            break;

                        // The tolerance group continues the numbering from the timeout group.
                        // M0821 maps to MeteringOverproof_NO_1 and M0840 to _NO_20, so the address
                        // is 820 plus the index.
                        case "M0821": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0822": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0823": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0824": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0825": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0826": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0827": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0828": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0829": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // Value "1" at M0830 sets MeteringOverproof_NO_10, and the same value at
                        // M0810 sets MeteringTimeout_NO_10. The two groups share index numbers but
                        // never addresses.
                        case "M0830": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0831": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_11 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0832": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_12 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0833": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_13 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0834": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_14 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0835": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_15 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0836": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_16 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0837": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_17 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0838": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_18 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0839": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_19 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0840": SystemClass.RealTimeValue.MachineAlarm.MeteringOverproof_NO_20 = pointValue[key].ToString() == "1" ? true : false;
                            break;

                        // This group has only ten entries, M0841 to M0850, mapped to
                        // WeightCheckingOverproof_NO_1 to _NO_10. The address is 840 plus the
                        // index.
                        case "M0841": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0842": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0843": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0844": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // The weight-check group stops at _NO_10 here, and the next address,
                        // M0851, already belongs to the motor group.
                        case "M0845": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0846": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0847": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0848": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0849": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0850": SystemClass.RealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;

                        // M0851 to M0860 map to MotorOverload_NO_1 to _NO_10. The separate single
                        // MotorOverload flag is set from M0865, not from this range.
                        case "M0851": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0852": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0853": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0854": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0855": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0856": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0857": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0858": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0859": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0860": SystemClass.RealTimeValue.MachineAlarm.MotorOverload_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;

                        // From M0861 to M0870 each address drives one distinct named flag, so
                        // these ten cases follow no index pattern. Each pairing has to be kept
                        // exactly as written when addresses are moved.
                        case "M0861": SystemClass.RealTimeValue.MachineAlarm.EmergencyStop = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0862": SystemClass.RealTimeValue.MachineAlarm.AbnormalLifting = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0863": SystemClass.RealTimeValue.MachineAlarm.TotalWeightOverproof = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // This flag comes from a PLC memory bit in the alarm read. It is separate
                        // from ConnectionState.PLCState, which the loop-back poll sets.
                        case "M0864": SystemClass.RealTimeValue.MachineAlarm.PLC_Communication_PLC = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0865": SystemClass.RealTimeValue.MachineAlarm.MotorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0866": SystemClass.RealTimeValue.MachineAlarm.BarrelInsufficient = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0867": SystemClass.RealTimeValue.MachineAlarm.BarrelDischarge = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0868": SystemClass.RealTimeValue.MachineAlarm.DeliveryLocation = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0869": SystemClass.RealTimeValue.MachineAlarm.ManualIllegal = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0870": SystemClass.RealTimeValue.MachineAlarm.FailureBarrel = pointValue[key].ToString() == "1" ? true : false;
                            break;

                        // M0871 to M0880 map to Abnormal_NO_1 to _NO_10. M0881 to M0884 that
                        // follow are single named flags again.
                        case "M0871": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0872": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0873": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0874": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // The Abnormal flags follow 870 plus the index, so M0875 sets
                        // Abnormal_NO_5.
                        case "M0875": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0876": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0877": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0878": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0879": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0880": SystemClass.RealTimeValue.MachineAlarm.Abnormal_NO_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0881": SystemClass.RealTimeValue.MachineAlarm.ConveyorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0882": SystemClass.RealTimeValue.MachineAlarm.RollerConveyorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0883": SystemClass.RealTimeValue.MachineAlarm.AbnormalRollerConveyorOverload = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0884": SystemClass.RealTimeValue.MachineAlarm.TroubleshootingPushRodCylinder = pointValue[key].ToString() == "1" ? true : false;
                            break;

                        // M0885 to M0894 map to StableTimeOut_1 to _10, so the address is 884 plus
                        // the index. This group does not follow the ten-per-block pattern of the
                        // groups above.
                        case "M0885": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_1 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0886": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_2 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0887": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_3 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0888": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_4 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0889": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_5 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // For example, M0890 is 884 plus 6 and sets StableTimeOut_6.
                        case "M0890": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_6 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0891": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_7 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0892": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_8 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0893": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_9 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        case "M0894": SystemClass.RealTimeValue.MachineAlarm.StableTimeOut_10 = pointValue[key].ToString() == "1" ? true : false;
                            break;
                        // StackingTimeout sits well outside the M0801 to M0894 run. A batch must
                        // include M0945 for this flag to change at all.
                        case "M0945": SystemClass.RealTimeValue.MachineAlarm.StackingTimeout = pointValue[key].ToString() == "1" ? true : false;
                            // A break only leaves the switch, and the foreach then moves on to the
                            // next key of the batch.
                            break;
                    }
                }
            }
            catch (Exception Exp)
            {
                // Failures are only written to the log and are not passed on to the caller. The
                // raising reader therefore sees no error, and the alarm state simply stays as it
                // was for the rest of that batch.
                Log.GetIns().WriteErrorLog(Exp, Log.LogType.操作记录);
            }
        }
        #endregion
    }
}
