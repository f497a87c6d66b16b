using System.Collections.Generic;
using System.Linq;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using FormulaSetCompleteModel = ElmeRen.MicroScale.Business.CustomModel.FormulaSetCompleteModel;

namespace Melvirix.MicroScale.Business.CustomScale
{
    /// <summary>
    /// The point types (Type of the "Formula" group's items) a Melvirix formula row is written to,
    /// one register per row. The names are chosen here and must match the device settings.
    /// </summary>
    internal static class Tag
    {
        public const string BooleanBuJian = "BooleanBuJian";
        public const string BooleanXiaoN = "BooleanXiaoN";
        public const string BooleanDaoN = "BooleanDaoN";
        public const string BooleanBaoN = "BooleanBaoN";
        public const string BUCKETOPEN = "BUCKETOPEN";
        public const string DECIMALPART = "DECIMALPART";
        public const string SETNO = "SETNO";
        public const string IB2_Exist = "IB2_Exist";
    }

    /// <summary>
    /// Turns one formula row into the register values of one point type (one value per row, as
    /// integer text; weights in g). Chosen here: BuJian = whole kg of the set value, DECIMALPART =
    /// its g part, XiaoN = inch, DaoN = drop, BaoN = the upper limit (set value + tolerance) the PLC
    /// judges overproof by, BUCKETOPEN = the bucket to open, SETNO = the bucket number, IB2_Exist =
    /// the scale. RegistIndex is the row's register.
    /// </summary>
    internal static class ScaleFormula
    {
        private static List<string> One(FormulaDetailModel item, decimal value)
        {
            return item == null ? null : new List<string> { decimal.ToInt32(decimal.Truncate(value)).ToString() };
        }

        public static List<string> TranBooleanItem(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.SetValue);
        }

        public static List<string> TranBooleanScale(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, (item.SetValue - decimal.Truncate(item.SetValue)) * 1000);
        }

        public static List<string> TranBooleanXiaN(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.Inch * 1000);
        }

        public static List<string> TranBooleanDaN(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.Drop * 1000);
        }

        public static List<string> TranBooleanBaoN(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.UpperLimit * 1000);
        }

        public static List<string> TranBooleanOpen(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.BucketOpen);
        }

        public static List<string> TranBooleanBucket(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.BucketOpen);
        }

        public static List<string> TranBooleanIB2_Exist(FormulaDetailModel item, int RegistIndex)
        {
            return item == null ? null : One(item, item.IB2_Exist_Scale);
        }
    }

    /// <summary>
    /// Assembles the formula points: finds the entry of a point type and marks it filled.
    /// </summary>
    internal static class Assembly
    {
        public static FormulaSetCompleteModel GetResultByTag(List<FormulaSetCompleteModel> list, string tag)
        {
            return list.FirstOrDefault(x => x.Title == tag);
        }

        public static void ComplatEvent(FormulaSetCompleteModel item)
        {
            item.isSetComplete = true;
        }
    }
}
