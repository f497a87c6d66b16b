using System.Windows.Forms;

namespace UserAuthority.FormsStyle2
{
    partial class frm_User
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.dgvUser = new System.Windows.Forms.DataGridView();
            this.UserNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserNickName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserGroupNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsValid = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lblUserNo = new System.Windows.Forms.Label();
            this.txtUserNo = new System.Windows.Forms.TextBox();
            this.lblUserName = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.lblUserNickName = new System.Windows.Forms.Label();
            this.txtUserNickName = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.lblUserGroup = new System.Windows.Forms.Label();
            this.cbUserGroup = new System.Windows.Forms.ComboBox();
            this.lblCardNo = new System.Windows.Forms.Label();
            this.txtCardNo = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.chkIsValid = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvUser
            // 
            this.dgvUser.AllowUserToAddRows = false;
            this.dgvUser.AllowUserToResizeRows = false;
            this.dgvUser.BackgroundColor = System.Drawing.Color.White;
            this.dgvUser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserNo,
            this.UserName,
            this.UserNickName,
            this.UserGroupNo,
            this.CardNo,
            this.Notes,
            this.IsValid});
            this.dgvUser.Location = new System.Drawing.Point(8, 8);
            this.dgvUser.MultiSelect = false;
            this.dgvUser.Name = "dgvUser";
            this.dgvUser.ReadOnly = true;
            this.dgvUser.RowHeadersVisible = false;
            this.dgvUser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUser.Size = new System.Drawing.Size(620, 400);
            this.dgvUser.TabIndex = 0;
            this.dgvUser.SelectionChanged += new System.EventHandler(this.dgvUser_SelectionChanged);
            // 
            // UserNo
            // 
            this.UserNo.DataPropertyName = "UserNo";
            this.UserNo.HeaderText = "用户编号";
            this.UserNo.Name = "UserNo";
            // 
            // UserName
            // 
            this.UserName.DataPropertyName = "UserName";
            this.UserName.HeaderText = "用户登录名";
            this.UserName.Name = "UserName";
            // 
            // UserNickName
            // 
            this.UserNickName.DataPropertyName = "UserNickName";
            this.UserNickName.HeaderText = "用户名称";
            this.UserNickName.Name = "UserNickName";
            // 
            // UserGroupNo
            // 
            this.UserGroupNo.DataPropertyName = "UserGroupNo";
            this.UserGroupNo.HeaderText = "用户组";
            this.UserGroupNo.Name = "UserGroupNo";
            // 
            // CardNo
            // 
            this.CardNo.DataPropertyName = "CardNo";
            this.CardNo.HeaderText = "卡号";
            this.CardNo.Name = "CardNo";
            // 
            // Notes
            // 
            this.Notes.DataPropertyName = "Notes";
            this.Notes.HeaderText = "备注";
            this.Notes.Name = "Notes";
            // 
            // IsValid
            // 
            this.IsValid.DataPropertyName = "IsValid";
            this.IsValid.HeaderText = "有效";
            this.IsValid.Name = "IsValid";
            this.IsValid.Width = 50;
            // 
            // lblUserNo
            // 
            this.lblUserNo.Location = new System.Drawing.Point(636, 12);
            this.lblUserNo.Name = "lblUserNo";
            this.lblUserNo.Size = new System.Drawing.Size(80, 17);
            this.lblUserNo.Text = "用户编号";
            this.lblUserNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUserNo
            // 
            this.txtUserNo.Location = new System.Drawing.Point(722, 10);
            this.txtUserNo.Name = "txtUserNo";
            this.txtUserNo.Size = new System.Drawing.Size(150, 21);
            this.txtUserNo.TabIndex = 1;
            // 
            // lblUserName
            // 
            this.lblUserName.Location = new System.Drawing.Point(636, 42);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(80, 17);
            this.lblUserName.Text = "用户登录名";
            this.lblUserName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(722, 40);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(150, 21);
            this.txtUserName.TabIndex = 2;
            // 
            // lblUserNickName
            // 
            this.lblUserNickName.Location = new System.Drawing.Point(636, 72);
            this.lblUserNickName.Name = "lblUserNickName";
            this.lblUserNickName.Size = new System.Drawing.Size(80, 17);
            this.lblUserNickName.Text = "用户名称";
            this.lblUserNickName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtUserNickName
            // 
            this.txtUserNickName.Location = new System.Drawing.Point(722, 70);
            this.txtUserNickName.Name = "txtUserNickName";
            this.txtUserNickName.Size = new System.Drawing.Size(150, 21);
            this.txtUserNickName.TabIndex = 3;
            // 
            // lblPassword
            // 
            this.lblPassword.Location = new System.Drawing.Point(636, 102);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(80, 17);
            this.lblPassword.Text = "密码";
            this.lblPassword.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(722, 100);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(150, 21);
            this.txtPassword.TabIndex = 4;
            this.txtPassword.PasswordChar = '*';
            // 
            // lblUserGroup
            // 
            this.lblUserGroup.Location = new System.Drawing.Point(636, 132);
            this.lblUserGroup.Name = "lblUserGroup";
            this.lblUserGroup.Size = new System.Drawing.Size(80, 17);
            this.lblUserGroup.Text = "用户组";
            this.lblUserGroup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // cbUserGroup
            // 
            this.cbUserGroup.Location = new System.Drawing.Point(722, 130);
            this.cbUserGroup.Name = "cbUserGroup";
            this.cbUserGroup.Size = new System.Drawing.Size(150, 21);
            this.cbUserGroup.TabIndex = 5;
            this.cbUserGroup.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // lblCardNo
            // 
            this.lblCardNo.Location = new System.Drawing.Point(636, 162);
            this.lblCardNo.Name = "lblCardNo";
            this.lblCardNo.Size = new System.Drawing.Size(80, 17);
            this.lblCardNo.Text = "卡号";
            this.lblCardNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCardNo
            // 
            this.txtCardNo.Location = new System.Drawing.Point(722, 160);
            this.txtCardNo.Name = "txtCardNo";
            this.txtCardNo.Size = new System.Drawing.Size(150, 21);
            this.txtCardNo.TabIndex = 6;
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(636, 192);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(80, 17);
            this.lblNotes.Text = "备注";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(722, 190);
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(150, 21);
            this.txtNotes.TabIndex = 7;
            // 
            // chkIsValid
            // 
            this.chkIsValid.Checked = true;
            this.chkIsValid.Location = new System.Drawing.Point(722, 222);
            this.chkIsValid.Name = "chkIsValid";
            this.chkIsValid.Size = new System.Drawing.Size(150, 20);
            this.chkIsValid.TabIndex = 8;
            this.chkIsValid.Text = "有效";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(722, 254);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(150, 23);
            this.btnAdd.TabIndex = 9;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(722, 284);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(150, 23);
            this.btnUpdate.TabIndex = 10;
            this.btnUpdate.Text = "修改";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(722, 314);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(150, 23);
            this.btnDelete.TabIndex = 11;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // frm_User
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 416);
            this.Controls.Add(this.dgvUser);
            this.Controls.Add(this.lblUserNo);
            this.Controls.Add(this.txtUserNo);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.txtUserName);
            this.Controls.Add(this.lblUserNickName);
            this.Controls.Add(this.txtUserNickName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.lblUserGroup);
            this.Controls.Add(this.cbUserGroup);
            this.Controls.Add(this.lblCardNo);
            this.Controls.Add(this.txtCardNo);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.chkIsValid);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_User";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户管理";
            this.Load += new System.EventHandler(this.frm_User_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DataGridView dgvUser;
        private DataGridViewTextBoxColumn UserNo;
        private DataGridViewTextBoxColumn UserName;
        private DataGridViewTextBoxColumn UserNickName;
        private DataGridViewTextBoxColumn UserGroupNo;
        private DataGridViewTextBoxColumn CardNo;
        private DataGridViewTextBoxColumn Notes;
        private DataGridViewCheckBoxColumn IsValid;
        private Label lblUserNo;
        private TextBox txtUserNo;
        private Label lblUserName;
        private TextBox txtUserName;
        private Label lblUserNickName;
        private TextBox txtUserNickName;
        private Label lblPassword;
        private TextBox txtPassword;
        private Label lblUserGroup;
        private ComboBox cbUserGroup;
        private Label lblCardNo;
        private TextBox txtCardNo;
        private Label lblNotes;
        private TextBox txtNotes;
        private CheckBox chkIsValid;
        private Button btnAdd;
        private Button btnUpdate;
        private Button btnDelete;
    }
}
