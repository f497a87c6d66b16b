/*
 * Window that lists formula groups in a read-only grid, with a right-click menu to add or delete a
 * group. The grid is rebound from B_Formula at load, when the add dialog signals it has finished,
 * and after a deletion. Deletion asks for confirmation, stops when CanDeleteFormulaGroup returns
 * true, and otherwise writes an operation log entry; prompts come from dtLang, with Chinese
 * fallback texts.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.Forms.frmTemplates;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using UserAuthority.Common;

namespace AutoScale.Forms
{
    /// <summary>
    /// 配方分组
    /// </summary>
    public partial class frm_FormulaGroup : FrmTemp1
    {
        /// <summary>
        /// One B_Formula instance is shared by the delete check, the delete itself and every
        /// rebind.
        /// </summary>
        B_Formula bm = new B_Formula();
        /// <summary>
        /// 构造函数
        /// </summary>
        public frm_FormulaGroup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frm_FormulaGroup_Load(object sender, EventArgs e)
        {
            try
            {
                // Runs after FrmTemp's AfterLoad, because the base handler was subscribed first,
                // so translation and XML column visibility are already applied when the data is
                // bound.
                dgvFormulaGroupBind();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 表格鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFormulaGroup_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // Clicks on headers have index -1 and open no menu here.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)
                {
                    // A right-click on an unselected row makes it the only selected row, so the
                    // menu acts on the row under the cursor.
                    if (!dgvFormulaGroup.Rows[e.RowIndex].Selected)
                    {
                        dgvFormulaGroup.ClearSelection();
                        dgvFormulaGroup.Rows[e.RowIndex].Selected = true;
                    }

                    if (dgvFormulaGroup.SelectedRows.Count == 1)
                    {
                        // The current cell follows the click only when exactly one row is
                        // selected.
                        dgvFormulaGroup.CurrentCell = dgvFormulaGroup.Rows[e.RowIndex].Cells[e.ColumnIndex];
                    }

                    // MousePosition is in screen coordinates, which this Show overload expects.
                    cms_FormulaGroup.Show(MousePosition.X, MousePosition.Y);
                }
            }
        }
        /// <summary>
        /// 表格鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvFormulaGroup_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right-click anywhere in the grid, including the empty area below the rows,
                // also opens the menu; Delete then does nothing when no row is selected.
                cms_FormulaGroup.Show(MousePosition.X, MousePosition.Y);
            }
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiAdd_Click(object sender, EventArgs e)
        {
            try
            {
                frm_FormulaGroupAdd frm = new frm_FormulaGroupAdd();
                // The add dialog raises EndAddFormulaGroup to trigger a rebind, so the new group
                // appears without reopening this form.
                frm.EndAddFormulaGroup += dgvFormulaGroupBind;
                frm.ShowDialog();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmiDelete_Click(object sender, EventArgs e)
        {
            try
            {
                #region [删除]
                if (dgvFormulaGroup.SelectedRows.Count > 0)
                {
                    // The grid allows only one selected row, so the first selected row is the
                    // target; a null GroupNo value makes ToString throw, and the error is shown.
                    string GroupNo = dgvFormulaGroup.SelectedRows[0].Cells["GroupNo"].Value.ToString();
                    DataRow[] DRDele = dtLang.Select("ControlName='W0799'");
                    // The prompt text W0799, or its fallback, has the group number and a question
                    // mark appended; answering No ends the handler.
                    string strDelete = DRDele.Length > 0 ? DRDele[0]["ControlText"].ToString() : "确定删除该配方分组:";
                    if (MessageBox.Show(strDelete + GroupNo + "?", "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No) return;
                    // A true result stops the deletion and shows the W0800 text or its fallback.
                    if (bm.CanDeleteFormulaGroup(GroupNo))
                    {
                        DataRow[] DR = dtLang.Select("ControlName='W0800'");
                        string strmassage = DR.Length > 0 ? DR[0]["ControlText"].ToString() : "该配方分组已关联配方资料,无法删除!";
                        MessageBox.Show(strmassage);
                        return;
                    }
                    // The log entry is written only after the delete call returns without an
                    // exception.
                    bm.DeleteFormulaGroup(GroupNo);
                    // 新建操作记录
                    OperationLog log = new OperationLog();
                    // Page, type and field are stored as fixed codes, and the group number is used
                    // as both the object and the new value.
                    log.Operator = Mtd.UserName;
                    log.OperatingForm = "W0796";     // 操作页面
                    log.OperatingType = "W1190";     // 操作类型
                    log.OperatingObject = GroupNo;   // 操作对象
                    log.OperatingTime = DateTime.Now;    // 操作时间
                    log.Field = "W0797";             // 操作字段
                    log.NewValue = GroupNo;
                    B_OperationLog bol = new B_OperationLog();
                    bol.AddOperationLog(log);
                    dgvFormulaGroupBind();
                }
                #endregion [删除]
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 窗体绑定
        /// </summary>
        private void dgvFormulaGroupBind()
        {
            try
            {
                // Re-queries every time, so a rebind reflects all adds and deletes.
                DataTable dt = bm.GetFormulaGroup(false);
                // Columns come only from the designer and bind through their DataPropertyName (id,
                // GroupNo, CreateTime, UpdateTime); table fields with no matching column are not
                // shown.
                this.dgvFormulaGroup.AutoGenerateColumns = false;
                this.dgvFormulaGroup.DataSource = dt;
            }
            catch
            {
                throw;
            }
        }
    }
}
