/*
 * Translates one batch of read point values, keyed by names such as M0801, into boolean alarm
 * flags on the shared SystemClass.RealTimeValue_2412.MachineAlarm object, as one part of the
 * MicroScale_2412 partial user control. The single handler walks every key of the incoming
 * dictionary and matches it by exact string comparison against a fixed table of case labels. It
 * sets the matching property to true when the value is exactly "1" and to false otherwise. Keys
 * without a case are skipped, so a partial batch updates only the flags it carries and leaves the
 * others as they were. Any exception ends the pass early and goes to the error log instead of
 * reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using AutoScale.Business.Common;
using Log = global::Common.Log;
using SystemClass = AutoScale.Business.Common.SystemClass;

namespace AutoScale.Business.StationUI
{
    public partial class MicroScale_2412 : UserControl, IComponentConnector
    {
        /// <summary>
        /// Handles one completed batch, where pointValue maps point names to their read values as
        /// strings. The method returns nothing, and its only effect is to write flags on shared
        /// static state. Each flag changes as soon as its case runs, not all together at the end of
        /// the loop. A null dictionary throws at pointValue.Keys and lands in the catch below, so
        /// nothing is written. An empty dictionary leaves every flag untouched.
        /// </summary>
        private void FpAlarm_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // One try wraps the whole loop, so a failure on any key stops the pass. Flags already
            // set by earlier keys keep their new values, and the remaining keys of this batch are
            // not applied at all.
            try
            {
                // Enumerates the key collection explicitly and disposes the enumerator through
                // using; each value is then fetched with the indexer. Dictionary enumeration order
                // is not defined. Every handled key writes a different property, and dictionary
                // keys are unique, so each property is written at most once per call. The order
                // therefore does not change the final state.
                using (Dictionary<string, string>.KeyCollection.Enumerator enumerator = pointValue.Keys.GetEnumerator())
                {
                    // MoveNext returns false after the last key, which ends the loop; for an empty
                    // dictionary it returns false on the first call.
                    while (enumerator.MoveNext())
                    {
                        // A C# switch on a string uses ordinal, case-sensitive equality, so
                        // "m0801" or "M0801 " with a trailing space matches no case. There is no
                        // default branch. Keys that match no label fall straight through and are
                        // ignored without error, which lets the batch carry points this method
                        // does not handle.
                        switch (enumerator.Current)
                        {
                        // Every case converts its value the same way: the string must equal "1"
                        // exactly to give true. For example, "1" sets the flag, while "0", "",
                        // "true" or " 1" all clear it.
                        case "M0801":
                            // The indexer lookup cannot miss, because the key came from the same
                            // dictionary. If the value stored for a key is null, the ToString call
                            // throws NullReferenceException. The catch then logs it, and the keys
                            // after it are not processed.
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_1 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0802":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_2 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0803":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_3 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0804":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_4 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0805":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_5 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0806":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_6 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0807":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_7 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0808":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_8 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0809":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_9 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // With M0810 the timeout indexes still equal the key number minus 800, a
                        // rule that holds up to M0820 and then stops.
                        case "M0810":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_10 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0811":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_11 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0812":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_12 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0813":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_13 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0814":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_14 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0815":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_15 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0816":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_16 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0817":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_17 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0818":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_18 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0819":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_19 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0820":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_20 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Metering timeout indexes do not sit in one contiguous key range. M0801
                        // to M0820 give indexes 1 to 20, and numbering then resumes at M0897 for
                        // indexes 21 to 24. For example, M0899 sets MeteringTimeout_NO_23, because
                        // 899 minus 876 is 23.
                        case "M0897":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_21 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0898":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_22 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0899":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_23 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0900":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringTimeout_NO_24 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Metering overproof flags use the same split layout. M0821 to M0840 map
                        // to indexes 1 to 20, so M0830 sets MeteringOverproof_NO_10, because 830
                        // minus 820 is 10.
                        case "M0821":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_1 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0822":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_2 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0823":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_3 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0824":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_4 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0825":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_5 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0826":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_6 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0827":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_7 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0828":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_8 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0829":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_9 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0830":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_10 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0831":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_11 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0832":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_12 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0833":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_13 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0834":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_14 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0835":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_15 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0836":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_16 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0837":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_17 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0838":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_18 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0839":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_19 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // M0840 ends the contiguous overproof block. The switch does not depend on
                        // where its cases are placed, so cases from different groups can be
                        // reordered without changing any result.
                        case "M0840":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_20 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Indexes 21 to 24 of the overproof group come from M0901 to M0904. For
                        // example, M0903 maps to MeteringOverproof_NO_23, because 903 minus 880 is
                        // 23.
                        case "M0901":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_21 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0902":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_22 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0903":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_23 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0904":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MeteringOverproof_NO_24 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // The weight checking overproof group has 12 slots. M0841 to M0850 fill
                        // indexes 1 to 10, using the key number minus 840, so M0845 sets
                        // WeightCheckingOverproof_NO_5.
                        case "M0841":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_1 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0842":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_2 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0843":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_3 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0844":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_4 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0845":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_5 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0846":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_6 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0847":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_7 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0848":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_8 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0849":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_9 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0850":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_10 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Slots 11 and 12 of the weight checking group come from M0906 and M0907
                        // instead of following on from M0850, because M0851 already starts the
                        // motor overload group.
                        case "M0906":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_11 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0907":
                            SystemClass.RealTimeValue_2412.MachineAlarm.WeightCheckingOverproof_NO_12 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Per-unit motor overload flags come from M0851 to M0860 for indexes 1 to
                        // 10, using the key number minus 850. These flags are separate from the
                        // single MotorOverload property, which M0865 sets.
                        case "M0851":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_1 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0852":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_2 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0853":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_3 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0854":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_4 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0855":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_5 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0856":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_6 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0857":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_7 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0858":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_8 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0859":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_9 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0860":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_10 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // M0908 and M0909 complete the motor overload group as indexes 11 and 12,
                        // so that group also has 12 slots split across two key ranges.
                        case "M0908":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_11 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0909":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload_NO_12 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Keys M0861 to M0870 each map to one standalone property with no index.
                        // Because each key maps to exactly one name, changing one of them means
                        // editing only its own case.
                        case "M0861":
                            SystemClass.RealTimeValue_2412.MachineAlarm.EmergencyStop = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0862":
                            SystemClass.RealTimeValue_2412.MachineAlarm.AbnormalLifting = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0863":
                            SystemClass.RealTimeValue_2412.MachineAlarm.TotalWeightOverproof = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0864":
                            SystemClass.RealTimeValue_2412.MachineAlarm.PLC_Communication_PLC = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0865":
                            SystemClass.RealTimeValue_2412.MachineAlarm.MotorOverload = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0866":
                            SystemClass.RealTimeValue_2412.MachineAlarm.BarrelInsufficient = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0867":
                            SystemClass.RealTimeValue_2412.MachineAlarm.BarrelDischarge = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0868":
                            SystemClass.RealTimeValue_2412.MachineAlarm.DeliveryLocation = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0869":
                            SystemClass.RealTimeValue_2412.MachineAlarm.ManualIllegal = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0870":
                            SystemClass.RealTimeValue_2412.MachineAlarm.FailureBarrel = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Abnormal flags 1 to 10 come from M0871 to M0880, using the key number
                        // minus 870, so M0876 sets Abnormal_NO_6.
                        case "M0871":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_1 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0872":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_2 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0873":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_3 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0874":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_4 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0875":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_5 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0876":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_6 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0877":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_7 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0878":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_8 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0879":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_9 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0880":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_10 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // M0910 and M0911 give Abnormal_NO_11 and Abnormal_NO_12, the second key
                        // range of the 12-slot abnormal group.
                        case "M0910":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_11 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0911":
                            SystemClass.RealTimeValue_2412.MachineAlarm.Abnormal_NO_12 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // M0881 to M0884 are four more standalone flags that sit between the
                        // abnormal group and the stable timeout group.
                        case "M0881":
                            SystemClass.RealTimeValue_2412.MachineAlarm.ConveyorOverload = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0882":
                            SystemClass.RealTimeValue_2412.MachineAlarm.RollerConveyorOverload = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0883":
                            SystemClass.RealTimeValue_2412.MachineAlarm.AbnormalRollerConveyorOverload = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0884":
                            SystemClass.RealTimeValue_2412.MachineAlarm.TroubleshootingPushRodCylinder = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Stable timeout is the only 12-slot group here with one contiguous key
                        // range. M0885 to M0896 map to indexes 1 to 12, where the index equals the
                        // key number minus 884, so M0890 sets StableTimeOut_6.
                        case "M0885":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_1 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0886":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_2 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0887":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_3 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0888":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_4 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0889":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_5 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0890":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_6 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0891":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_7 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0892":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_8 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0893":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_9 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0894":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_10 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0895":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_11 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        case "M0896":
                            SystemClass.RealTimeValue_2412.MachineAlarm.StableTimeOut_12 = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        // Unlike every other case in this switch, this one writes to the alarm
                        // object reached through SystemClass.RealTimeValue, not through
                        // RealTimeValue_2412. Code that reads StackingTimeout must look on that
                        // object. The conversion rule is the same as for the other cases: only "1"
                        // gives true.
                        case "M0945":
                            SystemClass.RealTimeValue.MachineAlarm.StackingTimeout = pointValue[enumerator.Current].ToString() == "1";
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Writes the exception through the shared Log instance at Error level and does not
                // rethrow, so the caller never sees the failure. If alarm flags stop updating,
                // look in this log, because the method gives no other sign that it stopped partway
                // through a batch.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Error);
            }
        }
    }
}
