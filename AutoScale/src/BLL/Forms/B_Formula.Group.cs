/*
 * Maintains formula groups: checks whether a group exists or is used by any formula, deletes a
 * group, and adds one with the next id. DeleteFormulaGroup removes the row without looking at
 * t_Formula; the usage check is the separate CanDeleteFormulaGroup call.
 */
using System;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 配方组维护(表 t_FormulaGroup)
    /// </summary>
    public partial class B_Formula
    {
        /// <summary>
        /// 配方组是否已关联配方(画面为 true 时拒绝删除)
        /// </summary>
        public bool CanDeleteFormulaGroup(string GroupNo)
        {
            DB db = new DB();
            // Returns true when at least one formula references the group, so true means the group
            // is in use.
            return db.ExecuteDataTable("select [GUID] from [t_Formula] where [FormulaGroupNo]=@GroupNo", db.CreateParameter("@GroupNo", GroupNo)).Rows.Count > 0;
        }

        public void DeleteFormulaGroup(string GroupNo)
        {
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_FormulaGroup] where [GroupNo]=@GroupNo", db.CreateParameter("@GroupNo", GroupNo));
        }

        public bool isFormulaGroupExisting(string GroupNo)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [GroupNo] from [t_FormulaGroup] where [GroupNo]=@GroupNo", db.CreateParameter("@GroupNo", GroupNo)).Rows.Count > 0;
        }

        public void AddFormulaGroup(string GroupNo)
        {
            DB db = new DB();
            // The new id is one above the current largest, or 1 for an empty table. For example,
            // ids 1, 2 and 5 give 6.
            int id = Convert.ToInt32(db.ExecuteScalar("select coalesce(max([id]),0) from [t_FormulaGroup]")) + 1;
            // CreateTime and UpdateTime get the same moment from the one @Now parameter.
            db.ExecuteNonQuery("insert into [t_FormulaGroup]([id],[GroupNo],[CreateTime],[UpdateTime]) values(@id,@GroupNo,@Now,@Now)",
                db.CreateParameter("@id", id), db.CreateParameter("@GroupNo", GroupNo), db.CreateParameter("@Now", DateTime.Now));
        }
    }
}
