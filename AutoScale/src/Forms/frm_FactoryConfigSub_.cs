/*
 * Shows the menu level table in an editable grid and writes edits back through B_SystemConfig.
 * dtMenuLevels is both the grid's data source and the table passed to the save call. After a save
 * it is reloaded, and FinishModified tells listeners the levels changed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.BLL;
using Common;
using System.Net.Mail;
using AutoScale.Forms.frmTemplates;
using System.Timers;

namespace AutoScale.Forms
{
    public partial class frm_FactoryConfigSub : FrmTemp1
    {
        public delegate void ParamEventArgs();

        /// <summary>
        /// Raised only after both the save and the reload succeed, so a failed save leaves
        /// listeners unnotified.
        /// </summary>
        public event ParamEventArgs FinishModified; //事件一定要包涵+=与-=两个方法

        public frm_FactoryConfigSub()
        {
            InitializeComponent();            
        }

        DataTable dtMenuLevels = new DataTable();

        private void tsmiSave2_Click(object sender, EventArgs e)
        {
            try
            {
                // Validates the cell being edited so its value can reach dtMenuLevels before the
                // table is saved.
                this.Validate();

                B_SystemConfig sc = new B_SystemConfig();

                sc.SaveMenuLevels(dtMenuLevels, dgvMenuLevel);

                // Replaces dtMenuLevels with a fresh table so the grid shows what was stored.
                LoadMenuLevels();

                if (FinishModified != null)
                    FinishModified();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void dgvMenuLevel_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void frm_FactoryConfigSub_Load(object sender, EventArgs e)
        {
            LoadMenuLevels();
        }

        /// <summary>
        /// 装载菜单等级设置
        /// </summary>
        private void LoadMenuLevels()
        {
            try
            {
                B_SystemConfig sc = new B_SystemConfig();

                dtMenuLevels = sc.GetMenuLevels(true);

                // Turned off before binding so only the four designer columns appear, matched by
                // DataPropertyName.
                dgvMenuLevel.AutoGenerateColumns = false;

                dgvMenuLevel.DataSource = dtMenuLevels;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
