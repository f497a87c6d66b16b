namespace UserAuthority.FormsStyle2
{
partial class frm_UserFingerManage
{
    /// <summary>
    /// 必需的设计器变量。
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// 清理所有正在使用的资源。
    /// </summary>
    /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region 组件设计器生成的代码

    /// <summary>
    /// 设计器支持所需的方法 - 不要
    /// 使用代码编辑器修改此方法的内容。
    /// </summary>
    private void InitializeComponent()
    {
            this.components = new System.ComponentModel.Container();
            this.grpUser = new System.Windows.Forms.GroupBox();
            this.dgvUser = new System.Windows.Forms.DataGridView();
            this.UserNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserNickName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserNotes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserCreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UserIsValid = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.CardNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.grpFinger = new System.Windows.Forms.GroupBox();
            this.dgvFinger = new System.Windows.Forms.DataGridView();
            this.id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FingerFPID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Notes = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.CreateTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmsFinger = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDelete = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).BeginInit();
            this.grpUser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).BeginInit();
            this.grpFinger.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvFinger)).BeginInit();
            this.cmsFinger.SuspendLayout();
            this.SuspendLayout();
            // 
            // grpUser
            // 
            this.grpUser.Controls.Add(this.dgvUser);
            this.grpUser.Location = new System.Drawing.Point(8, 8);
            this.grpUser.Name = "grpUser";
            this.grpUser.Size = new System.Drawing.Size(779, 705);
            this.grpUser.TabIndex = 1;
            this.grpUser.TabStop = false;
            this.grpUser.Text = "用户";
            // 
            // dgvUser
            // 
            this.dgvUser.AllowUserToAddRows = false;
            this.dgvUser.AllowUserToResizeRows = false;
            this.dgvUser.BackgroundColor = System.Drawing.Color.White;
            this.dgvUser.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvUser.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.UserNo,
            this.UserName,
            this.UserNickName,
            this.UserNotes,
            this.UserCreateTime,
            this.UserIsValid,
            this.CardNo});
            this.dgvUser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvUser.Location = new System.Drawing.Point(3, 17);
            this.dgvUser.Name = "dgvUser";
            this.dgvUser.ReadOnly = true;
            this.dgvUser.RowHeadersVisible = false;
            this.dgvUser.RowTemplate.Height = 23;
            this.dgvUser.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvUser.Size = new System.Drawing.Size(773, 685);
            this.dgvUser.TabIndex = 0;
            this.dgvUser.SelectionChanged += new System.EventHandler(this.dgvUser_SelectionChanged);
            // 
            // UserNo
            // 
            this.UserNo.DataPropertyName = "UserNo";
            this.UserNo.HeaderText = "用户编号";
            this.UserNo.Name = "UserNo";
            this.UserNo.ReadOnly = true;
            this.UserNo.Visible = false;
            // 
            // UserName
            // 
            this.UserName.DataPropertyName = "UserName";
            this.UserName.HeaderText = "用户登录名";
            this.UserName.Name = "UserName";
            this.UserName.ReadOnly = true;
            // 
            // UserNickName
            // 
            this.UserNickName.DataPropertyName = "UserNickName";
            this.UserNickName.HeaderText = "用户名称";
            this.UserNickName.Name = "UserNickName";
            this.UserNickName.ReadOnly = true;
            // 
            // UserNotes
            // 
            this.UserNotes.DataPropertyName = "Notes";
            this.UserNotes.HeaderText = "备注";
            this.UserNotes.Name = "UserNotes";
            this.UserNotes.ReadOnly = true;
            // 
            // UserCreateTime
            // 
            this.UserCreateTime.DataPropertyName = "CreateTime";
            this.UserCreateTime.HeaderText = "创建时间";
            this.UserCreateTime.Name = "UserCreateTime";
            this.UserCreateTime.ReadOnly = true;
            // 
            // UserIsValid
            // 
            this.UserIsValid.DataPropertyName = "IsValid";
            this.UserIsValid.HeaderText = "有效";
            this.UserIsValid.Name = "UserIsValid";
            this.UserIsValid.ReadOnly = true;
            this.UserIsValid.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.UserIsValid.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // CardNo
            // 
            this.CardNo.DataPropertyName = "CardNo";
            this.CardNo.HeaderText = "卡号";
            this.CardNo.Name = "CardNo";
            this.CardNo.ReadOnly = true;
            // 
            // grpFinger
            // 
            this.grpFinger.Controls.Add(this.dgvFinger);
            this.grpFinger.Location = new System.Drawing.Point(793, 8);
            this.grpFinger.Name = "grpFinger";
            this.grpFinger.Size = new System.Drawing.Size(529, 705);
            this.grpFinger.TabIndex = 2;
            this.grpFinger.TabStop = false;
            this.grpFinger.Text = "指纹";
            // 
            // dgvFinger
            // 
            this.dgvFinger.AllowUserToAddRows = false;
            this.dgvFinger.AllowUserToResizeRows = false;
            this.dgvFinger.BackgroundColor = System.Drawing.Color.White;
            this.dgvFinger.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvFinger.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.id,
            this.FingerFPID,
            this.Notes,
            this.CreateTime});
            this.dgvFinger.ContextMenuStrip = this.cmsFinger;
            this.dgvFinger.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvFinger.Location = new System.Drawing.Point(3, 17);
            this.dgvFinger.Name = "dgvFinger";
            this.dgvFinger.ReadOnly = true;
            this.dgvFinger.RowHeadersVisible = false;
            this.dgvFinger.RowTemplate.Height = 23;
            this.dgvFinger.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvFinger.Size = new System.Drawing.Size(523, 685);
            this.dgvFinger.TabIndex = 0;
            // 
            // id
            // 
            this.id.DataPropertyName = "id";
            this.id.HeaderText = "id";
            this.id.Name = "id";
            this.id.ReadOnly = true;
            this.id.Visible = false;
            // 
            // FingerFPID
            // 
            this.FingerFPID.DataPropertyName = "FingerFPID";
            this.FingerFPID.HeaderText = "指纹编号";
            this.FingerFPID.Name = "FingerFPID";
            this.FingerFPID.ReadOnly = true;
            // 
            // Notes
            // 
            this.Notes.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.Notes.DataPropertyName = "Notes";
            this.Notes.HeaderText = "备注";
            this.Notes.Name = "Notes";
            this.Notes.ReadOnly = true;
            this.Notes.Width = 200;
            // 
            // CreateTime
            // 
            this.CreateTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.CreateTime.DataPropertyName = "CreateTime";
            this.CreateTime.HeaderText = "创建时间";
            this.CreateTime.Name = "CreateTime";
            this.CreateTime.ReadOnly = true;
            this.CreateTime.Width = 150;
            // 
            // cmsFinger
            // 
            this.cmsFinger.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiAdd,
            this.tsmiDelete});
            this.cmsFinger.Name = "cmsGroup";
            this.cmsFinger.Size = new System.Drawing.Size(101, 48);
            // 
            // tsmiAdd
            // 
            this.tsmiAdd.Name = "tsmiAdd";
            this.tsmiAdd.Size = new System.Drawing.Size(100, 22);
            this.tsmiAdd.Text = "新增";
            this.tsmiAdd.Click += new System.EventHandler(this.tsmiAdd_Click);
            // 
            // tsmiDelete
            // 
            this.tsmiDelete.Name = "tsmiDelete";
            this.tsmiDelete.Size = new System.Drawing.Size(100, 22);
            this.tsmiDelete.Text = "删除";
            this.tsmiDelete.Click += new System.EventHandler(this.tsmiDelete_Click);
            // 
            // frm_UserFingerManage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1330, 720);
            this.Controls.Add(this.grpFinger);
            this.Controls.Add(this.grpUser);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_UserFingerManage";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "用户指纹管理";
            this.Load += new System.EventHandler(this.frm_UserFingerManage_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dtLang)).EndInit();
            this.grpUser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvUser)).EndInit();
            this.grpFinger.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvFinger)).EndInit();
            this.cmsFinger.ResumeLayout(false);
            this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.GroupBox grpUser;
    private System.Windows.Forms.DataGridView dgvUser;
    private System.Windows.Forms.GroupBox grpFinger;
    private System.Windows.Forms.DataGridView dgvFinger;
    private System.Windows.Forms.DataGridViewTextBoxColumn UserNo;
    private System.Windows.Forms.DataGridViewTextBoxColumn UserName;
    private System.Windows.Forms.DataGridViewTextBoxColumn UserNickName;
    private System.Windows.Forms.DataGridViewTextBoxColumn UserNotes;
    private System.Windows.Forms.DataGridViewTextBoxColumn UserCreateTime;
    private System.Windows.Forms.DataGridViewCheckBoxColumn UserIsValid;
    private System.Windows.Forms.DataGridViewTextBoxColumn CardNo;
    private System.Windows.Forms.ContextMenuStrip cmsFinger;
    private System.Windows.Forms.ToolStripMenuItem tsmiAdd;
    private System.Windows.Forms.ToolStripMenuItem tsmiDelete;
    private System.Windows.Forms.DataGridViewTextBoxColumn id;
    private System.Windows.Forms.DataGridViewTextBoxColumn FingerFPID;
    private System.Windows.Forms.DataGridViewTextBoxColumn Notes;
    private System.Windows.Forms.DataGridViewTextBoxColumn CreateTime;
}
}
