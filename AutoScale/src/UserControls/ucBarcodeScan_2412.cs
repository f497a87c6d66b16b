/*
 * Runs the same barcode check against the MMicroScale2412 device entry and the lock lamps in
 * RealTimeValue_2412.
 */
using AutoScale.Business.Common.SystemClass;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 2412 机台(MMicroScale2412)的投料扫码防呆, 料桶锁定灯在 RealTimeValue_2412
    /// </summary>
    public class ucBarcodeScan_2412 : ucBarcodeScan
    {
        protected override string StationName { get { return "MMicroScale2412"; } }
        protected override object RealTimeWeighing { get { return RealTimeValue_2412.RealTimeWeighing; } }
    }
}
