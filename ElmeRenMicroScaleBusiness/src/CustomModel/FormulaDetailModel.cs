/*
 * Holds one material row of a formula within a work order: identifiers, batch counters, set and
 * actual values, speed and limit settings, and alarm and metering state. Dispose releases nothing;
 * it readies the object for reuse by writing zero, empty string, false or a named enum value into
 * most properties.
 */
using System;
using ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;


namespace ElmeRen.MicroScale.Business.CustomModel
{
    public partial class FormulaDetailModel : IDisposable
    {
        public int ID { get; set; }
        public long DenseRank { get; set; }
        public string BU_Code { get; set; }
        public string WorkOrderNo { get; set; }
        public string FormulaNo { get; set; }
        public string ProductNo { get; set; }
        public int Batch { get; set; }
        public int CurrentBatch { get; set; }
        public int StartBatch { get; set; }
        public bool IsJump { get; set; } = false;
        public string ConduitNo { get; set; }
        public int ConduitSerialNo { get; set; }
        public string BucketNo { get; set; }
        public string MaterialNo { get; set; }
        public string MaterialName { get; set; }
        /// <summary>
        /// The decimal settings start at 0, the same value an unset decimal would hold anyway.
        /// </summary>
        public decimal SetValue { get; set; } = 0;
        public decimal Speed1 { get; set; } = 0;
        public decimal Speed2 { get; set; } = 0;
        public decimal Speed3 { get; set; } = 0;
        public decimal Drop { get; set; } = 0; 
        public decimal Inch { get; set; } = 0;
        /// <summary>
        /// InchOn and InchOff start at 0.3 and 1, but Dispose never restores them, so a reused
        /// instance keeps whatever values they were last given.
        /// </summary>
        public decimal InchOn { get; set; } = 0.3m;
        public decimal InchOff { get; set; } = 1m;
        public decimal Tolerance { get; set; } = 0;
        public decimal UpperLimit { get; set; } = 0;
        public decimal ActualValue { get; set; } = 0;
        public bool UpLoadFlag { get; set; } 
        public int LineNo { get; set; }
        public int ScaleNo { get; set; }
        public string ScaleConduitNo { get; set; }
        public int ScaleConduitSerialNo { get; set; }
        public AlarmEnum AlarmType { get; set; }
        /// <summary>
        /// The metering of the material
        /// </summary>
        public MaterialMeteringStateEnum MaterialMeteringState { get; set; } = MaterialMeteringStateEnum.Normal;
        /// <summary>
        /// Overproof Up
        /// </summary>
        public decimal OverproofUp { get; set; } = 0;
        /// <summary>
        /// Overproof Down
        /// </summary>
        public decimal OverproofDown { get; set; } = 0;

        /// <summary>
        /// After Dispose the string properties hold empty strings, while a newly built instance
        /// holds null in them, so null checks treat the two states differently. ID, MaterialName,
        /// UpLoadFlag, ScaleNo, ScaleConduitNo, ScaleConduitSerialNo, InchOn and InchOff are left
        /// untouched.
        /// </summary>
        public void Dispose()
        {
            ActualValue = 0;
            Batch = 0;
            BU_Code = "";
            BucketNo = "";
            ConduitNo = "";
            ConduitSerialNo = 0;
            CurrentBatch = 0;
            DenseRank = 0;
            Drop = 0;
            FormulaNo = "";
            Inch = 0;
            IsJump = false;
            LineNo = 0;
            MaterialNo = "";
            ProductNo = "";
            SetValue = 0;
            Speed1 = 0;
            Speed2 = 0;
            Speed3 = 0;
            StartBatch = 0;
            Tolerance = 0;
            UpperLimit = 0;
            WorkOrderNo = "";
            // The two enums go to None and Normal; only MaterialMeteringState is also given that
            // value by its initializer.
            AlarmType = AlarmEnum.None;
            MaterialMeteringState = MaterialMeteringStateEnum.Normal;
            OverproofUp = 0;
            OverproofDown = 0;
        }
    }
}
