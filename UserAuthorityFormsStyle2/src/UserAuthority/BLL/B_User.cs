/*
 * Business layer for groups, users, user-group mappings and fingerprints. Almost every method
 * forwards straight to the one D_User held in du and returns its result unchanged. Login is the
 * exception: it queries through D_Api and, on success, writes the user's identity into static Mtd
 * fields. Later calls such as D_User.GetUserGroupByAuth and D_User.AddGroup read those fields, so
 * they depend on Login having run first.
 */
using System.Data;
using UserAuthority.Common;
using UserAuthority.DAL;
using UserAuthority.Model;

namespace UserAuthority.BLL
{
    /// <summary>
    /// 用户、角色、用户角色对应、指纹
    /// </summary>
    public class B_User
    {
        D_User du = new D_User();

        #region 角色
        public DataTable GetUserGroup() { return du.GetUserGroup(); }
        public DataTable GetUserGroupNotSa() { return du.GetUserGroupNotSa(); }
        public DataTable GetUserGroupByAuth(string pMenuNo) { return du.GetUserGroupByAuth(pMenuNo); }
        public DataTable GetUserGroupByUserName(string pUserName) { return du.GetUserGroupByUserName(pUserName); }
        public bool CheckGroupNoIfExists(string pGroupNo) { return du.CheckGroupNoIfExists(pGroupNo); }
        public bool AddGroup(UserGroupModel pUgm) { return du.AddGroup(pUgm); }
        public bool DeleteGroup(string pGroupNo) { return du.DeleteGroup(pGroupNo); }
        public bool UpdateGroup(UserGroupModel pUgm) { return du.UpdateGroup(pUgm); }
        #endregion

        #region 用户
        public DataTable GetUserNotSa() { return du.GetUserNotSa(); }
        public bool CheckUserNameIfExists(string pUserName) { return du.CheckUserNameIfExists(pUserName); }
        public bool AddUser(UserModel pUm) { return du.AddUser(pUm); }
        public bool DeleteUser(string pUserName) { return du.DeleteUser(pUserName); }
        public bool UpdateUser(UserModel pUm) { return du.UpdateUser(pUm); }
        public bool ChangePassword(string pUserName, string pNewPassword, string pOldPassword) { return du.ChangePassword(pUserName, pNewPassword, pOldPassword); }
        public bool AddUserGroupMapping(string pUserName, string pGroupNo) { return du.AddUserGroupMapping(pUserName, pGroupNo); }
        public bool DeleteGroupMapping(string pUserName, string pGroupNo) { return du.DeleteGroupMapping(pUserName, pGroupNo); }

        /// <summary>
        /// 用户名、密码正确且用户有效时记为当前登录用户
        /// </summary>
        public bool Login(string pUserName, string pPassword)
        {
            DataTable dt = new D_Api().Login(pUserName, pPassword);
            // An empty table means the name or password didn't match or the user's IsValid is not
            // 1, and Mtd is then left untouched. Otherwise only the first row is used, and
            // Mtd.UserGroupNo comes from the user row's own UserGroupNo column, not from
            // t_SYS_UserGroupMapping.
            if (dt.Rows.Count == 0) return false;
            Mtd.UserNo = dt.Rows[0]["UserNo"].ToString();
            Mtd.UserName = dt.Rows[0]["UserName"].ToString();
            Mtd.UserNickName = dt.Rows[0]["UserNickName"].ToString();
            Mtd.UserGroupNo = dt.Rows[0]["UserGroupNo"].ToString();
            return true;
        }
        #endregion

        #region 指纹
        public DataTable GetUserFingers(string pUserNo) { return du.GetUserFingers(pUserNo); }
        public bool DelUserFinger(int pId) { return du.DelUserFinger(pId); }
        public string GetUserByFingerFPID(int pFingerFPID) { return du.GetUserByFingerFPID(pFingerFPID); }

        /// <summary>
        /// 新增指纹, pFingerFPID为分配给它的指纹编号
        /// </summary>
        public bool AddUserFinger(UserFingerModel pUfm, out int pFingerFPID)
        {
            // An out parameter must be assigned before it can be passed by ref.
            // D_User.AddUserFinger then overwrites it with the highest existing FingerFPID plus
            // one, or 1 when there is none.
            pFingerFPID = 0;
            return du.AddUserFinger(pUfm, ref pFingerFPID);
        }
        #endregion
    }
}
