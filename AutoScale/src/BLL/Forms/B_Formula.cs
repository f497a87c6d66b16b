/*
 * Reads formulas and their entries for display and saves manual-mode parameters. The queries
 * multiply stored kg values by 1000 so grids show grams, while the save method writes the kg
 * values it is given unchanged.
 */
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 配方(表 t_Formula 表头, t_FormulaEntry 原料及其参数; 重量以 kg 存, 画面以 g 显示, t_FormulaGroup 配方组)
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
                // The inserted row has GroupNo "" and nulls elsewhere; passing that "" to
                // GetFormula returns every formula.
                dr["GroupNo"] = string.Empty;
                dt.Rows.InsertAt(dr, 0);
            }
            return dt;
        }

        /// <summary>
        /// 配方列表(MaterialTotalWeight 以 g), FormulaGroupNo 为空时取全部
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
            // A null group becomes "", and "@GroupNo=''" then matches all rows; VerifiedOnly adds
            // the ReviewState 1 filter. MaterialTotalWeight is scaled by 1000, so 1.45 kg is
            // listed as 1450.
            return db.ExecuteDataTable("select [id],[GUID],[FormulaCode],[ReviewState],[FormulaName],[FormulaGroupNo],[FormulaVersion],[MaterialTotalWeight]*1000 as [MaterialTotalWeight],[MachineCode],[CreateTime],[UpdateTime],[ReviewTime] from [t_Formula] "
                + "where (@GroupNo='' or [FormulaGroupNo]=@GroupNo)" + (VerifiedOnly ? " and [ReviewState]=1" : "") + " order by [FormulaCode]",
                db.CreateParameter("@GroupNo", FormulaGroupNo ?? string.Empty));
        }

        /// <summary>
        /// 一配方(MFormulaGUID)的原料及参数(g): EntryID, MaterialNo, pn(料号), BucketNo, MaterialWeight, ParamID, Speed2, Speed3, Inching, DropDiff, Tolerance, UpdateTime, CreateTime
        /// </summary>
        public DataTable GetFormulaEntryParam(FormulaEntryParamModel fem)
        {
            DB db = new DB();
            // MaterialNo is returned twice, the copy named pn. Rows are ordered by BucketNo, and
            // weight and parameters are in grams.
            return db.ExecuteDataTable("select [EntryID],[MaterialNo],[MaterialNo] as [pn],[BucketNo],[MaterialWeight]*1000 as [MaterialWeight],[ParamID],[Speed2]*1000 as [Speed2],[Speed3]*1000 as [Speed3],"
                + "[Inching]*1000 as [Inching],[DropDiff]*1000 as [DropDiff],[Tolerance]*1000 as [Tolerance],[UpdateTime],[CreateTime] "
                + "from [t_FormulaEntry] where [MFormulaGUID]=@GUID order by [BucketNo]", db.CreateParameter("@GUID", fem.MFormulaGUID));
        }

        /// <summary>
        /// 手动模式改一笔配方原料(ParamID)的二段速、三段速、寸动、落差、超差(kg)
        /// </summary>
        public void SaveFormulaParameterForManualMode(FormulaEntryParamModel m)
        {
            DB db = new DB();
            // Matches by ParamID, which InsertEntry sets equal to EntryID. The values must already
            // be in kg, and MaterialWeight is left unchanged.
            db.ExecuteNonQuery("update [t_FormulaEntry] set [Speed2]=@Speed2,[Speed3]=@Speed3,[Inching]=@Inching,[DropDiff]=@DropDiff,[Tolerance]=@Tolerance,[UpdateTime]=@Now where [ParamID]=@ParamID",
                db.CreateParameter("@Speed2", m.Speed2), db.CreateParameter("@Speed3", m.Speed3), db.CreateParameter("@Inching", m.Inching), db.CreateParameter("@DropDiff", m.DropDiff),
                db.CreateParameter("@Tolerance", m.Tolerance), db.CreateParameter("@Now", System.DateTime.Now), db.CreateParameter("@ParamID", m.ParamID));
        }
    }
}
