/*
 * Backs the material and bucket screens: it reads t_Parts and t_Bucket, writes grid edits back,
 * and clears stock when a bucket changes material. SaveParts goes through SaveChanges, which
 * builds insert, update and delete statements from the grid's bound columns and each row's state.
 * SaveBuckets leaves row states untouched, so uptBucketStocks can still compare each bucket's
 * original and current material; both must run before the table's changes are accepted.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 物料维护画面(表 t_Parts)
    /// </summary>
    public partial class B_MaterialAndBucket
    {
        /// <summary>
        /// 所有物料(按 PartNo)
        /// </summary>
        public DataTable GetMaterials()
        {
            // ValidFlag is returned too, so retired materials are listed here, unlike in GetParts.
            return new DB().ExecuteDataTable("select [id],[PartNo],[PartName],[PartClass],[Units],[UnitBagWeight],[UnitBarcodeWeight],[BarcodeFormat],[UsefulLife],[Notes],[ValidFlag] from [t_Parts] order by [PartNo]");
        }

        /// <summary>
        /// 物料未放在料桶中且没有配方用到时才可删除
        /// </summary>
        public bool CanBeDelete(string PartNo)
        {
            DB db = new DB();
            // union all collects bucket uses and formula uses; one row from either makes the
            // material undeletable.
            return db.ExecuteDataTable("select [PartNo] from [t_Bucket] where [PartNo]=@PartNo union all select [MaterialNo] from [t_FormulaEntry] where [MaterialNo]=@PartNo",
                db.CreateParameter("@PartNo", PartNo)).Rows.Count == 0;
        }

        /// <summary>
        /// 把画面上对物料表的增删改存回 t_Parts; 写入的栏位是表格显示的栏位(id 除外)
        /// </summary>
        public void SaveParts(DataTable dt, DataGridView dgv)
        {
            // PartNo is the key, so deletes and updates find rows by the PartNo each row had when
            // loaded.
            SaveChanges(dt, dgv, "t_Parts", "PartNo");
            // Runs only after every statement succeeded; an exception in SaveChanges leaves the
            // row states in place.
            dt.AcceptChanges();
        }

        /// <summary>
        /// 料桶可选的物料: cbPartNo(料号), PartName
        /// </summary>
        public DataTable GetPartNoList()
        {
            return new DB().ExecuteDataTable("select [PartNo] as [cbPartNo],[PartName] from [t_Parts] order by [PartNo]");
        }

        /// <summary>
        /// 一机台的料桶: id, MachineID, cbPartNo(桶中物料), BucketNo, EditTime
        /// </summary>
        public DataTable GetBuckets(string MachineID)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [id],[MachineID],[PartNo] as [cbPartNo],[BucketNo],[EditTime] from [t_Bucket] where [MachineID]=@MachineID order by [BucketNo]", db.CreateParameter("@MachineID", MachineID));
        }

        /// <summary>
        /// 还有存量的料桶: BucketNo, MaterialNo, Qty(kg)
        /// </summary>
        public DataTable getBucketStocks()
        {
            // Buckets with zero or negative quantity, or with no material, are left out.
            return new DB().ExecuteDataTable("select [BucketNo],[PartNo] as [MaterialNo],[Qty] from [t_Bucket] where [Qty]>0 and [PartNo] is not null");
        }

        /// <summary>
        /// 存料桶的物料指派(cbPartNo 存入 PartNo); 变更留在 dt 中供 uptBucketStocks 使用
        /// </summary>
        public void SaveBuckets(DataTable dt, DataGridView dgv)
        {
            DB db = new DB();
            foreach (DataRow dr in dt.Rows)
            {
                // Only edited rows are written; added or deleted grid rows are not saved here.
                if (dr.RowState != DataRowState.Modified)
                    continue;
                // The row is found by its current BucketNo and given its cbPartNo and EditTime;
                // dgv is not used.
                db.ExecuteNonQuery("update [t_Bucket] set [PartNo]=@PartNo,[EditTime]=@EditTime where [BucketNo]=@BucketNo",
                    db.CreateParameter("@PartNo", dr["cbPartNo"]), db.CreateParameter("@EditTime", dr["EditTime"]), db.CreateParameter("@BucketNo", dr["BucketNo"]));
            }
        }

        /// <summary>
        /// 换了物料的料桶, 原物料的存量清零
        /// </summary>
        public void uptBucketStocks(DataTable dt)
        {
            DB db = new DB();
            foreach (DataRow dr in dt.Rows)
            {
                // Compares the loaded and current cbPartNo. A bucket changed from P1 to P2 gets
                // Qty 0, while a row edited only in other columns keeps its stock; two DBNull
                // values count as equal.
                if (dr.RowState == DataRowState.Modified && !dr["cbPartNo", DataRowVersion.Original].Equals(dr["cbPartNo"]))
                    db.ExecuteNonQuery("update [t_Bucket] set [Qty]=0 where [BucketNo]=@BucketNo", db.CreateParameter("@BucketNo", dr["BucketNo"]));
            }
        }

        /// <summary>
        /// 存 dt 的变更: 删除的行按原键值删, 新增的行插入, 修改的行按原键值更新
        /// </summary>
        static void SaveChanges(DataTable dt, DataGridView dgv, string table, string key)
        {
            List<string> cols = new List<string>();
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                // Columns come from each grid column's DataPropertyName, skipping unbound columns,
                // id, names missing from dt and duplicates. Hidden grid columns still count, but
                // dt columns without a grid column are never written.
                if (!string.IsNullOrEmpty(c.DataPropertyName) && c.DataPropertyName != "id" && dt.Columns.Contains(c.DataPropertyName) && !cols.Contains(c.DataPropertyName))
                    cols.Add(c.DataPropertyName);
            }
            DB db = new DB();
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Unchanged)
                    continue;
                if (dr.RowState == DataRowState.Deleted)
                {
                    // A deleted row only exposes its Original version, so the key is read from
                    // there.
                    db.ExecuteNonQuery("delete from [" + table + "] where [" + key + "]=@key", db.CreateParameter("@key", dr[key, DataRowVersion.Original]));
                    continue;
                }
                List<DbParameter> ps = new List<DbParameter>();
                List<string> sets = new List<string>();
                // Parameters are numbered by column position: @p0 for the first column, @p1 for
                // the next.
                for (int i = 0; i < cols.Count; i++)
                {
                    ps.Add(db.CreateParameter("@p" + i, dr[cols[i]]));
                    sets.Add("[" + cols[i] + "]=@p" + i);
                }
                if (dr.RowState == DataRowState.Added)
                {
                    // With columns PartNo and PartName this builds "insert into
                    // [t_Parts]([PartNo],[PartName]) values(@p0,@p1)".
                    db.ExecuteNonQuery("insert into [" + table + "]([" + string.Join("],[", cols) + "]) values(@p" + string.Join(",@p", Indexes(cols.Count)) + ")", ps.ToArray());
                }
                else
                {
                    // The original key is used so a row whose PartNo was edited is still found and
                    // given the new number.
                    ps.Add(db.CreateParameter("@key", dr[key, DataRowVersion.Original]));
                    db.ExecuteNonQuery("update [" + table + "] set " + string.Join(",", sets) + " where [" + key + "]=@key", ps.ToArray());
                }
            }
        }

        static string[] Indexes(int n)
        {
            // Gives the index texts "0" to n-1; Indexes(3) yields "0","1","2" for the values list.
            string[] a = new string[n];
            for (int i = 0; i < n; i++) a[i] = i.ToString();
            return a;
        }
    }
}
