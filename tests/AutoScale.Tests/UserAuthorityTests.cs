/*
 * Drives the user-authority forms the way an operator would, then checks the result through the
 * business classes. Each test gets a fresh instance from xUnit, so the constructor's host,
 * language and login and the Dispose that closes the host wrap every test. The forms' controls are
 * reached by field name through FormHost's Field and opened through Shown. Any message box the
 * forms raise is answered Yes and its text lands in boxes, so a test can assert the exact message
 * sequence. Tests keep apart by their own T_G/T_U numbers and delete what they are about to
 * create.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UserAuthority.BLL;
using UserAuthority.Common;
using UserAuthority.FormsStyle2;
using UserAuthority.Model;
using Xunit;
using static AutoScale.Tests.FormHost;

namespace AutoScale.Tests
{
    /// <summary>
    /// Users, groups, rights and fingerprints (part 017) through its forms under Mono + Xvfb.
    /// </summary>
    public class UserAuthorityTests : IDisposable
    {
        // the text of each message box the code under test shows (host answers it)
        readonly List<string> boxes = new List<string>();
        readonly FormHost host;

        public UserAuthorityTests()
        {
            // Yes is the answer every box gets, so confirmations such as the group delete or the
            // factory reset go ahead.
            host = new FormHost(boxes, DialogResult.Yes);
            // The texts asserted in these tests, on boxes and on labels, are the zh-CN ones.
            Mtd.Language = "zh-CN";
            // Every test starts logged in as LanteBex; the print-view test reads that name back
            // unchanged.
            Assert.True(new B_User().Login("LanteBex", "123456"));
        }

        public void Dispose()
        {
            host.Dispose();
        }

        /// <summary>
        /// Setting Text directly stands in for typing; no key events are raised.
        /// </summary>
        static void Type(object form, string name, string text)
        {
            Field<Control>(form, name).Text = text;
        }

        static void NewGroup(string groupNo)
        {
            // Deleting first means the asserted AddGroup starts from no group of that number,
            // whatever an earlier run left behind.
            new B_User().DeleteGroup(groupNo);
            Assert.True(new B_User().AddGroup(new UserGroupModel() { GroupNo = groupNo, GroupName = groupNo, GroupNameText = groupNo, IsValid = 1 }));
        }

        [Fact]
        public void GroupUserAndMappingMadeInTheFormsLetTheUserLogInWithTheChangedPassword()
        {
            new B_User().DeleteGroup("T_G1");
            frm_UserGroup fg = Shown(new frm_UserGroup());
            Type(fg, "txtGroupNo", "T_G1");
            Type(fg, "txtGroupNameText", "Test group");
            Field<Button>(fg, "btnAdd").PerformClick();
            // The grid is refreshed by the add itself; the new group is found by its UserGroupNo
            // cell.
            Assert.Contains(Field<DataGridView>(fg, "dgvGroup").Rows.Cast<DataGridViewRow>(), r => r.Cells["UserGroupNo"].Value.ToString() == "T_G1");

            frm_User fu = Shown(new frm_User());
            Type(fu, "txtUserNo", "T_U1");
            Type(fu, "txtUserName", "t_u1");
            Type(fu, "txtPassword", "old");
            // The group combo is keyed by group number.
            Field<ComboBox>(fu, "cbUserGroup").SelectedValue = "T_G1";
            Field<CheckBox>(fu, "chkIsValid").Checked = true;
            Field<Button>(fu, "btnAdd").PerformClick();

            frm_UserGroupMapping fm = Shown(new frm_UserGroupMapping());
            // The user combo is keyed by user name (t_u1), not by user number (T_U1).
            Field<ComboBox>(fm, "cbUser").SelectedValue = "t_u1";
            Field<ComboBox>(fm, "cbGroup").SelectedValue = "T_G1";
            Field<Button>(fm, "btnAdd").PerformClick();
            Assert.Equal(1, Field<DataGridView>(fm, "dgvGroup").Rows.Count);

            // Logging in as t_u1 makes it the user whose password the change form replaces; the
            // later login with "new" shows it was t_u1's.
            Assert.True(new B_User().Login("t_u1", "old"));
            frm_UserChangePassword fp = Shown(new frm_UserChangePassword());
            Type(fp, "txtOldPassword", "old");
            Type(fp, "txtNewPassword", "new");
            Type(fp, "txtConfirmPassword", "new");
            Field<Button>(fp, "btnOK").PerformClick();
            // Exactly one box is raised across the three forms, the one from the password change.
            Assert.Equal(new[] { "密码修改成功" }, boxes);

            frm_Login fl = Shown(new frm_Login(""));
            Type(fl, "txtUserName", "t_u1");
            Type(fl, "txtPassword", "old");
            Field<Button>(fl, "btnOK").PerformClick();
            // A refused login is reported on the form's label, not in a box, so boxes still holds
            // the single entry.
            Assert.Equal("用户名或密码错误", Field<Label>(fl, "lblMsg").Text);
            Type(fl, "txtPassword", "new");
            Field<Button>(fl, "btnOK").PerformClick();
            Assert.Equal(DialogResult.OK, fl.DialogResult);
            Assert.Equal("T_G1", Mtd.UserGroupNo);
            // The login also sets the current group, so the rights read here are T_G1's, and they
            // include Finish on menu M037.
            Assert.Contains(new B_Api().GetAuthByMenuNo("M037"), a => a.AuthNo == "Finish");
        }

        [Fact]
        public void WrongOldPasswordOrUnequalNewOnesLeaveThePassword()
        {
            NewGroup("T_G2");
            new B_User().AddUser(new UserModel() { UserNo = "T_U2", UserName = "t_u2", Password = "old", UserGroupNo = "T_G2", IsValid = 1 });
            Assert.True(new B_User().Login("t_u2", "old"));
            frm_UserChangePassword fp = Shown(new frm_UserChangePassword());
            Type(fp, "txtOldPassword", "wrong");
            Type(fp, "txtNewPassword", "new");
            Type(fp, "txtConfirmPassword", "new");
            // The first attempt fails on the old password; the second fixes that but makes the
            // confirmation differ from "new".
            Field<Button>(fp, "btnOK").PerformClick();
            Type(fp, "txtOldPassword", "old");
            Type(fp, "txtConfirmPassword", "other");
            Field<Button>(fp, "btnOK").PerformClick();
            // One box per failed attempt, in the order they were made.
            Assert.Equal(new[] { "原密码错误", "两次输入的新密码不一致" }, boxes);
            // Neither attempt changed the stored password.
            Assert.False(new B_User().Login("t_u2", "new"));
            Assert.True(new B_User().Login("t_u2", "old"));
        }

        [Fact]
        public void RightTickedInTheGroupRightsEditorIsReadBackAndUntickingTheMenuTakesItAway()
        {
            NewGroup("T_G3");
            new B_Management().UpdateGroupAuth("T_G3", "M037", "Reset", 2, "0");
            frm_GroupAuthUserWinform fw = Shown(new frm_GroupAuthUserWinform());
            Field<ComboBox>(fw, "cbRoles").SelectedValue = "T_G3";
            TreeView menus = Field<TreeView>(fw, "atMenu");
            // Selecting the menu node loads that menu's rights into tvAuth, so the Reset node
            // exists only after this line.
            menus.SelectedNode = Nodes(menus).First(n => n.Tag.ToString() == "M037");
            Nodes(Field<TreeView>(fw, "tvAuth")).First(n => n.Tag.ToString() == "Reset").Checked = true;
            // Ticking writes at once: there is no save click between the tick and this read.
            Assert.Contains(new B_Auth().GetRoleAuthByRole("T_G3", "M037").Rows.Cast<DataRow>(), r => r["AuthNo"].ToString() == "Reset");

            Nodes(menus).First(n => n.Tag.ToString() == "M037").Checked = false;
            // Unticking the menu removes both its right rows and the group's menu row.
            Assert.Empty(new B_Auth().GetRoleAuthByRole("T_G3", "M037").Rows);
            Assert.DoesNotContain(new B_Auth().GetRoleAuthMenuByRole("T_G3").Rows.Cast<DataRow>(), r => r["MenuNo"].ToString() == "M037");
            Assert.Empty(boxes);
        }

        [Fact]
        public void TheEditorKeepsEveryMenuOfTheSaGroup()
        {
            frm_GroupAuthUserWinform fw = Shown(new frm_GroupAuthUserWinform());
            Field<ComboBox>(fw, "cbRoles").SelectedValue = "sa";
            // For the sa group the untick does not take the menu away.
            Nodes(Field<TreeView>(fw, "atMenu")).First(n => n.Tag.ToString() == "M037").Checked = false;
            Assert.Contains(new B_Auth().GetRoleAuthMenuByRole("sa").Rows.Cast<DataRow>(), r => r["MenuNo"].ToString() == "M037");
        }

        static IEnumerable<TreeNode> Nodes(TreeView tree)
        {
            // The walk is depth-first with a stack, so nodes do not come in display order; callers
            // choose by Tag, not by position.
            Stack<TreeNode> stack = new Stack<TreeNode>(tree.Nodes.Cast<TreeNode>());
            while (stack.Count > 0)
            {
                TreeNode n = stack.Pop();
                yield return n;
                foreach (TreeNode c in n.Nodes) stack.Push(c);
            }
        }

        [Fact]
        public void FactoryResetLeavesTheSaGroupWithEveryRight()
        {
            NewGroup("T_G4");
            new B_User().AddUser(new UserModel() { UserNo = "T_U4", UserName = "t_u4", Password = "p", UserGroupNo = "T_G4", IsValid = 1 });
            // Changes sa's M034 entry before the reset, so the closing count shows that the reset
            // puts every menu back.
            new B_Management().UpdateGroupMenu("sa", "M034", 2);
            frm_Init fi = Shown(new frm_Init());
            Field<Button>(fi, "btnReset").PerformClick();
            Assert.Equal(new[] { "恢复出厂设置成功" }, boxes);
            // After the reset only the sa group is left.
            Assert.Equal(new[] { "sa" }, new B_User().GetUserGroup().Rows.Cast<DataRow>().Select(r => r["UserGroupNo"].ToString()));
            // Users of the other groups are gone with them.
            Assert.False(new B_User().Login("t_u4", "p"));
            // Constructed only for its effect before Mtd.dtMenu is read on the next line.
            new B_Menu();
            Assert.Equal(Mtd.dtMenu.Rows.Count, new B_Auth().GetRoleAuthMenuByRole("sa").Rows.Count);
        }

        [Fact]
        public void DeletingAGroupInItsFormDeletesItsUsers()
        {
            NewGroup("T_G5");
            // The quote and the comment markers in Notes check that the text is stored and read
            // back verbatim.
            new B_User().AddUser(new UserModel() { UserNo = "T_U5", UserName = "t_u5", Password = "p", UserGroupNo = "T_G5", IsValid = 1, Notes = "it's -- /* not a comment" });
            Assert.Contains(new B_User().GetUserNotSa().Rows.Cast<DataRow>(), r => r["Notes"].ToString() == "it's -- /* not a comment");
            frm_UserGroup fg = Shown(new frm_UserGroup());
            DataGridView dgv = Field<DataGridView>(fg, "dgvGroup");
            // The delete button acts on the selected grid row.
            dgv.Rows.Cast<DataGridViewRow>().First(r => r.Cells["UserGroupNo"].Value.ToString() == "T_G5").Selected = true;
            Field<Button>(fg, "btnDelete").PerformClick();
            // Both the group and its user are gone after the one delete.
            Assert.False(new B_User().CheckUserNameIfExists("t_u5"));
            Assert.False(new B_User().CheckGroupNoIfExists("T_G5"));
        }

        [Fact]
        public void InvalidUserIsRefused()
        {
            NewGroup("T_G6");
            new B_User().AddUser(new UserModel() { UserNo = "T_U6", UserName = "t_u6", Password = "p", UserGroupNo = "T_G6", IsValid = 0 });
            Assert.False(new B_User().Login("t_u6", "p"));
        }

        /// <summary>
        /// The program's readers of the user (Common.Mtd.UserName) get the one the login set: M058's print view names him.
        /// </summary>
        [Fact]
        public void ScaleCheckPrintViewNamesTheLoggedInUser()
        {
            AutoScale.Forms.ReportsForms.frm_Rpt_RdlcAutoCheckScaleRecord fr = Shown(new AutoScale.Forms.ReportsForms.frm_Rpt_RdlcAutoCheckScaleRecord(new DataTable()));
            Assert.Equal("LanteBex", Field<Microsoft.Reporting.WinForms.ReportViewer>(fr, "reportViewer1").LocalReport.Parameters["LoginUser"].Values[0]);
        }

        [Fact]
        public void FingerprintFormsOpenAndReportNoReader()
        {
            NewGroup("T_G7");
            new B_User().AddUser(new UserModel() { UserNo = "T_U7", UserName = "t_u7", Password = "p", UserGroupNo = "T_G7", IsValid = 1 });
            // Fingerprint use is switched on before the forms are opened.
            Mtd.IsUseFinger = true;
            frm_UserFingerManage fm = Shown(new frm_UserFingerManage());
            Assert.Contains(Field<DataGridView>(fm, "dgvUser").Rows.Cast<DataGridViewRow>(), r => r.Cells["UserNo"].Value.ToString() == "T_U7");

            frm_FingerRegister fr = Shown(new frm_FingerRegister("T_U7", "t_u7"));
            Label msg = Field<Label>(fr, "lblMsg");
            // Polls up to 500 × 20 ms = 10 s, pumping messages so the form's device attempt can
            // post its result to the label.
            for (int i = 0; i < 500 && msg.Text == ""; i++)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
            Assert.Equal("指纹设备连接失败", msg.Text);
            // After the failure the register button stays disabled, and no box is shown.
            Assert.False(Field<Button>(fr, "btnRegister").Enabled);
            Assert.Empty(boxes);
        }
    }
}
