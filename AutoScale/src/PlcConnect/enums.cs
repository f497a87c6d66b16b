namespace AutoScale.PlcConnect
{
    /// <summary>
    /// Word-bank classes (t_WordBank.WordClass) named by frm_FinishWorkOrder; the other callers of
    /// B_WordBank.GetWords("DateRange", ...) pass the same class, 3.
    /// </summary>
    public class enums
    {
        public enum EWord { DateRange = 3 }
    }
}
