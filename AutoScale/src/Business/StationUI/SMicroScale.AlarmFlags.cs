/*
 * Turns a batch of controller point readings into the station's alarm state. Each entry in the
 * incoming dictionary is keyed by a point address such as M0801 and carries its reading as text.
 * The single handler walks the keys and uses one large switch to pick the matching flag on
 * MachineAlarm. It sets that flag true exactly when the reading is "1". Keys with no case are
 * skipped, and flags whose keys are absent keep their previous value, so the alarm object carries
 * state across calls instead of being reset. Any exception ends the batch and goes to the shared
 * error log rather than to the caller.
 */
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.PropertyUI;
using AutoScale.Model;
using AutoScale.Business.Common;
using System.Linq.Expressions;
using System.Windows.Controls.Primitives;

using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
    public partial class SMicroScale : UserControl
    {
        /// <summary>
        /// Handles one batch of readings; sender is never read. The only result is side effects on
        /// the MachineAlarm flags, so anything that shows alarms must read those flags after this
        /// returns. A batch may hold any subset of points: an empty dictionary changes nothing, and
        /// one holding only M0861 updates just the EmergencyStop flag.
        /// </summary>
        private void FpAlarm_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The try wraps the whole loop, not each key. A failure on one entry abandons every
            // entry not yet visited, while the flags already written stay written. A null
            // dictionary also ends up in the catch, because reading Keys on it throws before any
            // flag is touched.
            try
            {
                // Dictionary keys are unique, so each point is applied at most once per call.
                // Every case writes a different flag, so visiting order does not matter in normal
                // runs. When an exception stops the loop part-way, though, the subset already
                // applied depends on the dictionary's enumeration order.
                foreach (var point in pointValue.Keys)
                {
                    // Matching is exact and case-sensitive on the whole string, so "m0801" or
                    // "M801" have no effect. So does any address outside the listed set, because
                    // the switch has no default branch.
                    switch (point)
                    {
                        #region M08/M09 alarms

                        // Metering timeouts for twelve positions sit at the contiguous addresses
                        // M0801 to M0812, so M0807 sets MeteringTimeout_NO_7. Each case compares
                        // the text to "1": "1" gives true, while "0", "", "true" or "1 " all give
                        // false. ToString on a string returns the same text, but a null value
                        // throws, and the catch below turns that into a log entry that ends the
                        // batch.
                        case "M0801":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0802":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0803":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0804":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0805":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0806":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0807":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0808":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0809":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0810":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0811":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0812":
                            SRealTimeValue.MachineAlarm.MeteringTimeout_NO_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Overproof flags for the same twelve positions follow at M0821 to M0832,
                        // twenty above the timeout block. Position n sits at M08 plus (20 + n), so
                        // M0825 drives MeteringOverproof_NO_5.
                        case "M0821":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0822":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0823":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0824":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0825":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0826":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0827":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0828":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0829":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0830":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0831":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0832":
                            SRealTimeValue.MachineAlarm.MeteringOverproof_NO_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Weight-checking overproof uses M0841 to M0850 for positions 1 to 10
                        // only. Positions 11 and 12 are not at M0851 and M0852, which belong to
                        // the motor-overload block, but at M0906 and M0907 further down.
                        case "M0841":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0842":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0843":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0844":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0845":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0846":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0847":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0848":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0849":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0850":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Positions 11 and 12 of this group are read from the M09 range. Adding
                        // another position here needs a new address, because the next M08 numbers
                        // are already used by motor overload.
                        case "M0906":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0907":
                            SRealTimeValue.MachineAlarm.WeightCheckingOverproof_NO_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Motor overload for positions 1 to 10 is M0851 to M0860, with positions
                        // 11 and 12 at M0908 and M0909, the same split as weight checking. This
                        // per-position group is separate from the single MotorOverload flag set
                        // from M0865.
                        case "M0851":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0852":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0853":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0854":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0855":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0856":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0857":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0858":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0859":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0860":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0908":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0909":
                            SRealTimeValue.MachineAlarm.MotorOverload_NO_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // M0861 to M0870 are station-wide alarms with one flag each, not one per
                        // position. Each flag follows its reading alone, so a "0" in a later batch
                        // clears it; nothing here latches an alarm once raised.
                        case "M0861":
                            SRealTimeValue.MachineAlarm.EmergencyStop = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0862":
                            SRealTimeValue.MachineAlarm.AbnormalLifting = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0863":
                            SRealTimeValue.MachineAlarm.TotalWeightOverproof = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // This flag is driven by a point in the same batch, so it shows only what
                        // that point reports. If no batch arrives, the flag keeps its old value
                        // rather than changing.
                        case "M0864":
                            SRealTimeValue.MachineAlarm.PLC_Communication_PLC = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Station-wide motor overload, separate from the twelve per-position
                        // MotorOverload_NO flags set above.
                        case "M0865":
                            SRealTimeValue.MachineAlarm.MotorOverload = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0866":
                            SRealTimeValue.MachineAlarm.BarrelInsufficient = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0867":
                            SRealTimeValue.MachineAlarm.BarrelDischarge = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0868":
                            SRealTimeValue.MachineAlarm.DeliveryLocation = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0869":
                            SRealTimeValue.MachineAlarm.ManualIllegal = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0870":
                            SRealTimeValue.MachineAlarm.FailureBarrel = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Abnormal flags for positions 1 to 10 use M0871 to M0880, and positions
                        // 11 and 12 follow at M0910 and M0911. This is the third per-position
                        // group whose last two positions move into the M09 range.
                        case "M0871":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0872":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0873":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0874":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0875":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0876":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0877":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0878":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0879":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0880":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0910":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0911":
                            SRealTimeValue.MachineAlarm.Abnormal_NO_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // M0881 to M0884 are single conveyor and cylinder alarms placed between
                        // the abnormal and stable-time-out blocks.
                        case "M0881":
                            SRealTimeValue.MachineAlarm.ConveyorOverload = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0882":
                            SRealTimeValue.MachineAlarm.RollerConveyorOverload = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0883":
                            SRealTimeValue.MachineAlarm.AbnormalRollerConveyorOverload = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0884":
                            SRealTimeValue.MachineAlarm.TroubleshootingPushRodCylinder = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Stable-time-out flags for all twelve positions are contiguous at M0885
                        // to M0896, position n at 884 plus n, so M0890 is StableTimeOut_6. Unlike
                        // the weight-checking, motor-overload and abnormal groups, none of these
                        // moves into M09.
                        case "M0885":
                            SRealTimeValue.MachineAlarm.StableTimeOut_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0886":
                            SRealTimeValue.MachineAlarm.StableTimeOut_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0887":
                            SRealTimeValue.MachineAlarm.StableTimeOut_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0888":
                            SRealTimeValue.MachineAlarm.StableTimeOut_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0889":
                            SRealTimeValue.MachineAlarm.StableTimeOut_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0890":
                            SRealTimeValue.MachineAlarm.StableTimeOut_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0891":
                            SRealTimeValue.MachineAlarm.StableTimeOut_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0892":
                            SRealTimeValue.MachineAlarm.StableTimeOut_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0893":
                            SRealTimeValue.MachineAlarm.StableTimeOut_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0894":
                            SRealTimeValue.MachineAlarm.StableTimeOut_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0895":
                            SRealTimeValue.MachineAlarm.StableTimeOut_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0896":
                            SRealTimeValue.MachineAlarm.StableTimeOut_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;

                        // M0950 and M0945 are the two single flags in the M09 range; the rest of
                        // that range holds per-position entries. This flag is set from its reading
                        // exactly like every other case.
                        case "M0950":
                            SRealTimeValue.MachineAlarm.PCAlarm = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // Below-low-level flags use M0921 to M0932 contiguously, position n at 920
                        // plus n, so M0932 is BelowLowLevel_12. The M09 addresses in this handler
                        // (0906 to 0911, 0921 to 0932, 0945 and 0950) do not overlap, so no single
                        // reading sets two flags.
                        case "M0921":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_1 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0922":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_2 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0923":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_3 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0924":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_4 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0925":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_5 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0926":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_6 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0927":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_7 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0928":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_8 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0929":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_9 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0930":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_10 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0931":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_11 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        case "M0932":
                            SRealTimeValue.MachineAlarm.BelowLowLevel_12 = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                        // After M0945, any unlisted address is ignored, including the gaps M0813
                        // to M0820 and M0897 to M0905. Such keys leave all flags as they were.
                        case "M0945":
                            // This case writes through RealTimeValue, reached by the SystemClass
                            // alias, instead of through SRealTimeValue. Code that reads
                            // StackingTimeout has to look at that object.
                            SystemClass.RealTimeValue.MachineAlarm.StackingTimeout = ((pointValue[point].ToString() == "1") ? true : false);
                            break;
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed, so the caller never sees a failure. The only
                // trace of a failed batch, or of the part left unapplied, is this log entry.
                // Nothing records the failure, so the next batch sets its flags normally.
                global::Common.Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
