/*
 * Lists, checks and inserts work groups in t_Groups, keyed by GroupNo.
 */
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 班组(表 t_Groups)
    /// </summary>
    public partial class B_Groups
    {
        /// <summary>
        /// 所有班组: GroupNo, Notes
        /// </summary>
        public DataTable GetGroups()
        {
            return new DB().ExecuteDataTable("select [GroupNo],[Notes] from [t_Groups] order by [GroupNo]");
        }

        /// <summary>
        /// 班组编号是否已存在
        /// </summary>
        public bool isGroupExisting(string GroupNo)
        {
            DB db = new DB();
            // Exact match on GroupNo; AddGroups does not look for an existing number itself.
            return db.ExecuteDataTable("select [GroupNo] from [t_Groups] where [GroupNo]=@GroupNo", db.CreateParameter("@GroupNo", GroupNo)).Rows.Count > 0;
        }

        public void AddGroups(GroupsModel model)
        {
            DB db = new DB();
            // Only GroupNo and Notes are written, from the model as given.
            db.ExecuteNonQuery("insert into [t_Groups]([GroupNo],[Notes]) values(@GroupNo,@Notes)",
                db.CreateParameter("@GroupNo", model.GroupNo), db.CreateParameter("@Notes", model.Notes));
        }
    }
}
