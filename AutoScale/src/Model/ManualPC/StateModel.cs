/*
 * Holds the manual-scale screen state that the scale information view binds to: the current work
 * order and material, the live weight, the limits, and the device and metering flags. Every
 * property setter goes through Set, so each assignment raises PropertyChanged on the thread that
 * made it. MaterialMeteringInLoad clears only the material part before the next material is
 * loaded. Dispose also clears the work order and stops metering, and the object stays usable
 * afterwards.
 */
using System;
using System.ComponentModel;

namespace AutoScale.Model.ManualPC
{
    /// <summary>
    /// 手工磅画面状态(绑定到磅秤信息画面): 当前工单/原料, 实时重量, 上下限, 设备与计量旗标
    /// </summary>
    public class StateModel : INotifyPropertyChanged, IDisposable
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged on every assignment, even when the new value equals the old one,
        /// so listeners may see repeated notifications for the same value.
        /// </summary>
        private void Set<T>(ref T field, T value, string propertyName)
        {
            field = value;
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Strings start as empty text, not null, so bound text boxes show blank; the reset methods
        /// also put back empty text.
        /// </summary>
        private string _WorkOrderNo = "", _FormulaNo = "", _CurrentBatch = "", _MaterialNo = "", _MaterialName = "", _BucketNo = "",
            _SetValue = "", _OverproofUpDown = "", _BarcodePrintWorkOrderNo = "", _WrongBarcode = "", _RightBarcode = "";
        /// <summary>
        /// Weights and limits start at 0 and are reset to 0 for each new material, except
        /// RealWeight, which no reset touches.
        /// </summary>
        private decimal _RealWeight, _RealWeightValue, _OverproofUp, _OverproofDown, _WeightUpperLimit, _WeightLowerLimit;
        /// <summary>
        /// ScaleState, RSState and PLCState are never cleared by the reset methods; only code
        /// outside this class changes them.
        /// </summary>
        private bool _SystemMetering, _MaterialMetering, _ScaleState, _RSState, _PLCState, _BarcodeScaned;

        public string WorkOrderNo { get { return _WorkOrderNo; } set { Set(ref _WorkOrderNo, value, "WorkOrderNo"); } }
        public string FormulaNo { get { return _FormulaNo; } set { Set(ref _FormulaNo, value, "FormulaNo"); } }
        public string CurrentBatch { get { return _CurrentBatch; } set { Set(ref _CurrentBatch, value, "CurrentBatch"); } }
        public string MaterialNo { get { return _MaterialNo; } set { Set(ref _MaterialNo, value, "MaterialNo"); } }
        public string MaterialName { get { return _MaterialName; } set { Set(ref _MaterialName, value, "MaterialName"); } }
        public string BucketNo { get { return _BucketNo; } set { Set(ref _BucketNo, value, "BucketNo"); } }
        public string SetValue { get { return _SetValue; } set { Set(ref _SetValue, value, "SetValue"); } }
        /// <summary>
        /// 上限 / 下限(显示用)
        /// </summary>
        public string OverproofUpDown { get { return _OverproofUpDown; } set { Set(ref _OverproofUpDown, value, "OverproofUpDown"); } }
        public string BarcodePrintWorkOrderNo { get { return _BarcodePrintWorkOrderNo; } set { Set(ref _BarcodePrintWorkOrderNo, value, "BarcodePrintWorkOrderNo"); } }
        public string WrongBarcode { get { return _WrongBarcode; } set { Set(ref _WrongBarcode, value, "WrongBarcode"); } }
        public string RightBarcode { get { return _RightBarcode; } set { Set(ref _RightBarcode, value, "RightBarcode"); } }

        /// <summary>
        /// 磅秤实时重量
        /// </summary>
        public decimal RealWeight { get { return _RealWeight; } set { Set(ref _RealWeight, value, "RealWeight"); } }
        /// <summary>
        /// 本原料净重(实时重量 - 之前原料累计)
        /// </summary>
        public decimal RealWeightValue { get { return _RealWeightValue; } set { Set(ref _RealWeightValue, value, "RealWeightValue"); } }
        /// <summary>
        /// OverproofUp and OverproofDown are not linked to the OverproofUpDown text, so setting one
        /// does not update the other.
        /// </summary>
        public decimal OverproofUp { get { return _OverproofUp; } set { Set(ref _OverproofUp, value, "OverproofUp"); } }
        public decimal OverproofDown { get { return _OverproofDown; } set { Set(ref _OverproofDown, value, "OverproofDown"); } }
        public decimal WeightUpperLimit { get { return _WeightUpperLimit; } set { Set(ref _WeightUpperLimit, value, "WeightUpperLimit"); } }
        public decimal WeightLowerLimit { get { return _WeightLowerLimit; } set { Set(ref _WeightLowerLimit, value, "WeightLowerLimit"); } }

        /// <summary>
        /// 工单计量中
        /// </summary>
        public bool SystemMetering { get { return _SystemMetering; } set { Set(ref _SystemMetering, value, "SystemMetering"); } }
        /// <summary>
        /// 原料称量中
        /// </summary>
        public bool MaterialMetering { get { return _MaterialMetering; } set { Set(ref _MaterialMetering, value, "MaterialMetering"); } }
        /// <summary>
        /// 磅秤在线
        /// </summary>
        public bool ScaleState { get { return _ScaleState; } set { Set(ref _ScaleState, value, "ScaleState"); } }
        /// <summary>
        /// IO 板在线
        /// </summary>
        public bool RSState { get { return _RSState; } set { Set(ref _RSState, value, "RSState"); } }
        public bool PLCState { get { return _PLCState; } set { Set(ref _PLCState, value, "PLCState"); } }
        public bool BarcodeScaned { get { return _BarcodeScaned; } set { Set(ref _BarcodeScaned, value, "BarcodeScaned"); } }

        /// <summary>
        /// 换原料前: 清空当前原料的显示与上下限
        /// </summary>
        public void MaterialMeteringInLoad()
        {
            // Each line raises its own PropertyChanged, so a listener sees eleven separate
            // notifications, not one.
            MaterialNo = "";
            MaterialName = "";
            BucketNo = "";
            SetValue = "";
            OverproofUpDown = "";
            OverproofUp = 0;
            OverproofDown = 0;
            WeightUpperLimit = 0;
            WeightLowerLimit = 0;
            RealWeightValue = 0;
            MaterialMetering = false;
        }

        /// <summary>
        /// 工单结束或无工单: 清空画面上的工单与原料, 停止计量(磅秤/IO/PLC 在线状态与实时重量保留)
        /// </summary>
        public void Dispose()
        {
            // Clears the material first, then the work order; BarcodePrintWorkOrderNo,
            // WrongBarcode and RightBarcode are left as they are.
            MaterialMeteringInLoad();
            WorkOrderNo = "";
            FormulaNo = "";
            CurrentBatch = "";
            BarcodeScaned = false;
            SystemMetering = false;
        }
    }
}
