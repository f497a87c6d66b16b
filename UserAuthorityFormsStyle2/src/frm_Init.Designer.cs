using System.Windows.Forms;

namespace UserAuthority.FormsStyle2
{
    partial class frm_Init
    {
        /// <summary>
        /// 必需的设计器变量
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法
        /// 使用代码编辑器修改此方法的内容
        /// </summary>
        private void InitializeComponent()
        {
            this.btnResetSaAuth = new System.Windows.Forms.Button();
            this.btnResetAllRoleHaveMenuAuth = new System.Windows.Forms.Button();
            this.btnReloadMenuAuthMapping = new System.Windows.Forms.Button();
            this.btnReset = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnResetSaAuth
            // 
            this.btnResetSaAuth.Location = new System.Drawing.Point(44, 87);
            this.btnResetSaAuth.Name = "btnResetSaAuth";
            this.btnResetSaAuth.Size = new System.Drawing.Size(193, 23);
            this.btnResetSaAuth.TabIndex = 0;
            this.btnResetSaAuth.Tag = "";
            this.btnResetSaAuth.Text = "重设sa权限";
            this.btnResetSaAuth.UseVisualStyleBackColor = true;
            this.btnResetSaAuth.Click += new System.EventHandler(this.btnResetSaAuth_Click);
            // 
            // btnResetAllRoleHaveMenuAuth
            // 
            this.btnResetAllRoleHaveMenuAuth.Location = new System.Drawing.Point(44, 122);
            this.btnResetAllRoleHaveMenuAuth.Name = "btnResetAllRoleHaveMenuAuth";
            this.btnResetAllRoleHaveMenuAuth.Size = new System.Drawing.Size(193, 23);
            this.btnResetAllRoleHaveMenuAuth.TabIndex = 1;
            this.btnResetAllRoleHaveMenuAuth.Text = "重设窗体内权限";
            this.btnResetAllRoleHaveMenuAuth.UseVisualStyleBackColor = true;
            this.btnResetAllRoleHaveMenuAuth.Click += new System.EventHandler(this.btnResetAllRoleHaveMenuAuth_Click);
            // 
            // btnReloadMenuAuthMapping
            // 
            this.btnReloadMenuAuthMapping.Location = new System.Drawing.Point(44, 157);
            this.btnReloadMenuAuthMapping.Name = "btnReloadMenuAuthMapping";
            this.btnReloadMenuAuthMapping.Size = new System.Drawing.Size(193, 23);
            this.btnReloadMenuAuthMapping.TabIndex = 2;
            this.btnReloadMenuAuthMapping.Text = "重设level-1、2、3角色权限";
            this.btnReloadMenuAuthMapping.UseVisualStyleBackColor = true;
            this.btnReloadMenuAuthMapping.Visible = false;
            // 
            // btnReset
            // 
            this.btnReset.Location = new System.Drawing.Point(44, 52);
            this.btnReset.Name = "btnReset";
            this.btnReset.Size = new System.Drawing.Size(193, 23);
            this.btnReset.TabIndex = 3;
            this.btnReset.Tag = "";
            this.btnReset.Text = "恢复出厂设置";
            this.btnReset.UseVisualStyleBackColor = true;
            this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
            // 
            // frm_Init
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Controls.Add(this.btnReset);
            this.Controls.Add(this.btnReloadMenuAuthMapping);
            this.Controls.Add(this.btnResetAllRoleHaveMenuAuth);
            this.Controls.Add(this.btnResetSaAuth);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_Init";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "权限管理初始化";
            this.ResumeLayout(false);

        }

        #endregion

        private Button btnResetSaAuth;
        private Button btnResetAllRoleHaveMenuAuth;
        private Button btnReloadMenuAuthMapping;

        private Button btnReset;

    }
}
