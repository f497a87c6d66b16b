/*
 * Holds the private state behind OPCScale's events and actions. It has delegate fields where
 * explicitly declared events keep their handlers, and read-only properties that return an event's
 * current handler under a second name. It also keeps the OPC groups, countdown and boolean flags
 * that persist between calls, plus the DataUpLoad event. Two helpers reshape device data: one
 * expands a 64-bit bucket bitmap into 1-based bucket numbers, and the other copies a formula list
 * into the items of IOPCGroupFormula. The alias properties read the handler at the moment they are
 * called, so a caller sees only subscribers attached by then.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CustomScale.Business.CustomModel;
using DeviceServiceEx.Device;
using DeviceServiceEx;

namespace CustomScale.Business.CustomScale
{
    /// <summary>
    /// OPCScale.FormulaUpload 中显式事件的后备字段(同 VanScale.EventFields), OPCScale.Signals 以旧名触发的事件,
    /// 以及 OPCScale.Actions 的组、旗标与工具
    /// </summary>
    public partial class OPCScale
    {
        //OPCScale.FormulaUpload 中显式事件的后备字段
        private GetBoolenValueEventArgs getBoolenParameterComplete;
        private DeviceActionEventArgs scanWriteComplete;
        private DeviceActionEventArgs scanResetBucketNoComplete;
        private DeviceActionEventArgs scanResetFlagComplete;
        private ConnectionEventArgs connectionComplete;
        private DeviceActionEventArgs systemResetInitLoadComplete;

        //OPCScale.Signals 的旧名: PLC 连线状态, 秤实时重量, 各组信号(只有开关量的组交给 RealTimeValue), 下一次计量旗标, 手动计量信号
        private ConnectionEventArgs PLCStateChange { get { return connectionComplete; } }
        /// <summary>
        /// Like PLCStateChange, these getters return the event's delegate as it stands now, or null
        /// when nothing is subscribed, so every caller must null-check before invoking.
        /// </summary>
        private DataUpLoadEventArgs ScaleRealValue { get { return ScaleRealTimeValue; } }
        private Action<string, object> OPCStateChange
        {
            get
            {
                // The handler is captured when the getter runs, so handlers subscribed after that
                // are not reached through the returned delegate.
                RealTimeValueEventArgs handler = RealTimeValue;
                if (handler == null)
                    return null;
                // Adapts the two-argument RealTimeValue handler to Action<string, object>; a null
                // return keeps "no subscriber" distinguishable from an empty adapter.
                return (tag, values) =>
                {
                    // Any other value type, such as a single bool or a numeric dictionary, is
                    // dropped without notice.
                    if (values is Dictionary<int, bool>)
                        handler(tag, (Dictionary<int, bool>)values);
                };
            }
        }
        private DeviceActionEventArgs NextMeasuringFlagComplete { get { return NextMeasurementFlagComplete; } }
        private ManualMeasuringSignalWriteCompleteEventArgs WriteManualMeasurarySignal { get { return ManualMeasuringSignalWriteComplete; } }

        //OPCScale.Actions 的组(破包、投料、清料、上传完成、写计量值、当前载重读取旗标)与旗标
        private IOPCGroup IOPCGroupPackageBroken;
        private IOPCGroup IOPCGroupDropBucket;
        private IOPCGroup IOPCGroupClearPackage;
        private IOPCGroup IOPCGroupComputerUploadValueOK;
        private IOPCGroup IOPCGroupComputerWriteValue;
        private IOPCGroup IOPCGroupCurrentLoadReadFlag;
        private Dountdown DountdownCurrentLoadReadFlag;
        /// <summary>
        /// All five flags start true and keep their values across calls on the same instance.
        /// </summary>
        private bool isPackageBroken = true;
        private bool isClearPackage = true;
        private bool isSystemError = true;
        private bool isWriteMeasuringValue = true;
        private bool isCurrentLoadReadFlag = true;

        /// <summary>
        /// 计量值上传(OPCScale.Actions)
        /// </summary>
        public event DataUpLoadEventArgs DataUpLoad;

        /// <summary>
        /// 桶号位图中为 1 的各位, 桶号从 1 起: 位 0 为 1 号桶, 如 5(二进制 101)得 1 与 3
        /// </summary>
        private static IEnumerable<int> GetBigIntegerBit(ulong BucketNo)
        {
            // Bits are scanned from low to high, so numbers come out in ascending order; 0 yields
            // nothing and the top bit (63) yields 64.
            for (int i = 0; i < 64; i++)
                if ((BucketNo >> i & 1UL) == 1UL)
                    yield return i + 1;
        }

        /// <summary>
        /// 配方组的各点: Type 为配方栏位(SetValue, Speed2, Speed3, Inch, Drop, UpperLimit)的点, Name 为栏位名加溜槽序号
        /// (如 SetValue3 取 ConduitSerialNo 3 的设定值), 值乘 10 的 DecimalDigit 次方取整; 其它点照旧
        /// </summary>
        private Item[] FormulaOPCItems(List<FormulaDetailModel> listBucketFormulas)
        {
            // Values are written into the group's own Item objects, so they stay changed after the
            // call, and the returned array holds those same objects.
            foreach (Item item in IOPCGroupFormula.DeviceGroup.ListItems)
            {
                // GetProperty matches Type by exact, case-sensitive name; items without a Type or
                // with an unknown one keep their value.
                PropertyInfo field = item.Type == null ? null : typeof(FormulaDetailModel).GetProperty(item.Type);
                int serialNo;
                // Every occurrence of Type is removed from Name and the rest must parse as an int;
                // for example "Speed23" with Type "Speed2" leaves "3", giving conduit 3, and a
                // non-decimal property is skipped.
                if (field == null || field.PropertyType != typeof(decimal) || !int.TryParse(item.Name.Replace(item.Type, ""), out serialNo))
                    continue;
                // When several formulas share a ConduitSerialNo the first one wins; when none
                // matches, the item is set to the boxed int 0 rather than a decimal.
                FormulaDetailModel fdm = listBucketFormulas.FirstOrDefault(f => f.ConduitSerialNo == serialNo);
                // Example: value 12.345 with DecimalDigit 2 gives 1234.5, which Math.Floor takes
                // to 1234; with DecimalDigit 0 the factor is 1, and a negative value such as -1.5
                // floors to -2.
                item.Value = fdm == null ? 0 : Math.Floor((decimal)field.GetValue(fdm, null) * (decimal)Math.Pow(10, item.DecimalDigit));
            }
            // Items skipped above are returned too, still holding their earlier values.
            return IOPCGroupFormula.DeviceGroup.ListItems.ToArray();
        }
    }
}
