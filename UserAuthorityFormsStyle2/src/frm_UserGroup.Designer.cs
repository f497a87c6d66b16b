using System.Windows.Forms;

namespace UserAuthority.FormsStyle2
{
    partial class frm_UserGroup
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
            this.dgvGroup = new System.Windows.Forms.DataGridView();
            this.UserGroupNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserGroupName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserGroupNameText = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsValid = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.lblGroupNo = new System.Windows.Forms.Label();
            this.txtGroupNo = new System.Windows.Forms.TextBox();
            this.lblGroupName = new System.Windows.Forms.Label();
            this.txtGroupName = new System.Windows.Forms.TextBox();
            this.lblGroupNameText = new System.Windows.Forms.Label();
            this.txtGroupNameText = new System.Windows.Forms.TextBox();
            this.lblNotes = new System.Windows.Forms.Label();
            this.txtNotes = new System.Windows.Forms.TextBox();
            this.chkIsValid = new System.Windows.Forms.CheckBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnDelete = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroup)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvGroup
            // 
            this.dgvGroup.AllowUserToAddRows = false;
            this.dgvGroup.AllowUserToResizeRows = false;
            this.dgvGroup.BackgroundColor = System.Drawing.Color.White;
            this.dgvGroup.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserGroupNo,
            this.UserGroupName,
            this.UserGroupNameText,
            this.Notes,
            this.IsValid});
            this.dgvGroup.Location = new System.Drawing.Point(8, 8);
            this.dgvGroup.MultiSelect = false;
            this.dgvGroup.Name = "dgvGroup";
            this.dgvGroup.ReadOnly = true;
            this.dgvGroup.RowHeadersVisible = false;
            this.dgvGroup.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvGroup.Size = new System.Drawing.Size(520, 400);
            this.dgvGroup.TabIndex = 0;
            this.dgvGroup.SelectionChanged += new System.EventHandler(this.dgvGroup_SelectionChanged);
            // 
            // UserGroupNo
            // 
            this.UserGroupNo.DataPropertyName = "UserGroupNo";
            this.UserGroupNo.HeaderText = "用户组编号";
            this.UserGroupNo.Name = "UserGroupNo";
            // 
            // UserGroupName
            // 
            this.UserGroupName.DataPropertyName = "UserGroupName";
            this.UserGroupName.HeaderText = "用户组名称";
            this.UserGroupName.Name = "UserGroupName";
            // 
            // UserGroupNameText
            // 
            this.UserGroupNameText.DataPropertyName = "UserGroupNameText";
            this.UserGroupNameText.HeaderText = "显示名称";
            this.UserGroupNameText.Name = "UserGroupNameText";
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
            // lblGroupNo
            // 
            this.lblGroupNo.Location = new System.Drawing.Point(536, 12);
            this.lblGroupNo.Name = "lblGroupNo";
            this.lblGroupNo.Size = new System.Drawing.Size(80, 17);
            this.lblGroupNo.Text = "用户组编号";
            this.lblGroupNo.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtGroupNo
            // 
            this.txtGroupNo.Location = new System.Drawing.Point(622, 10);
            this.txtGroupNo.Name = "txtGroupNo";
            this.txtGroupNo.Size = new System.Drawing.Size(150, 21);
            this.txtGroupNo.TabIndex = 1;
            // 
            // lblGroupName
            // 
            this.lblGroupName.Location = new System.Drawing.Point(536, 42);
            this.lblGroupName.Name = "lblGroupName";
            this.lblGroupName.Size = new System.Drawing.Size(80, 17);
            this.lblGroupName.Text = "用户组名称";
            this.lblGroupName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtGroupName
            // 
            this.txtGroupName.Location = new System.Drawing.Point(622, 40);
            this.txtGroupName.Name = "txtGroupName";
            this.txtGroupName.Size = new System.Drawing.Size(150, 21);
            this.txtGroupName.TabIndex = 2;
            // 
            // lblGroupNameText
            // 
            this.lblGroupNameText.Location = new System.Drawing.Point(536, 72);
            this.lblGroupNameText.Name = "lblGroupNameText";
            this.lblGroupNameText.Size = new System.Drawing.Size(80, 17);
            this.lblGroupNameText.Text = "显示名称";
            this.lblGroupNameText.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtGroupNameText
            // 
            this.txtGroupNameText.Location = new System.Drawing.Point(622, 70);
            this.txtGroupNameText.Name = "txtGroupNameText";
            this.txtGroupNameText.Size = new System.Drawing.Size(150, 21);
            this.txtGroupNameText.TabIndex = 3;
            // 
            // lblNotes
            // 
            this.lblNotes.Location = new System.Drawing.Point(536, 102);
            this.lblNotes.Name = "lblNotes";
            this.lblNotes.Size = new System.Drawing.Size(80, 17);
            this.lblNotes.Text = "备注";
            this.lblNotes.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtNotes
            // 
            this.txtNotes.Location = new System.Drawing.Point(622, 100);
            this.txtNotes.Multiline = true;
            this.txtNotes.Name = "txtNotes";
            this.txtNotes.Size = new System.Drawing.Size(150, 60);
            this.txtNotes.TabIndex = 4;
            // 
            // chkIsValid
            // 
            this.chkIsValid.Checked = true;
            this.chkIsValid.Location = new System.Drawing.Point(622, 168);
            this.chkIsValid.Name = "chkIsValid";
            this.chkIsValid.Size = new System.Drawing.Size(150, 20);
            this.chkIsValid.TabIndex = 5;
            this.chkIsValid.Text = "有效";
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(622, 200);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(150, 23);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Text = "新增";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(622, 230);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(150, 23);
            this.btnUpdate.TabIndex = 7;
            this.btnUpdate.Text = "修改";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnDelete
            // 
            this.btnDelete.Location = new System.Drawing.Point(622, 260);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(150, 23);
            this.btnDelete.TabIndex = 8;
            this.btnDelete.Text = "删除";
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // frm_UserGroup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 416);
            this.Controls.Add(this.dgvGroup);
            this.Controls.Add(this.lblGroupNo);
            this.Controls.Add(this.txtGroupNo);
            this.Controls.Add(this.lblGroupName);
            this.Controls.Add(this.txtGroupName);
            this.Controls.Add(this.lblGroupNameText);
            this.Controls.Add(this.txtGroupNameText);
            this.Controls.Add(this.lblNotes);
            this.Controls.Add(this.txtNotes);
            this.Controls.Add(this.chkIsValid);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.btnDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_UserGroup";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户组管理";
            this.Load += new System.EventHandler(this.frm_UserGroup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvGroup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DataGridView dgvGroup;
        private DataGridViewTextBoxColumn UserGroupNo;
        private DataGridViewTextBoxColumn UserGroupName;
        private DataGridViewTextBoxColumn UserGroupNameText;
        private DataGridViewTextBoxColumn Notes;
        private DataGridViewCheckBoxColumn IsValid;
        private Label lblGroupNo;
        private TextBox txtGroupNo;
        private Label lblGroupName;
        private TextBox txtGroupName;
        private Label lblGroupNameText;
        private TextBox txtGroupNameText;
        private Label lblNotes;
        private TextBox txtNotes;
        private CheckBox chkIsValid;
        private Button btnAdd;
        private Button btnUpdate;
        private Button btnDelete;
    }
}
