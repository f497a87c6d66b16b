/*
 * Shows the parameter table from B_AppConfig.GetAppConfigList in an editable grid bound to a
 * single DataTable, and hands that same table to SaveAppConfig when Save is clicked. Grid edits
 * reach dt through data binding, and the optional key prefix trims the table before it is bound.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.BLL.Forms;

namespace Common
{
    /// <summary>
    /// 程序参数(表 t_AppConfig): 列出各参数, 改值后存(工厂设定的 AppConfig 按钮打开)
    /// </summary>
    public class AppConfig : Form
    {
        DataGridView dgvAppConfig = new DataGridView();
        Button btnSave = new Button();
        DataTable dt;

        public AppConfig() : this(null)
        {
        }

        /// <summary>
        /// KeyPrefix 不为 null 时只列出以它开头的参数
        /// </summary>
        protected AppConfig(string KeyPrefix)
        {
            Text = "AppConfig";
            Width = 640;
            Height = 420;
            btnSave.Text = "保存";
            btnSave.Dock = DockStyle.Bottom;
            btnSave.Click += btnSave_Click;
            dgvAppConfig.Dock = DockStyle.Fill;
            dgvAppConfig.AllowUserToAddRows = false;
            Controls.Add(dgvAppConfig);
            Controls.Add(btnSave);
            dt = new B_AppConfig().GetAppConfigList();
            if (KeyPrefix != null)
                foreach (DataRow dr in dt.Rows.Cast<DataRow>().Where(r => !r["ConfigKey"].ToString().StartsWith(KeyPrefix)).ToList()) dt.Rows.Remove(dr);
            dgvAppConfig.DataSource = dt;
            dgvAppConfig.DataBindingComplete += (s, e) => dgvAppConfig.Columns["ConfigKey"].ReadOnly = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // Commits a cell still being edited into dt, so the last change is included in the
            // save.
            Validate();
            new B_AppConfig().SaveAppConfig(dt);
            MessageBox.Show("执行成功!");
        }
    }
}
