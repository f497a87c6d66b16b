namespace ElmeRen.MicroScale.Business.CustomModel
{
    /// <summary>
    /// What the Melvirix Scale (016 Scale.StartupFormula MFormulaWrite) reads of a formula row: the bucket to
    /// open (BucketNo "NO.01" is bucket 1) and the scale it is weighed on; a row with neither is not sent.
    /// </summary>
    public partial class FormulaDetailModel
    {
        public int BucketOpen
        {
            get
            {
                int bucket;
                return int.TryParse((BucketNo ?? "").Replace("NO.", ""), out bucket) ? bucket : 0;
            }
        }

        public int IB2_Exist_Scale
        {
            get { return ScaleNo; }
        }
    }
}
