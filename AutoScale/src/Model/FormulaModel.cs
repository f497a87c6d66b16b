/*
 * Holds a formula header and its per-material lines. Each line points back to its header through
 * MFormulaGUID and also repeats FormulaCode and FormulaVersion.
 */
namespace AutoScale.Model
{
    /// <summary>
    /// 配方表头
    /// </summary>
    public class FormulaModel
    {
        public string GUID { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaName { get; set; }
        public string FormulaVersion { get; set; }
        public string FormulaGroupNo { get; set; }
        public string MachineCode { get; set; }
        /// <summary>
        /// 配方总重(各原料重量之和)
        /// </summary>
        public decimal MaterialTotalWeight { get; set; }
    }

    /// <summary>
    /// 配方的一行原料参数
    /// </summary>
    public class FormulaEntryParamModel
    {
        public int ParamID { get; set; }
        public int EntryID { get; set; }
        /// <summary>
        /// 所属配方 GUID
        /// </summary>
        public string MFormulaGUID { get; set; }
        public string FormulaCode { get; set; }
        public string FormulaVersion { get; set; }
        public string BucketNo { get; set; }
        public string MaterialNo { get; set; }
        /// <summary>
        /// Per the header's own doc, MaterialTotalWeight is the sum of these values over one
        /// formula's lines. Nothing here keeps the two in step.
        /// </summary>
        public decimal MaterialWeight { get; set; }
        public decimal Tolerance { get; set; }
        /// <summary>
        /// Speed2, Speed3, Inching, DropDiff and Tolerance share their names with
        /// MachineParametersModel, which has no Speed1.
        /// </summary>
        public decimal Speed1 { get; set; }
        public decimal Speed2 { get; set; }
        public decimal Speed3 { get; set; }
        public decimal Inching { get; set; }
        public decimal DropDiff { get; set; }
    }
}
