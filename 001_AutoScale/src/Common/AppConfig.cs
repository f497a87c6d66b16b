using System;
using System.Data;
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

        public AppConfig()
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
            dgvAppConfig.DataSource = dt;
            dgvAppConfig.DataBindingComplete += (s, e) => dgvAppConfig.Columns["ConfigKey"].ReadOnly = true;
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            Validate();
            new B_AppConfig().SaveAppConfig(dt);
            MessageBox.Show("执行成功!");
        }
    }
}
