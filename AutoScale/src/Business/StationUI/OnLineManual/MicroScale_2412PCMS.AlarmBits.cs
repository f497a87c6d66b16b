/*
 * Turns one batch of PLC point readings into alarm flags for this scale station. The
 * ReadSeriesDataComplete handler receives a dictionary that maps a point address to its reported
 * text and walks every key. A switch sends each known address to one boolean field on the shared
 * SystemClass.RealTimeValue_2412MS.MachineAlarm object, except one address, which is written to
 * SystemClass.RealTimeValue.MachineAlarm instead. A flag becomes true only when the reported text
 * is exactly "1". Addresses missing from a batch leave their flags as they were, and any exception
 * stops the walk and is written to the error log.
 */
using PCManualScale;
using System;
using SystemClass = AutoScale.Business.Common.SystemClass;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using AutoScale.Model;
using Microsoft.Win32;
using AutoScale.Business.Common;
using System.Media;
using AutoScale.BLL;
using Common;
using CustomControl;
using System.ServiceProcess;
using AutoScale.Business.PropertyUI;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// MicroScale_2412PCMS.xaml 的交互逻辑
    /// </summary>
    public partial class MicroScale_2412PCMS : UserControl
    {
        /// <summary>
        /// 批量读取报警状态。
        /// </summary>
        /// <param name="sender">发送者。</param>
        /// <param name="pointValue">返回值集合。</param>
        private void FpAlarm_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // The whole walk sits in one try block, so a failure on any key ends processing of the
            // batch. Flags already assigned earlier in the loop keep their new values, and later
            // keys in that batch are never applied. A null dictionary also ends up in the catch,
            // because reading Keys throws before any flag changes.
            try
            {
                // Each key maps to at most one field, and a dictionary cannot hold the same key
                // twice, so the order in which the dictionary enumerates its keys does not affect
                // the final flag values. A batch with zero entries changes nothing.
                foreach (string key in pointValue.Keys)
                {
                    // The C# string switch compares the key ordinally and case-sensitively against
                    // the literal addresses. A key such as "m0801", "M801" or one with surrounding
                    // spaces matches no case and drops through to the default branch.
                    switch (key)
                    {
                        // Metering timeout channels 1 to 20 sit at consecutive addresses, with
                        // channel n at address 800 plus n written with four digits. So "M0807"
                        // sets MeteringTimeout_NO_7 and "M0820" sets MeteringTimeout_NO_20.
                        case "M0801":
                            // Comparison with "1" is the only test applied, so "0", an empty
                            // string, "true", " 1" or any other text all give false. A null value
                            // also gives false, because C# string equality accepts null without
                            // throwing. The same rule holds for every case below.
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_1 = pointValue[key] == "1";
                            break;
                        case "M0802":
                            // Each case ends with break because C# does not allow a non-empty case
                            // to fall through into the next. Removing a break causes a compile
                            // error, not a silent fall through into the following flag.
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_2 = pointValue[key] == "1";
                            break;
                        case "M0803":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_3 = pointValue[key] == "1";
                            break;
                        case "M0804":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_4 = pointValue[key] == "1";
                            break;
                        case "M0805":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_5 = pointValue[key] == "1";
                            break;
                        case "M0806":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_6 = pointValue[key] == "1";
                            break;
                        case "M0807":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_7 = pointValue[key] == "1";
                            break;
                        case "M0808":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_8 = pointValue[key] == "1";
                            break;
                        case "M0809":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_9 = pointValue[key] == "1";
                            break;
                        case "M0810":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_10 = pointValue[key] == "1";
                            break;
                        case "M0811":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_11 = pointValue[key] == "1";
                            break;
                        case "M0812":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_12 = pointValue[key] == "1";
                            break;
                        case "M0813":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_13 = pointValue[key] == "1";
                            break;
                        case "M0814":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_14 = pointValue[key] == "1";
                            break;
                        case "M0815":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_15 = pointValue[key] == "1";
                            break;
                        case "M0816":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_16 = pointValue[key] == "1";
                            break;
                        case "M0817":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_17 = pointValue[key] == "1";
                            break;
                        case "M0818":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_18 = pointValue[key] == "1";
                            break;
                        case "M0819":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_19 = pointValue[key] == "1";
                            break;
                        case "M0820":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_20 = pointValue[key] == "1";
                            break;
                        // Metering timeout channels 21 to 24 continue in a separate block that
                        // starts at M0897, with channel n at M0897 plus (n - 21). For n = 23 that
                        // gives M0899, which matches the case two steps below.
                        case "M0897":
                            // In this case the number in the field name no longer follows the
                            // address. NO_21 reads M0897, whereas M0821 belongs to
                            // MeteringOverproof_NO_1.
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_21 = pointValue[key] == "1";
                            break;
                        case "M0898":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_22 = pointValue[key] == "1";
                            break;
                        case "M0899":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_23 = pointValue[key] == "1";
                            break;
                        case "M0900":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringTimeout_NO_24 = pointValue[key] == "1";
                            break;
                        // Metering overproof channels 1 to 20 come directly after the timeout
                        // block, with channel n at M0820 plus n. So "M0821" sets
                        // MeteringOverproof_NO_1 and "M0835" sets MeteringOverproof_NO_15.
                        case "M0821":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_1 = pointValue[key] == "1";
                            break;
                        case "M0822":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_2 = pointValue[key] == "1";
                            break;
                        case "M0823":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_3 = pointValue[key] == "1";
                            break;
                        case "M0824":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_4 = pointValue[key] == "1";
                            break;
                        case "M0825":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_5 = pointValue[key] == "1";
                            break;
                        case "M0826":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_6 = pointValue[key] == "1";
                            break;
                        case "M0827":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_7 = pointValue[key] == "1";
                            break;
                        case "M0828":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_8 = pointValue[key] == "1";
                            break;
                        case "M0829":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_9 = pointValue[key] == "1";
                            break;
                        case "M0830":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_10 = pointValue[key] == "1";
                            break;
                        case "M0831":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_11 = pointValue[key] == "1";
                            break;
                        case "M0832":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_12 = pointValue[key] == "1";
                            break;
                        case "M0833":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_13 = pointValue[key] == "1";
                            break;
                        case "M0834":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_14 = pointValue[key] == "1";
                            break;
                        case "M0835":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_15 = pointValue[key] == "1";
                            break;
                        case "M0836":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_16 = pointValue[key] == "1";
                            break;
                        case "M0837":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_17 = pointValue[key] == "1";
                            break;
                        case "M0838":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_18 = pointValue[key] == "1";
                            break;
                        case "M0839":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_19 = pointValue[key] == "1";
                            break;
                        case "M0840":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_20 = pointValue[key] == "1";
                            break;
                        // Overproof channels 21 to 24 sit at M0901 to M0904, directly after the
                        // last timeout address M0900, with channel n at M0880 plus n. So n = 22
                        // maps to M0902. Address M0905 has no case and goes to the default branch.
                        case "M0901":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_21 = pointValue[key] == "1";
                            break;
                        case "M0902":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_22 = pointValue[key] == "1";
                            break;
                        case "M0903":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_23 = pointValue[key] == "1";
                            break;
                        case "M0904":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MeteringOverproof_NO_24 = pointValue[key] == "1";
                            break;
                        // Weight checking channels 1 to 10 use M0841 to M0850, with channel n at
                        // M0840 plus n. This group has twelve channels rather than twenty-four, so
                        // it ends with channel 12.
                        case "M0841":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_1 = pointValue[key] == "1";
                            break;
                        case "M0842":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_2 = pointValue[key] == "1";
                            break;
                        case "M0843":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_3 = pointValue[key] == "1";
                            break;
                        case "M0844":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_4 = pointValue[key] == "1";
                            break;
                        case "M0845":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_5 = pointValue[key] == "1";
                            break;
                        case "M0846":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_6 = pointValue[key] == "1";
                            break;
                        case "M0847":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_7 = pointValue[key] == "1";
                            break;
                        case "M0848":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_8 = pointValue[key] == "1";
                            break;
                        case "M0849":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_9 = pointValue[key] == "1";
                            break;
                        case "M0850":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_10 = pointValue[key] == "1";
                            break;
                        // Weight checking channels 11 and 12 move to M0906 and M0907, so channel n
                        // here is at M0895 plus n. For example, channel 11 reads M0906.
                        case "M0906":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_11 = pointValue[key] == "1";
                            break;
                        case "M0907":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.WeightCheckingOverproof_NO_12 = pointValue[key] == "1";
                            break;
                        // Motor overload channels 1 to 10 use M0851 to M0860, with channel n at
                        // M0850 plus n. For example, M0853 sets MotorOverload_NO_3.
                        case "M0851":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_1 = pointValue[key] == "1";
                            break;
                        case "M0852":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_2 = pointValue[key] == "1";
                            break;
                        case "M0853":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_3 = pointValue[key] == "1";
                            break;
                        case "M0854":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_4 = pointValue[key] == "1";
                            break;
                        case "M0855":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_5 = pointValue[key] == "1";
                            break;
                        case "M0856":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_6 = pointValue[key] == "1";
                            break;
                        case "M0857":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_7 = pointValue[key] == "1";
                            break;
                        case "M0858":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_8 = pointValue[key] == "1";
                            break;
                        case "M0859":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_9 = pointValue[key] == "1";
                            break;
                        case "M0860":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_10 = pointValue[key] == "1";
                            break;
                        // Motor overload channels 11 and 12 continue at M0908 and M0909, directly
                        // after the weight checking extension, with channel n at M0897 plus n.
                        case "M0908":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_11 = pointValue[key] == "1";
                            break;
                        case "M0909":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload_NO_12 = pointValue[key] == "1";
                            break;
                        // Addresses M0861 to M0870 each drive one flag that has no channel number.
                        // Each flag is set from its own single address using the same exact "1"
                        // test.
                        case "M0861":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.EmergencyStop = pointValue[key] == "1";
                            break;
                        case "M0862":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.AbnormalLifting = pointValue[key] == "1";
                            break;
                        case "M0863":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.TotalWeightOverproof = pointValue[key] == "1";
                            break;
                        case "M0864":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.PLC_Communication_PLC = pointValue[key] == "1";
                            break;
                        case "M0865":
                            // This un-numbered MotorOverload field is separate from the
                            // MotorOverload_NO_1 to MotorOverload_NO_12 flags set above. Setting
                            // it here leaves those twelve unchanged, and they leave it unchanged.
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.MotorOverload = pointValue[key] == "1";
                            break;
                        case "M0866":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.BarrelInsufficient = pointValue[key] == "1";
                            break;
                        case "M0867":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.BarrelDischarge = pointValue[key] == "1";
                            break;
                        case "M0868":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.DeliveryLocation = pointValue[key] == "1";
                            break;
                        case "M0869":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ManualIllegal = pointValue[key] == "1";
                            break;
                        case "M0870":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.FailureBarrel = pointValue[key] == "1";
                            break;
                        // Abnormal channels 1 to 10 use M0871 to M0880, with channel n at M0870
                        // plus n. For example, M0876 sets Abnormal_NO_6.
                        case "M0871":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_1 = pointValue[key] == "1";
                            break;
                        case "M0872":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_2 = pointValue[key] == "1";
                            break;
                        case "M0873":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_3 = pointValue[key] == "1";
                            break;
                        case "M0874":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_4 = pointValue[key] == "1";
                            break;
                        case "M0875":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_5 = pointValue[key] == "1";
                            break;
                        case "M0876":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_6 = pointValue[key] == "1";
                            break;
                        case "M0877":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_7 = pointValue[key] == "1";
                            break;
                        case "M0878":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_8 = pointValue[key] == "1";
                            break;
                        case "M0879":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_9 = pointValue[key] == "1";
                            break;
                        case "M0880":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_10 = pointValue[key] == "1";
                            break;
                        // Abnormal channels 11 and 12 sit at M0910 and M0911, after the motor
                        // overload extension, with channel n at M0899 plus n. So channel 12 reads
                        // M0911.
                        case "M0910":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_11 = pointValue[key] == "1";
                            break;
                        case "M0911":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.Abnormal_NO_12 = pointValue[key] == "1";
                            break;
                        // M0881 to M0884 fill the space between the abnormal block and the stable
                        // timeout block with four single flags, each read from one address.
                        case "M0881":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.ConveyorOverload = pointValue[key] == "1";
                            break;
                        case "M0882":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.RollerConveyorOverload = pointValue[key] == "1";
                            break;
                        case "M0883":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.AbnormalRollerConveyorOverload = pointValue[key] == "1";
                            break;
                        case "M0884":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.TroubleshootingPushRodCylinder = pointValue[key] == "1";
                            break;
                        // Stable timeout channels 1 to 12 take the twelve addresses M0885 to M0896
                        // in one run without a split, with channel n at M0884 plus n. So "M0890"
                        // sets StableTimeOut_6. The next address, M0897, belongs to the metering
                        // timeout extension above.
                        case "M0885":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_1 = pointValue[key] == "1";
                            break;
                        case "M0886":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_2 = pointValue[key] == "1";
                            break;
                        case "M0887":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_3 = pointValue[key] == "1";
                            break;
                        case "M0888":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_4 = pointValue[key] == "1";
                            break;
                        case "M0889":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_5 = pointValue[key] == "1";
                            break;
                        case "M0890":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_6 = pointValue[key] == "1";
                            break;
                        case "M0891":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_7 = pointValue[key] == "1";
                            break;
                        case "M0892":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_8 = pointValue[key] == "1";
                            break;
                        case "M0893":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_9 = pointValue[key] == "1";
                            break;
                        case "M0894":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_10 = pointValue[key] == "1";
                            break;
                        case "M0895":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_11 = pointValue[key] == "1";
                            break;
                        case "M0896":
                            SystemClass.RealTimeValue_2412MS.MachineAlarm.StableTimeOut_12 = pointValue[key] == "1";
                            break;
                        // This is the only case that writes to
                        // SystemClass.RealTimeValue.MachineAlarm instead of
                        // SystemClass.RealTimeValue_2412MS.MachineAlarm. Code that reads
                        // StackingTimeout therefore has to look at that object, not at the one
                        // that holds every other flag set in this handler.
                        case "M0945":
                            SystemClass.RealTimeValue.MachineAlarm.StackingTimeout = pointValue[key] == "1";
                            break;
                        // Any address not listed above, such as M0905 or M0912, is skipped without
                        // changing any flag. A batch can therefore carry extra points, and this
                        // handler passes over them.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is written to the error log with the 展示层 log type and then
                // swallowed, so the caller of this handler never sees it. No flag is reset here,
                // so flags keep whatever values they held when the exception was thrown.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.展示层);
            }
        }

    }
}
