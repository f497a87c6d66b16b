namespace AutoScale.Model
{
    /// <summary>
    /// 称量站自动较秤记录: one scale's reading in a calibration run of the manual-mode window
    /// (MMScale.RecordCalibrationData), saved by B_WeighingRecord.SaveAutoCheckScaleRecord.
    /// </summary>
    public class AutoCalibrateScaleModel
    {
        public int ScaleNo { get; set; }
        public decimal StandardValue { get; set; }
        public decimal RealValue { get; set; }
        /// <summary>allowed deviation of RealValue from StandardValue</summary>
        public decimal Tolerance { get; set; }
        public System.DateTime StartTime { get; set; }
        public System.DateTime EndTime { get; set; }
    }
}
