/*
 * Dialog that shows the report names passed to its constructor as check boxes, all checked on
 * load. Export copies the checked names into SelectedReportNames and closes with OK; Close returns
 * Cancel through the button's DialogResult, leaving the list empty.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using AutoScale.Model;
using AutoScale.BLL.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 批次报表导出选择窗口
    /// </summary>
    public partial class frm_BatchReportExportSelection : FrmTemp2
    {
        #region 批次报表导出选择
        /// <summary>
        /// 获取用户选中的报表名称
        /// </summary>
        public List<string> SelectedReportNames
        {
            // Returns the internal list itself, which stays empty until Export is pressed.
            get { return _SelectedReportNames; }
        }
        /// <summary>
        /// 所有报表名称
        /// </summary>
        private List<string> AllReportNames;
        /// <summary>
        /// 用户选中的报表名称
        /// </summary>
        private List<string> _SelectedReportNames = new List<string>();
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="listReportNames">所有报表名称</param>
        public frm_BatchReportExportSelection(List<string> listReportNames)
        {
            InitializeComponent();
            // The list is only stored here and read at Load; a null list gives an empty check box
            // list.
            AllReportNames = listReportNames;
        }
        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frm_BatchReportExportSelection_Load(object sender, EventArgs e)
        {
            try
            {
                _SelectedReportNames.Clear();
                clbReportNames.Items.Clear();
                if (AllReportNames != null) 
                {
                    foreach (var reportName in AllReportNames)
                    {
                        // Every report starts checked, so exporting without changes selects all of
                        // them.
                        clbReportNames.Items.Add(reportName, true);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // CheckedItems keeps the list order, and each name is taken from the item's
                // ToString.
                foreach (var item in clbReportNames.CheckedItems)
                {
                    _SelectedReportNames.Add(item.ToString());
                }
                // Setting DialogResult on a modal form closes it, so ShowDialog returns OK.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion
    }
}
