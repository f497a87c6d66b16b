using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 配方(表 t_Formula 表头, t_FormulaEntry 原料及其参数(g), t_FormulaGroup 配方组)
    /// </summary>
    public partial class B_Formula
    {
        /// <summary>
        /// 配方组: id, GroupNo, CreateTime, UpdateTime; AddBlank 为 true 时第一行是空组(选它即不按组筛选)
        /// </summary>
        public DataTable GetFormulaGroup(bool AddBlank)
        {
            DataTable dt = new DB().ExecuteDataTable("select [id],[GroupNo],[CreateTime],[UpdateTime] from [t_FormulaGroup] order by [GroupNo]");
            if (AddBlank)
            {
                DataRow dr = dt.NewRow();
                dr["GroupNo"] = string.Empty;
                dt.Rows.InsertAt(dr, 0);
            }
            return dt;
        }

        /// <summary>
        /// 配方列表, FormulaGroupNo 为空时取全部
        /// </summary>
        public DataTable GetFormula(string FormulaGroupNo)
        {
            return QueryFormula(FormulaGroupNo, false);
        }

        /// <summary>
        /// 已审核的配方列表(配方需审核时下工单用)
        /// </summary>
        public DataTable GetFormula2(string FormulaGroupNo)
        {
            return QueryFormula(FormulaGroupNo, true);
        }

        DataTable QueryFormula(string FormulaGroupNo, bool VerifiedOnly)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [id],[GUID],[FormulaCode],[ReviewState],[FormulaName],[FormulaGroupNo],[FormulaVersion],[MaterialTotalWeight],[MachineCode],[CreateTime],[UpdateTime],[ReviewTime] from [t_Formula] "
                + "where (@GroupNo='' or [FormulaGroupNo]=@GroupNo)" + (VerifiedOnly ? " and [ReviewState]=1" : "") + " order by [FormulaCode]",
                db.CreateParameter("@GroupNo", FormulaGroupNo ?? string.Empty));
        }

        /// <summary>
        /// 一配方(MFormulaGUID)的原料及参数: EntryID, MaterialNo, pn(料号), BucketNo, MaterialWeight, ParamID, Speed2, Speed3, Inching, DropDiff, Tolerance, UpdateTime, CreateTime
        /// </summary>
        public DataTable GetFormulaEntryParam(FormulaEntryParamModel fem)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [EntryID],[MaterialNo],[MaterialNo] as [pn],[BucketNo],[MaterialWeight],[ParamID],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance],[UpdateTime],[CreateTime] "
                + "from [t_FormulaEntry] where [MFormulaGUID]=@GUID order by [BucketNo]", db.CreateParameter("@GUID", fem.MFormulaGUID));
        }
    }
}
