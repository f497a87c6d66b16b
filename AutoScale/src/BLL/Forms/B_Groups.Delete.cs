/*
 * Checks and performs deletion of a work group: isGroupUsed reports whether any shift entry uses
 * the group number, and DeleteGroups removes the t_Groups row without checking this itself.
 */
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_Groups
    {
        /// <summary>
        /// 班组是否已排入班次(t_ShiftEntry), 排入的不可删除
        /// </summary>
        public bool isGroupUsed(string GroupNo)
        {
            DB db = new DB();
            // A single matching t_ShiftEntry row counts as used.
            return db.ExecuteDataTable("select [id] from [t_ShiftEntry] where [GroupNo]=@GroupNo", db.CreateParameter("@GroupNo", GroupNo)).Rows.Count > 0;
        }

        public void DeleteGroups(string GroupNo)
        {
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_Groups] where [GroupNo]=@GroupNo", db.CreateParameter("@GroupNo", GroupNo));
        }
    }
}
