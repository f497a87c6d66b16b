/*
 * Runs DB against the configured database's t_SYS_UserGroup table. Each test first deletes its own
 * key so a row from an earlier run cannot interfere, then checks parameter binding and
 * transactional rollback.
 */
using System.Collections;
using System.Data;
using UserAuthority.dbHelper;
using Xunit;

namespace AutoScale.Tests
{
    public class DbHelperTests
    {
        [Fact]
        public void ParameterisedInsertIsReadBack()
        {
            DB db = new DB();
            // Clearing T_DB1 first keeps the insert below from meeting a row left over from a
            // previous run.
            db.ExecuteNonQuery("delete from [t_SYS_UserGroup] where [UserGroupNo] = @no", db.CreateParameter("@no", "T_DB1"));
            int n = db.ExecuteNonQuery("insert into [t_SYS_UserGroup] ([UserGroupNo], [UserGroupName], [CreateTime], [IsValid]) values (@no, @name, getdate(), 1)",
                db.CreateParameter("@no", "T_DB1"), db.CreateParameter("@name", "O'Brien"));
            Assert.Equal(1, n);
            DataTable dt = db.ExecuteDataTable("select * from [t_SYS_UserGroup] where [UserGroupNo] = @no", db.CreateParameter("@no", "T_DB1"));
            Assert.Equal("O'Brien", dt.Rows[0]["UserGroupName"].ToString());
            Assert.Equal("O'Brien", db.ExecuteScalar("select [UserGroupName] from [t_SYS_UserGroup] where [UserGroupNo] = @no", db.CreateParameter("@no", "T_DB1")));
        }

        [Fact]
        public void TransactionRollsBackWhenOneStatementFails()
        {
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_SYS_UserGroup] where [UserGroupNo] = 'T_DB2'");
            ArrayList sqlList = new ArrayList();
            sqlList.Add("insert into [t_SYS_UserGroup] ([UserGroupNo]) values ('T_DB2')");
            sqlList.Add("insert into [t_SYS_UserGroup] ([UserGroupNo]) values ('T_DB2')");
            // Both statements insert the same key, so the second one fails and ExecuteSqlTran_1
            // returns false. The zero row count below shows the first insert was rolled back as
            // well.
            Assert.False(db.ExecuteSqlTran_1(sqlList));
            Assert.Equal(0, db.ExecuteDataTable("select * from [t_SYS_UserGroup] where [UserGroupNo] = 'T_DB2'").Rows.Count);
        }
    }
}
