/*
 * Data access for groups, users, user-group mappings and fingerprints. Each query is built by
 * string formatting: text values pass through SqlText and sit inside quotes, and numeric values
 * are inserted as they are. Changes that take several statements are collected in a list and
 * passed together to db.ExecuteSqlTran_1, while single statements report success as one or more
 * affected rows. AddGroup and DeleteGroup also keep authority items and menu authorities in step,
 * either in the database or, when Mtd.UseXml is set, in Mtd's tables and their XML files. Several
 * queries read the logged-in user from Mtd.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Text;

using UserAuthority.Model;

namespace UserAuthority.DAL
{
    public class D_User:D_Common
    {
        UserAuthority.dbHelper.DB db = new UserAuthority.dbHelper.DB();

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlText(string value)
        {
            // Each single quote is doubled so the value stays inside its '...' literal; for
            // example, it's becomes it''s. Null stays null, and string.Format writes a null
            // argument as nothing, so a null field is stored as '' rather than NULL.
            return value == null ? null : value.Replace("'", "''");
        }

        #region 角色

        /// <summary>
        /// 返回角色数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserGroup()
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendLine("select * from [t_SYS_UserGroup] order by [UserGroupNo]");

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                // The catch only rethrows with the original stack trace, and every method below
                // does the same, so database errors always reach the caller.
                throw;
            }
        }

        /// <summary>
        /// 返回角色数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserGroupNotSa()
        {
            try
            {
                var strSql = new StringBuilder();

                // Both the group numbered 'sa' and any group flagged IsDefault are excluded.
                strSql.AppendLine("select * from [t_SYS_UserGroup]  where UserGroupNo != 'sa' and IsDefault = 0 order by [UserGroupNo]");

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 根据权限菜单号查询角色为两条权限的角色
        /// </summary>
        /// <param name="pMenuNo"></param>
        /// <returns></returns>
        public DataTable GetUserGroupByAuth(string pMenuNo)
        {
            try
            {
                var strSql = new StringBuilder();

                // The logged-in user comes from Mtd.UserName, not from a parameter. The query
                // takes the permission rows of that user's valid groups under pMenuNo with
                // AuthType 2, treats each row's AuthNo as a group number and returns that group.
                // The conditions on t2 drop rows whose AuthNo names no group and leave out default
                // and 'sa' groups. AddGroup creates such rows on M034 and M035 for the creator's
                // group. A group reached through two of the user's groups is returned twice.
                strSql.AppendFormat(@"
 select t2.UserGroupNo,t2.UserGroupName,t2.UserGroupNameText,t2.Notes,t2.CreateTime,t2.UpdateTime,t2.IsValid,t2.IsDefault from t_SYS_UserGroupAuthority t1
 left join t_SYS_UserGroup t2 on t1.AuthNo=t2.UserGroupNo
 where t1.UserGroupNo in (
    select A.UserGroupNo from t_SYS_UserGroupMapping A
      left join t_SYS_UserGroup B
      on A.UserGroupNo = B.UserGroupNo
      where A.UserName='{0}' and B.IsValid=1
)
and t1.MenuNo='{1}'
 -- and t2.IsValid=1 
 and t1.AuthType=2 and t2.IsDefault=0 and t2.UserGroupNo != 'sa'
"
                    , SqlText(UserAuthority.Common.Mtd.UserName)
                    , SqlText(pMenuNo));

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 根据用户名查询对应的角色
        /// </summary>
        /// <param name="pUserName"></param>
        /// <returns></returns>
        public DataTable GetUserGroupByUserName(string pUserName)
        {
            try
            {
                var strSql = new StringBuilder();

                // Invalid groups are included. A mapping to a group number that no longer exists
                // still yields a row, with every column null through the left join.
                strSql.AppendFormat(@"
 select t2.UserGroupNo,t2.UserGroupName,t2.UserGroupNameText,t2.Notes,t2.CreateTime,t2.UpdateTime,t2.IsValid,t2.IsDefault
 from [t_SYS_UserGroupMapping] t1 
 left join t_SYS_UserGroup t2 on t1.[UserGroupNo] = t2.[UserGroupNo]
 where t1.[UserName] = '{0}'"
                    , SqlText(pUserName)
                    );

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        public bool CheckGroupNoIfExists(string pGroupNo)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendFormat("select id from [t_SYS_UserGroup] where [UserGroupNo]='{0}' ", SqlText(pGroupNo));

                DataTable dt = db.ExecuteDataTable(strSql.ToString());

                // Any returned row means the number exists, and a null table counts as not found.
                if (dt != null && dt.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 新增角色
        /// </summary>
        /// <param name="pUgm"></param>
        /// <returns></returns>
        public bool AddGroup(UserGroupModel pUgm)
        {
            try
            {
                // All statements are built first and then sent in one call. In XML mode, Mtd's
                // tables and XML files are updated while the list is being built, before
                // db.ExecuteSqlTran_1 is called.
                var sqlList = new ArrayList();

                var strSql = new StringBuilder();

                // 新建角色
                strSql.AppendFormat(@"
 insert into [t_SYS_UserGroup] (
    [UserGroupNo]
      ,[UserGroupName]
      ,[UserGroupNameText]
      ,[Notes]
      ,[CreateTime]
      ,[UpdateTime]
      ,[IsValid]
  ) values ( 
  '{0}','{1}','{2}','{3}',getdate(),getdate(),{4}
  )
", SqlText(pUgm.GroupNo), SqlText(pUgm.GroupName), SqlText(pUgm.GroupNameText), SqlText(pUgm.Notes),pUgm.IsValid);
                // IsValid is formatted unquoted, so it must format as a number.
                sqlList.Add(strSql.ToString());
                // The builder is reused; without Clear, the next statement would be appended to
                // this one and the list would carry the insert twice.
                strSql.Clear();

                // 给角色赋权限，默认赋超级管理员一样，default为超级管理员
                strSql.AppendFormat(@"
    insert into [t_SYS_UserGroupAuthority] (
    [UserGroupNo]
      ,[MenuNo]
      ,[AuthNo]
      ,[Notes]
      ,[CreateTime]
      ,[AuthType] ) select 
    '{0}'
      ,[MenuNo]
      ,[AuthNo]
      ,[Notes]
      ,getdate()
      ,[AuthType]
 from t_SYS_UserGroupAuthority where UserGroupNo = (
    select top(1) UserGroupNo from t_SYS_UserGroup where IsDefault=1
)
", SqlText(pUgm.GroupNo));

                // Every permission row of the first IsDefault group is copied to the new group,
                // Notes included; ParentAuthNo is not copied. This copy is queued before the
                // M034/M035 grants further down. Run in list order, that means the new group
                // doesn't inherit those grants when the current user's group is the default group.
                sqlList.Add(strSql.ToString());

                // 给角色添加对应的权限【这个后期管理员作权限设置的时候使用】
                if (UserAuthority.Common.Mtd.UseXml)
                {
                    // These are two authority items keyed by the new group number, with AuthType 2
                    // and 0. Rows.Add fills columns by position, so the table's first three
                    // columns must be AuthNo, text and AuthType. Example: group G01 named Sales
                    // adds (G01, Sales, 2) and (G01, Sales, 0).
                    UserAuthority.Common.Mtd.dtAuthority.Rows.Add(new object[] { pUgm.GroupNo, pUgm.GroupNameText, 2 });
                    UserAuthority.Common.Mtd.dtAuthority.Rows.Add(new object[] { pUgm.GroupNo, pUgm.GroupNameText, 0 });
                    // The whole table is saved over the XML file that LoadMenu reads back.
                    _SaveDtToXml(UserAuthority.Common.Mtd.xmlFilePathAuthority, UserAuthority.Common.Mtd.dtAuthority);

                    // Values are positional again: MenuNo, AuthNo, AuthType. M034 gets one row,
                    // and M035 gets two, with AuthType 2 and 0.
                    UserAuthority.Common.Mtd.dtMenuAuth.Rows.Add(new object[] { "M034", pUgm.GroupNo, 2 });
                    UserAuthority.Common.Mtd.dtMenuAuth.Rows.Add(new object[] { "M035", pUgm.GroupNo, 2 });

                    UserAuthority.Common.Mtd.dtMenuAuth.Rows.Add(new object[] { "M035", pUgm.GroupNo, 0 });
                    _SaveDtToXml(UserAuthority.Common.Mtd.xmlFilePathMenuAuth, UserAuthority.Common.Mtd.dtMenuAuth);
                }
                else
                {
                    strSql.Clear();
                    // The database counterpart of the XML items writes two t_SYS_UserAuthority
                    // rows for the new group number, which D_Api.GetAuthority merges into one.
                    strSql.AppendFormat(@"
insert into t_SYS_UserAuthority (
	  AuthNo,Notes,CreateTime,UpdateTime,AuthType
	  ) values (
	  '{0}','{1}',GETDATE(),GETDATE(),2
	  );
	  insert into t_SYS_UserAuthority (
	  AuthNo,Notes,CreateTime,UpdateTime,AuthType
	  ) values (
	  '{0}','{1}',GETDATE(),GETDATE(),0
	  );
", SqlText(pUgm.GroupNo), SqlText(pUgm.GroupNameText));
                    sqlList.Add(strSql.ToString());

                    strSql.Clear();
                    strSql.AppendFormat(@"
insert into t_SYS_MenuAuthority (
	  MenuNo,AuthNo,AuthType,CreateTime) values (
	  'M034', '{0}',2,GETDATE()
	  )
	  insert into t_SYS_MenuAuthority (
	  MenuNo,AuthNo,AuthType,CreateTime) values (
	  'M035', '{0}',2,GETDATE()
	  )
/*
      insert into t_SYS_MenuAuthority (
	  MenuNo,AuthNo,AuthType,CreateTime) values (
	  'M035', '{0}',0,GETDATE()
	  )
*/
", SqlText(pUgm.GroupNo));
                    sqlList.Add(strSql.ToString());
                }

                // 添加用户组查看权限
                strSql.Clear();
                // The current user's group, Mtd.UserGroupNo as set by B_User.Login, receives the
                // new group number as an authority on M034 and M035. GetUserGroupByAuth later
                // finds the new group through these rows.
                strSql.AppendFormat(@"
insert into t_SYS_UserGroupAuthority (
	  UserGroupNo,MenuNo,AuthNo,CreateTime,AuthType
	  ) values (
	  '{0}','M034','{1}',GETDATE(),2
	  )
	  insert into t_SYS_UserGroupAuthority (
	  UserGroupNo,MenuNo,AuthNo,CreateTime,AuthType
	  ) values (
	  '{0}','M035','{1}',GETDATE(),2
	  )
	  insert into t_SYS_UserGroupAuthority (
	  UserGroupNo,MenuNo,AuthNo,CreateTime,AuthType
	  ) values (
	  '{0}','M035','{1}',GETDATE(),0
	  )
", SqlText(UserAuthority.Common.Mtd.UserGroupNo), SqlText(pUgm.GroupNo));
                sqlList.Add(strSql.ToString());

                // The result is whatever db.ExecuteSqlTran_1 reports for the whole list.
                return db.ExecuteSqlTran_1(sqlList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 删除角色
        /// </summary>
        /// <param name="pGroupNo"></param>
        /// <returns></returns>
        public bool DeleteGroup(string pGroupNo)
        {
            try
            {
                // The group is removed along with every permission row it owns or that names it as
                // AuthNo, the users whose own UserGroupNo is the group, and all mappings to it.
                // The t_SYS_UserAuthority delete is commented out with --, so the database keeps
                // the group's authority items; in XML mode they are removed from Mtd.dtAuthority.
                var sqlList = new ArrayList();

                var strSql = new StringBuilder();

                // 角色
                strSql.AppendFormat(@"
 delete from [t_SYS_UserGroup] where [UserGroupNo]= '{0}'
", SqlText(pGroupNo));
                sqlList.Add(strSql.ToString());
                strSql.Clear();

                // 权限
                strSql.AppendFormat(@"
      --权限
	  --delete from t_SYS_UserAuthority where AuthNo = '{0}'

	  -- 用户组权限
	  delete from t_SYS_UserGroupAuthority where UserGroupNo='{0}' or AuthNo='{0}'

	  -- 删除用户
	  delete from t_SYS_User where UserGroupNo='{0}'

      -- 删除用户、角色对应关系
      delete from t_SYS_UserGroupMapping where UserGroupNo='{0}'
", SqlText(pGroupNo));
                sqlList.Add(strSql.ToString());
                strSql.Clear();

                // 角色权限
                if (UserAuthority.Common.Mtd.UseXml)
                {
                    List<int> delIdList = new List<int>();
                    int delId = 0;
                    // The scan runs from the last row to the first, so delIdList ends up in
                    // descending order.
                    for (int i = UserAuthority.Common.Mtd.dtAuthority.Rows.Count - 1; i >= 0; i--)
                    {
                        // Trim allows for padding in stored AuthNo values, while pGroupNo itself
                        // is compared untrimmed.
                        if (UserAuthority.Common.Mtd.dtAuthority.Rows[i]["AuthNo"].ToString().Trim() == pGroupNo)
                        {
                            delIdList.Add(i);
                        }
                    }
                    foreach (var item in delIdList)
                    {
                        delId = item;
                        // Removing the highest index first keeps the remaining indices valid.
                        // Example: matches at rows 1 and 3 give [3, 1]; removing 3 leaves row 1 in
                        // place, whereas removing 1 first would shift the other match to index 2.
                        UserAuthority.Common.Mtd.dtAuthority.Rows.RemoveAt(delId);
                    }
                    _SaveDtToXml(UserAuthority.Common.Mtd.xmlFilePathAuthority, UserAuthority.Common.Mtd.dtAuthority);

                    // The list is reset before the second table is scanned so its indices don't
                    // mix with the first table's.
                    delIdList.Clear();
                    delId = 0;
                    for (int i = UserAuthority.Common.Mtd.dtMenuAuth.Rows.Count - 1; i >= 0; i--)
                    {
                        if (UserAuthority.Common.Mtd.dtMenuAuth.Rows[i]["AuthNo"].ToString().Trim() == pGroupNo)
                        {
                            delIdList.Add(i);
                        }
                    }
                    foreach (var item in delIdList)
                    {
                        delId = item;
                        UserAuthority.Common.Mtd.dtMenuAuth.Rows.RemoveAt(delId);
                    }
                    _SaveDtToXml(UserAuthority.Common.Mtd.xmlFilePathMenuAuth, UserAuthority.Common.Mtd.dtMenuAuth);
                }
                else
                {
                    
                    // The database counterpart of the XML branch deletes only menu authorities.
                    strSql.AppendFormat(@"
-- 窗体权限
	  delete from t_SYS_MenuAuthority where AuthNo='{0}'
", SqlText(pGroupNo));
                    sqlList.Add(strSql.ToString());
                    strSql.Clear();
                }
                return db.ExecuteSqlTran_1(sqlList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 修改角色信息
        /// </summary>
        /// <param name="pUgm"></param>
        /// <returns></returns>
        public bool UpdateGroup(UserGroupModel pUgm)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendFormat(@"
 update [t_SYS_UserGroup] set
    [UserGroupName]='{0}'
      ,[UserGroupNameText]='{1}'
      ,[Notes]='{2}'
      ,[UpdateTime]=getdate()
      ,[IsValid]={3}
  where UserGroupNo='{4}'
",SqlText(pUgm.GroupName),SqlText(pUgm.GroupNameText),SqlText(pUgm.Notes),pUgm.IsValid,SqlText(pUgm.GroupNo));

                // The result is false when no row has the given GroupNo. The group number is the
                // key, so it cannot be changed here.
                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 获取默认角色
        /// </summary>
        /// <returns></returns>
        public string GetDefaultGroup()
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendLine(@"
 select UserGroupNo from t_SYS_UserGroup where IsDefault=1
");

                DataTable dt = db.ExecuteDataTable(strSql.ToString());

                // The first default group found is returned, or "" when there is none. Without an
                // order by, which default group comes first is up to the database.
                if (dt != null&&dt.Rows.Count>0)
                {
                    return dt.Rows[0]["UserGroupNo"].ToString();
                }
                else
                {
                    return "";
                }
            }
            catch
            {
                throw;
            }
        }

        #endregion

        #region 用户

        /// <summary>
        /// 返回用户数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetUser(string pGroupNo)
        {
            try
            {
                var strSql = new StringBuilder();

                // A null, empty or whitespace group number returns every user.
                if (string.IsNullOrWhiteSpace(pGroupNo))
                {
                    strSql.AppendLine("select * from [t_SYS_User] order by [UserName]");
                }
                else
                {
                    strSql.AppendFormat("select * from [t_SYS_User] where [UserGroupNo]='{0}' order by [UserName]", SqlText(pGroupNo));
                }

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 返回用户数据表
        /// </summary>
        /// <returns></returns>
        public DataTable GetUserNotSa()
        {
            try
            {
                var strSql = new StringBuilder();

                // Only the one user named in the literal is left out; no group is checked.
                strSql.AppendLine("select * from [t_SYS_User] where UserName != 'LanteBex' order by [UserName]");

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        // 根据菜单权限菜单号查询用户
        public DataTable GetUserByAuth(string pMenuNo)
        {
            try
            {
                var strSql = new StringBuilder();

                // This mirrors GetUserGroupByAuth for users: it takes the logged-in user's valid
                // groups, menu pMenuNo and AuthType 1, and matches AuthNo to a user name. Only
                // valid users are returned, and Password and UpdateTime are commented out of the
                // select list.
                strSql.AppendFormat(@"
		select
        t2.[UserName]
      --,t2.[Password]
      ,t2.[UserNickName]
      ,t2.[Notes]
      ,t2.[CreateTime]
      --,t2.[UpdateTime]
      ,t2.[IsValid]
      ,t2.[CardNo]
    from t_SYS_UserGroupAuthority t1
 left join t_SYS_User t2 on t1.AuthNo=t2.UserName
 where t1.UserGroupNo in (
	  select A.UserGroupNo from t_SYS_UserGroupMapping A
  left join t_SYS_UserGroup B
  on A.UserGroupNo = B.UserGroupNo
  where A.UserName='{0}' and B.IsValid=1
 ) and t1.MenuNo='{1}'
 and t2.IsValid=1 
 and t1.AuthType=1
", SqlText(UserAuthority.Common.Mtd.UserName), SqlText(pMenuNo));

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// [初步登录窗体用]检查用户编号是否存在
        /// </summary>
        /// <param name="pUserNo"></param>
        /// <returns></returns>
        public bool CheckUserNoIfExists(string pUserNo)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendFormat("select id from [t_SYS_User] where [UserNo]='{0}' ", SqlText(pUserNo));

                DataTable dt = db.ExecuteDataTable(strSql.ToString());

                if (dt != null && dt.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// [用户管理窗体用]检查用户名是否存在
        /// </summary>
        /// <param name="pUserName"></param>
        /// <returns></returns>
        public bool CheckUserNameIfExists(string pUserName)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendFormat("select id from [t_SYS_User] where [UserName]='{0}' ", SqlText(pUserName));

                DataTable dt = db.ExecuteDataTable(strSql.ToString());

                if (dt != null && dt.Rows.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        public bool AddUser(UserModel pUm)
        {
            try
            {
                var strSql = new StringBuilder();

                // Only the user row is inserted; UserGroupNo is not added to
                // t_SYS_UserGroupMapping, which takes a separate AddUserGroupMapping call.
                strSql.AppendFormat(@"
 insert into [t_SYS_User] (
    [UserNo]
      ,[UserName]
      ,[UserNickName]
      ,[Notes]
      ,[CreateTime]
      ,[UpdateTime]
      ,[IsValid]
    ,UserGroupNo
    ,Password
    ,CardNo
  ) values ( 
  '{0}','{1}','{2}','{3}',getdate(),getdate(),{4},'{5}','{6}','{7}'
  )
", SqlText(pUm.UserNo), SqlText(pUm.UserName), SqlText(pUm.UserNickName), SqlText(pUm.Notes), pUm.IsValid
 , SqlText(pUm.UserGroupNo), SqlText(pUm.Password), SqlText(pUm.CardNo)
 );

                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        public bool DeleteUser(string pUserName)
        {
            try
            {
                var sqlList = new ArrayList();

                var strSql = new StringBuilder();

                // Both deletes go in one statement text keyed by UserName. Rows in
                // t_SYS_UserFinger, which are keyed by UserNo, are not touched.
                strSql.AppendFormat(@"
 delete from [t_SYS_User] where [UserName]= '{0}'

 -- 删除用户、角色对应关系
      delete from t_SYS_UserGroupMapping where [UserName]= '{0}'
", SqlText(pUserName));
                sqlList.Add(strSql.ToString());

                return db.ExecuteSqlTran_1(sqlList);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 修改用户信息
        /// </summary>
        /// <param name="pUm"></param>
        /// <returns></returns>
        public bool UpdateUser(UserModel pUm)
        {
            try
            {
                // 不修改密码
                var strSql = new StringBuilder();
                // A null or blank Password selects the statement that leaves the stored password
                // as it is. Both statements match on UserName and set UserName to that same value,
                // so a user can't be renamed here, and the UserNo condition is commented out.
                if (string.IsNullOrWhiteSpace(pUm.Password))
                {
                    strSql.AppendFormat(@"
 update [t_SYS_User] set
    [UserName]='{0}'
      ,[UserNickName]='{1}'
      ,[UserGroupNo]='{2}'
      ,[Notes]='{3}'
      ,[UpdateTime]=GETDATE()
      ,[IsValid]={4}
    ,[CardNo]='{5}'
  --where UserNo='{6}'
    where UserName='{6}'
"
    , SqlText(pUm.UserName), SqlText(pUm.UserNickName), SqlText(pUm.UserGroupNo), SqlText(pUm.Notes), pUm.IsValid
    , SqlText(pUm.CardNo), SqlText(pUm.UserName));
                }
                else
                {
                    strSql.AppendFormat(@"
 update [t_SYS_User] set
    [UserName]='{0}'
      ,[Password]='{1}'
      ,[UserNickName]='{2}'
      ,[UserGroupNo]='{3}'
      ,[Notes]='{4}'
      ,[UpdateTime]=GETDATE()
      ,[IsValid]={5}
    ,CardNo='{6}'
  --where UserNo='{7}'
where UserName='{7}'
"
    , SqlText(pUm.UserName), SqlText(pUm.Password), SqlText(pUm.UserNickName), SqlText(pUm.UserGroupNo), SqlText(pUm.Notes), pUm.IsValid
    , SqlText(pUm.CardNo), SqlText(pUm.UserName));
                }
                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 重置密码
        /// </summary>
        /// <returns></returns>
        public bool ResetPassword(string pUserName,string pNewPassword)
        {
            try
            {
                var strSql = new StringBuilder();

                // The password is set without checking the old one; the result is false when no
                // user has the name.
                strSql.AppendFormat(@"
update [t_SYS_User] set
    Password='{0}'
where UserName='{1}'
", SqlText(pNewPassword), SqlText(pUserName));

                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <returns></returns>
        public bool ChangePassword(string pUserName, string pNewPassword,string pOldPassword)
        {
            try
            {
                var strSql = new StringBuilder();

                // The old password is part of the where clause, so a wrong old password and an
                // unknown user both give zero rows and return false.
                strSql.AppendFormat(@"
update [t_SYS_User] set
    Password='{0}'
where UserName='{1}' and Password='{2}'
", SqlText(pNewPassword), SqlText(pUserName),SqlText(pOldPassword));

                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 为用户添加角色
        /// </summary>
        /// <param name="pUserName"></param>
        /// <param name="pGroupNo"></param>
        /// <returns></returns>
        public bool AddUserGroupMapping(string pUserName, string pGroupNo)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendFormat(@"
 insert into [t_SYS_UserGroupMapping] (
    [UserName]
      ,[UserGroupNo]
      ,[CreateTime]
      ,[UpdateTime]
  ) values ( 
  '{0}','{1}',getdate(),getdate()
  )
", SqlText(pUserName), SqlText(pGroupNo));

                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        public bool DeleteGroupMapping(string pUserName, string pGroupNo)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendFormat(@"
 delete from [t_SYS_UserGroupMapping] where [UserName]= '{0}' and [UserGroupNo]='{1}'
", SqlText(pUserName), SqlText(pGroupNo));
                // The result is false when the pair was not mapped.
                int i = db.ExecuteNonQuery(strSql.ToString());
                if (i > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 某个用户的指纹
        /// </summary>
        /// <param name="UserNo"></param>
        /// <returns></returns>
        public DataTable GetUserFingers(string UserNo)
        {
            try
            {
                var strSql = new StringBuilder();

                // A blank UserNo drops the where clause and lists every fingerprint. Style 120
                // turns CreateTime into text of the form yyyy-mm-dd hh:mi:ss.
                strSql.AppendLine(string.Format(@"select [id]
                  ,[UserNo]
                  ,[FingerFPID]
                  ,[FingerTemplate]
                  ,[Notes]
                  ,Convert(varchar(20),[CreateTime],120)[CreateTime]
                  from [t_SYS_UserFinger] {0} order by [id]"
                    , string.IsNullOrWhiteSpace(UserNo)?"":string.Format(
                    "where [UserNo] = '{0}'"
                    , SqlText(UserNo)
                    )
                    ));

                return db.ExecuteDataTable(strSql.ToString());
            }
            catch 
            {
                
                throw;
            }
        }

        public bool DelUserFinger(int FingerFpid)
        {
            try
            {
                var strSql = new StringBuilder();
                strSql.AppendLine(" delete t_SYS_UserFinger");
                // Rows are deleted by the [id] column, not by FingerFPID; B_User.DelUserFinger
                // passes its pId here.
                strSql.AppendLine(string.Format(" where [id]= {0}"
                    , FingerFpid
                    )
                    );

                return db.ExecuteNonQuery(strSql.ToString()) > 0;
            }
            catch 
            {
                
                throw;
            }
        }

        public bool AddUserFinger(UserFingerModel UserFinger,ref int FingerFPID)
        {
            try
            {
                var strSql = new StringBuilder();

                // The new number is one more than the highest FingerFPID, so a highest of 7 gives
                // 8. A null result, meaning an empty table, leaves the number at 1.
                strSql.AppendLine(" select top 1 FingerFPID from t_SYS_UserFinger order by FingerFPID desc");
                FingerFPID = 1;
                object obj = db.ExecuteScalar(strSql.ToString());
                if (obj != null) FingerFPID = Convert.ToInt32(obj) + 1;

                strSql.Clear();

                // The ref value is already set when this insert runs, so the caller receives the
                // number even if the insert returns false.
                strSql.AppendFormat(@"
                  insert into [t_SYS_UserFinger] (
                   [UserNo]
                  ,[FingerFPID]
                  ,[FingerTemplate]
                  ,[Notes]
                  ,[CreateTime]) values ('{0}',{1},'{2}','{3}',getdate())"
                    , SqlText(UserFinger.UserNo), FingerFPID, SqlText(UserFinger.FingerTemplate), SqlText(UserFinger.Notes));

                return db.ExecuteNonQuery(strSql.ToString()) > 0;
            }
            catch
            {
                
                throw;
            }
        }

        public string GetUserByFingerFPID(int FingerFPID)
        {
            try
            {
                var strSql = new StringBuilder();

                strSql.AppendLine(string.Format(@"select UserNo from [t_SYS_UserFinger] where [FingerFPID] = {0} ",FingerFPID));

                object user = db.ExecuteScalar(strSql.ToString());
                // The result is "" when no fingerprint has this FingerFPID; if several do, the
                // first value the query returns is used.
                if (user != null) return user.ToString();
                else return "";
            }
            catch
            {
                
                throw;
            }
        }

        #endregion
    }
}
