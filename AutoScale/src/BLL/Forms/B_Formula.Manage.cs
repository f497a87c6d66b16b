/*
 * Maintains formulas in the database: header rows in t_Formula and material rows in
 * t_FormulaEntry. Weights and feed parameters are stored in kg, while the bucket query reports
 * grams. New ids for both tables are the current maximum plus one, taken inside each insert, and
 * each method opens its own DB object, so calls are not grouped into one transaction. Adding or
 * deleting a single entry also adjusts the header's MaterialTotalWeight, while CopyFormula and
 * SaveFormulaEntryParam write the total themselves. ImportFormula checks every formula in the CSV
 * table first and inserts only when all pass, building each one through AddFormula and
 * AddFormulaEntry with parameters from the bucket holding the material.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 配方维护(frm_Formula 及其新增、复制、换组、加原料的窗口; 上位机工单建配方): 重量以 kg 存
    /// </summary>
    public partial class B_Formula
    {
        /// <summary>
        /// 各料桶的原料及其默认下料参数(g): PartNo, PartName, BucketNo, Speed2, Speed3, Inching, DropDiff, Tolerance
        /// </summary>
        public DataTable GetMachineInfo()
        {
            // Only buckets with a material are listed, in BucketNo order. The left join leaves the
            // parameter columns null for a bucket with no matching channel. Values are multiplied
            // by 1000, so a stored Speed2 of 0.05 is returned as 50.
            return new DB().ExecuteDataTable("select b.[PartNo],p.[PartName],b.[BucketNo],m.[Speed2]*1000 as [Speed2],m.[Speed3]*1000 as [Speed3],m.[Inching]*1000 as [Inching],"
                + "m.[DropDiff]*1000 as [DropDiff],m.[Tolerance]*1000 as [Tolerance] from [t_Bucket] b left join [t_Parts] p on p.[PartNo]=b.[PartNo] "
                + "left join [t_MachineParameter] m on m.[ChannelNo]=b.[BucketNo] where b.[PartNo] is not null and b.[PartNo]<>'' order by b.[BucketNo]");
        }

        /// <summary>
        /// 有效的原料(手工称的原料可选): PartNo, PartName
        /// </summary>
        public DataTable GetParts()
        {
            // Only materials with ValidFlag 1 are returned.
            return new DB().ExecuteDataTable("select [PartNo],[PartName] from [t_Parts] where [ValidFlag]=1 order by [PartNo]");
        }

        /// <summary>
        /// 放该原料的料桶及其默认下料参数(kg): ChannelNo, Tolerance, Speed2, Speed3, DropDiff, Inching
        /// </summary>
        public DataTable GetParameter(string MaterialNo)
        {
            DB db = new DB();
            // Unlike GetMachineInfo, the join is inner and nothing is scaled. A bucket without a
            // parameter row is left out, the numbers stay in kg, and several buckets holding the
            // same material give several rows.
            return db.ExecuteDataTable("select b.[BucketNo] as [ChannelNo],m.[Tolerance],m.[Speed2],m.[Speed3],m.[DropDiff],m.[Inching] from [t_Bucket] b "
                + "join [t_MachineParameter] m on m.[ChannelNo]=b.[BucketNo] where b.[PartNo]=@PartNo order by b.[BucketNo]", db.CreateParameter("@PartNo", MaterialNo));
        }

        public string GetFormulaGUID(string FormulaCode)
        {
            DB db = new DB();
            object guid = db.ExecuteScalar("select [GUID] from [t_Formula] where [FormulaCode]=@FormulaCode", db.CreateParameter("@FormulaCode", FormulaCode));
            // Null means no row matched or the column is null; isFormulaExisting and ImportFormula
            // take null as "code is free".
            return guid == null || guid == DBNull.Value ? null : guid.ToString();
        }

        public bool isFormulaExisting(FormulaModel fm)
        {
            // Only FormulaCode is checked; the other fields of fm are ignored.
            return GetFormulaGUID(fm.FormulaCode) != null;
        }

        /// <summary>
        /// 新增配方表头(fm.GUID 取新值)
        /// </summary>
        public void AddFormula(FormulaModel fm)
        {
            DB db = new DB();
            // The new GUID is written back into fm so CopyFormula, ImportFormula and other callers
            // can attach entries to it straight away.
            fm.GUID = Guid.NewGuid().ToString();
            // With an empty table coalesce gives 0, so the first id is 1; a highest id of 41 gives
            // 42.
            int id = Convert.ToInt32(db.ExecuteScalar("select coalesce(max([id]),0) from [t_Formula]")) + 1;
            // ReviewState starts at 0, so the formula is missing from GetFormula2 until
            // VerifyFormula runs. A null group is stored as an empty string and a null version as
            // "1".
            db.ExecuteNonQuery("insert into [t_Formula]([id],[GUID],[FormulaCode],[FormulaName],[FormulaGroupNo],[FormulaVersion],[MaterialTotalWeight],[MachineCode],[ReviewState],[CreateTime],[UpdateTime]) "
                + "values(@id,@GUID,@FormulaCode,@FormulaName,@FormulaGroupNo,@FormulaVersion,@Weight,@MachineCode,0,@Now,@Now)",
                db.CreateParameter("@id", id), db.CreateParameter("@GUID", fm.GUID), db.CreateParameter("@FormulaCode", fm.FormulaCode), db.CreateParameter("@FormulaName", fm.FormulaName),
                db.CreateParameter("@FormulaGroupNo", fm.FormulaGroupNo ?? ""), db.CreateParameter("@FormulaVersion", fm.FormulaVersion ?? "1"), db.CreateParameter("@Weight", fm.MaterialTotalWeight),
                db.CreateParameter("@MachineCode", fm.MachineCode), db.CreateParameter("@Now", DateTime.Now));
        }

        /// <summary>
        /// 复制配方(fm.GUID)为新编号 NewCode 连同其原料
        /// </summary>
        public void CopyFormula(FormulaModel fm, string NewCode, string NewName)
        {
            DB db = new DB();
            // Expects fm.GUID to name an existing formula; Rows[0] is read without a check.
            DataTable src = db.ExecuteDataTable("select [FormulaGroupNo],[MaterialTotalWeight],[MachineCode] from [t_Formula] where [GUID]=@GUID", db.CreateParameter("@GUID", fm.GUID));
            // The copy keeps the source's group, machine and total weight but not its version,
            // which AddFormula stores as "1" when left null.
            FormulaModel copy = new FormulaModel { FormulaCode = NewCode, FormulaName = NewName, FormulaGroupNo = src.Rows[0]["FormulaGroupNo"].ToString(),
                MachineCode = src.Rows[0]["MachineCode"].ToString(), MaterialTotalWeight = Convert.ToDecimal(src.Rows[0]["MaterialTotalWeight"]) };
            // AddFormula must run first because it sets copy.GUID, which every copied entry points
            // to.
            AddFormula(copy);
            // Entries go through InsertEntry rather than AddFormulaEntry because the total weight
            // was already copied; AddFormulaEntry would add each weight a second time. New
            // EntryIDs follow the source's EntryID order.
            foreach (DataRow dr in db.ExecuteDataTable("select [BucketNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance] from [t_FormulaEntry] where [MFormulaGUID]=@GUID order by [EntryID]",
                db.CreateParameter("@GUID", fm.GUID)).Rows)
                InsertEntry(db, new FormulaEntryParamModel { MFormulaGUID = copy.GUID, BucketNo = dr["BucketNo"].ToString(), MaterialNo = dr["MaterialNo"].ToString(),
                    MaterialWeight = Dec(dr["MaterialWeight"]), Speed2 = Dec(dr["Speed2"]), Speed3 = Dec(dr["Speed3"]), Inching = Dec(dr["Inching"]), DropDiff = Dec(dr["DropDiff"]), Tolerance = Dec(dr["Tolerance"]) }, copy.MachineCode);
        }

        static decimal Dec(object v)
        {
            // A null or DBNull cell becomes 0, so a missing parameter is stored or scaled as zero
            // instead of failing the conversion.
            return v == null || v == DBNull.Value ? 0 : Convert.ToDecimal(v);
        }

        public void ChangeFormulaGroup(string FormulaCode, string GroupNo)
        {
            DB db = new DB();
            // Matched by code rather than GUID; a code with no row changes nothing.
            db.ExecuteNonQuery("update [t_Formula] set [FormulaGroupNo]=@GroupNo,[UpdateTime]=@Now where [FormulaCode]=@FormulaCode",
                db.CreateParameter("@GroupNo", GroupNo), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@FormulaCode", FormulaCode));
        }

        /// <summary>
        /// 配方未被工单使用时可删
        /// </summary>
        public bool CanBeDeleteFormula(FormulaModel fm)
        {
            DB db = new DB();
            // Any work order pointing at this GUID, in any state, blocks deletion.
            return Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_WorkOrder] where [FormulaGUID]=@GUID", db.CreateParameter("@GUID", fm.GUID))) == 0;
        }

        public void DeleteFormula(FormulaModel fm)
        {
            DB db = new DB();
            // Entries are removed before the header so no t_FormulaEntry row is left pointing at a
            // header that is already gone.
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [MFormulaGUID]=@GUID", db.CreateParameter("@GUID", fm.GUID));
            db.ExecuteNonQuery("delete from [t_Formula] where [GUID]=@GUID", db.CreateParameter("@GUID", fm.GUID));
        }

        public void VerifyFormula(FormulaModel fm)
        {
            DB db = new DB();
            db.ExecuteNonQuery("update [t_Formula] set [ReviewState]=1,[ReviewTime]=@Now where [GUID]=@GUID", db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@GUID", fm.GUID));
        }

        /// <summary>
        /// 存表格中改过的配方名称
        /// </summary>
        public void SaveFormulaName(DataTable dt, DataGridView dgv)
        {
            // Ends the grid's current edit so a name still being typed reaches its DataRow and
            // counts as Modified.
            dgv.EndEdit();
            DB db = new DB();
            foreach (DataRow dr in dt.Rows)
                if (dr.RowState == DataRowState.Modified)
                    db.ExecuteNonQuery("update [t_Formula] set [FormulaName]=@FormulaName,[UpdateTime]=@Now where [GUID]=@GUID",
                        db.CreateParameter("@FormulaName", dr["FormulaName"]), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@GUID", dr["GUID"]));
            // Marks all rows unchanged so a later save does not send the same names again.
            dt.AcceptChanges();
        }

        /// <summary>
        /// 加一笔原料(kg)到配方 fem.MFormulaGUID, 配方总重随之增加
        /// </summary>
        public void AddFormulaEntry(FormulaEntryParamModel fem, string MachineCode)
        {
            DB db = new DB();
            InsertEntry(db, fem, MachineCode);
            // coalesce treats a null total as 0; a total of 1.2 plus an entry of 0.25 becomes
            // 1.45.
            db.ExecuteNonQuery("update [t_Formula] set [MaterialTotalWeight]=coalesce([MaterialTotalWeight],0)+@Weight,[UpdateTime]=@Now where [GUID]=@GUID",
                db.CreateParameter("@Weight", fem.MaterialWeight), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@GUID", fem.MFormulaGUID));
        }

        static void InsertEntry(DB db, FormulaEntryParamModel fem, string MachineCode)
        {
            // EntryID is the table-wide maximum plus one, and the same number goes into ParamID,
            // so SaveFormulaParameterForManualMode finds the row by ParamID.
            int id = Convert.ToInt32(db.ExecuteScalar("select coalesce(max([EntryID]),0) from [t_FormulaEntry]")) + 1;
            int machine;
            // MachineCode is stored as an integer when it parses ("3" becomes 3), and as NULL
            // otherwise, including for null or empty text. A null BucketNo is stored as an empty
            // string.
            db.ExecuteNonQuery("insert into [t_FormulaEntry]([EntryID],[ParamID],[MFormulaGUID],[MachineCode],[BucketNo],[MaterialNo],[MaterialWeight],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance],[CreateTime],[UpdateTime]) "
                + "values(@id,@id,@GUID,@MachineCode,@BucketNo,@MaterialNo,@MaterialWeight,@Speed2,@Speed3,@Inching,@DropDiff,@Tolerance,@Now,@Now)",
                db.CreateParameter("@id", id), db.CreateParameter("@GUID", fem.MFormulaGUID), db.CreateParameter("@MachineCode", int.TryParse(MachineCode, out machine) ? (object)machine : DBNull.Value),
                db.CreateParameter("@BucketNo", fem.BucketNo ?? ""), db.CreateParameter("@MaterialNo", fem.MaterialNo), db.CreateParameter("@MaterialWeight", fem.MaterialWeight),
                db.CreateParameter("@Speed2", fem.Speed2), db.CreateParameter("@Speed3", fem.Speed3), db.CreateParameter("@Inching", fem.Inching), db.CreateParameter("@DropDiff", fem.DropDiff),
                db.CreateParameter("@Tolerance", fem.Tolerance), db.CreateParameter("@Now", DateTime.Now));
        }

        /// <summary>
        /// 删一笔原料(EntryID), 配方总重减去其重量(kg)
        /// </summary>
        public void DelFormulaEntry(FormulaEntryParamModel fem)
        {
            DB db = new DB();
            // fem must carry the entry's EntryID, its formula GUID and its stored kg weight, since
            // the amount subtracted comes from fem and not from the deleted row.
            db.ExecuteNonQuery("delete from [t_FormulaEntry] where [EntryID]=@EntryID", db.CreateParameter("@EntryID", fem.EntryID));
            // There is no coalesce here, so a null total stays null; a total of 1.45 less an entry
            // of 0.25 gives 1.2.
            db.ExecuteNonQuery("update [t_Formula] set [MaterialTotalWeight]=[MaterialTotalWeight]-@Weight,[UpdateTime]=@Now where [GUID]=@GUID",
                db.CreateParameter("@Weight", fem.MaterialWeight), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@GUID", fem.MFormulaGUID));
        }

        /// <summary>
        /// 存改过的原料重量与参数(kg, 按 EntryID)及配方总重
        /// </summary>
        public void SaveFormulaEntryParam(List<FormulaEntryParamModel> fems, FormulaModel fe)
        {
            DB db = new DB();
            // One timestamp is shared by every entry update and the header update of this save.
            DateTime now = DateTime.Now;
            foreach (FormulaEntryParamModel m in fems)
                db.ExecuteNonQuery("update [t_FormulaEntry] set [MaterialWeight]=@MaterialWeight,[Speed2]=@Speed2,[Speed3]=@Speed3,[Inching]=@Inching,[DropDiff]=@DropDiff,[Tolerance]=@Tolerance,[UpdateTime]=@Now where [EntryID]=@EntryID",
                    db.CreateParameter("@MaterialWeight", m.MaterialWeight), db.CreateParameter("@Speed2", m.Speed2), db.CreateParameter("@Speed3", m.Speed3), db.CreateParameter("@Inching", m.Inching),
                    db.CreateParameter("@DropDiff", m.DropDiff), db.CreateParameter("@Tolerance", m.Tolerance), db.CreateParameter("@Now", now), db.CreateParameter("@EntryID", m.EntryID));
            // The total is not recomputed from the entries; it is set to fe.MaterialTotalWeight,
            // so the caller must pass the sum that matches the saved entries.
            db.ExecuteNonQuery("update [t_Formula] set [MaterialTotalWeight]=@Weight,[UpdateTime]=@Now where [GUID]=@GUID",
                db.CreateParameter("@Weight", fe.MaterialTotalWeight), db.CreateParameter("@Now", now), db.CreateParameter("@GUID", fe.GUID));
        }

        /// <summary>
        /// 由 CSV(列 FormulaCode, FormulaName, MaterialNo, MaterialWeight(g), 一行一笔原料)导入配方, 原料的料桶与参数取其所在料桶.
        /// 返回导入的配方数; 有错时不导入该文件并返回 -1 配方已存在, -2 重复料号, -3 原料不在任何料桶, -4 重量不是数字,
        /// -5 配方编号格式不对, -6 原料不存在; fn 为出错的配方编号
        /// </summary>
        public int ImportFormula(DataTable dt, ref string fn, ref string supplyCode)
        {
            DB db = new DB();
            // Loaded once and used by both the check pass and the insert pass; its parameters are
            // in grams.
            DataTable machine = GetMachineInfo();
            // Rows are grouped by trimmed FormulaCode, so all lines of one code form one formula
            // wherever they sit. An empty table gives no groups and a result of 0.
            var formulas = dt.Rows.Cast<DataRow>().GroupBy(r => r["FormulaCode"].ToString().Trim()).ToList();
            foreach (var f in formulas)
            {
                // fn is set before the checks so it holds the failing code when an error value is
                // returned; after a full import it holds the last code.
                fn = f.Key;
                // The code must start with a letter or digit and contain only letters, digits,
                // underscores and hyphens. "A-01_b" passes, while "_A1" and an empty code give -5.
                if (!Regex.IsMatch(f.Key, "^[A-Za-z0-9][A-Za-z0-9_-]*$")) return -5;
                if (GetFormulaGUID(f.Key) != null) return -1;
                // Compares the count of distinct trimmed material numbers with the row count: P1,
                // P2, P1 gives 2 against 3, so -2.
                if (f.Select(r => r["MaterialNo"].ToString().Trim()).Distinct().Count() < f.Count()) return -2;
                decimal w;
                if (f.Any(r => !decimal.TryParse(r["MaterialWeight"].ToString(), out w))) return -4;
                foreach (DataRow r in f)
                {
                    // The part check runs before the bucket check, so for the same row -6 is
                    // reported ahead of -3.
                    if (Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_Parts] where [PartNo]=@PartNo", db.CreateParameter("@PartNo", r["MaterialNo"].ToString().Trim()))) == 0) return -6;
                    // Single quotes are doubled so a material number containing a quote still
                    // forms a valid DataTable.Select filter.
                    if (machine.Select("PartNo='" + r["MaterialNo"].ToString().Trim().Replace("'", "''") + "'").Length == 0) return -3;
                }
            }
            // Reached only when every formula passed, so a file with any error inserts nothing.
            foreach (var f in formulas)
            {
                // The header starts with the weight left in the new model; each AddFormulaEntry
                // below adds its entry's weight to the stored total.
                FormulaModel fm = new FormulaModel { FormulaCode = f.Key, FormulaName = f.First()["FormulaName"].ToString(), MachineCode = global::Common.Mtd.MachineID };
                AddFormula(fm);
                foreach (DataRow r in f)
                {
                    // The first bucket holding the material in BucketNo order is used, since
                    // GetMachineInfo sorts that way.
                    DataRow m = machine.Select("PartNo='" + r["MaterialNo"].ToString().Trim().Replace("'", "''") + "'")[0];
                    // CSV weights and bucket parameters are in grams and divided by 1000: a weight
                    // of 250 is stored as 0.25 kg, and a Speed2 of 50 as 0.05.
                    AddFormulaEntry(new FormulaEntryParamModel { MFormulaGUID = fm.GUID, MaterialNo = r["MaterialNo"].ToString().Trim(), BucketNo = m["BucketNo"].ToString(),
                        MaterialWeight = decimal.Parse(r["MaterialWeight"].ToString()) / 1000, Speed2 = Dec(m["Speed2"]) / 1000, Speed3 = Dec(m["Speed3"]) / 1000,
                        Inching = Dec(m["Inching"]) / 1000, DropDiff = Dec(m["DropDiff"]) / 1000, Tolerance = Dec(m["Tolerance"]) / 1000 }, fm.MachineCode);
                }
            }
            // Returns the number of distinct formula codes imported.
            return formulas.Count;
        }
    }
}
