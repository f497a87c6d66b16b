/*
 * Edits the stored speed, inching, drop and tolerance settings of one work order's bucket. On
 * load, the business layer fetches the parameters for the work order and bucket given to the
 * constructor, and they are bound to the grid. The context menu's save reads back the first grid
 * row, checks that every editable value is filled in and that third speed does not exceed second
 * speed, then scales the values and writes them through the same business layer. FinishUpdate
 * listeners are told after a successful write, and the dialog then closes with OK.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

namespace AutoScale.Forms
{
    public partial class frm_ModifyParameter : AutoScale.Forms.frmTemplates.FrmTemp1
    {
         
        /// <summary>
        /// Both keys are set in the constructor and used unchanged for loading and saving, so the
        /// form always edits the same work order and bucket.
        /// </summary>
        string WorkOrderNo = string.Empty;
        int ChannelNo = 0;
        DataTable dtPara = new DataTable();

        public frm_ModifyParameter(string _WorkOrderNo,int _BucketNo)
        {
            WorkOrderNo = _WorkOrderNo;
            ChannelNo = _BucketNo;

            InitializeComponent();
        }

        #region 自定义事件
        /// <summary>
        /// Parameterless callback, raised only after the business layer accepted the update without
        /// an exception.
        /// </summary>
        public delegate void ParamEventArgs();

        public event ParamEventArgs FinishUpdate;
        #endregion

        private void frm_ModifyParameter_Load(object sender, EventArgs e)
        {
            bindDgv();

            SetLanguage();
        }

        private void bindDgv()
        {
            try
            {

                AutoScale.BLL.Forms.B_ModifyParameter bllTool = new AutoScale.BLL.Forms.B_ModifyParameter();
                dtPara = bllTool.GetWorkOrderParameters(WorkOrderNo, ChannelNo);

                // With auto-generation off, only the designer's eight columns appear, each mapped
                // by DataPropertyName; any other table columns stay hidden.
                dgvPara.AutoGenerateColumns = false;
                dgvPara.DataSource = dtPara;
            }
            catch (Exception ex)
            {
                // A failed load leaves the grid without rows, so the save handler then does
                // nothing.
                MessageBox.Show(ex.Message);

                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.CKXJ);
            }
        }


        private void tsmiSave_Click(object sender, EventArgs e)
        {
            // Only the first row is read and saved, whatever else the grid holds.
            if (dgvPara.Rows.Count > 0)
            {
                // Validating the form pushes a value still being edited in a cell into the grid
                // before the cells are read.
                this.Validate();
                AutoScale.Model.FormulaEntryParamModel para = new AutoScale.Model.FormulaEntryParamModel();

                // A DBNull cell becomes an empty string here, which the checks below reject.
                string Speed2 = dgvPara.Rows[0].Cells["Speed2"].Value.ToString();
                string Speed3 = dgvPara.Rows[0].Cells["Speed3"].Value.ToString();
                string Inching = dgvPara.Rows[0].Cells["Inching"].Value.ToString();
                string DropDiff = dgvPara.Rows[0].Cells["DropDiff"].Value.ToString();
                string Tolerance = dgvPara.Rows[0].Cells["Tolerance"].Value.ToString();


                if (string.IsNullOrWhiteSpace(Speed2))
                {
                    // Each prompt is looked up by its key in the language table and falls back to
                    // the built-in Chinese text when no row matches.
                    DataRow[] trs = dtLang.Select("ControlName='W0048'");
                    String _TipMessage = trs.Length>0 ? trs[0]["ControlText"].ToString() : "请输入二段速";

                    MessageBox.Show(_TipMessage);
                    return;
                }
                if (string.IsNullOrWhiteSpace(Speed3))
                {
                    DataRow[] trs = dtLang.Select("ControlName='W0049'");
                    String _TipMessage = trs.Length>0 ? trs[0]["ControlText"].ToString() : "请输入三段速";

                    MessageBox.Show(_TipMessage);
                    return;
                }
                if (string.IsNullOrWhiteSpace(Inching))
                {
                    DataRow[] trs = dtLang.Select("ControlName='W0052'");
                    String _TipMessage = trs.Length>0 ? trs[0]["ControlText"].ToString() : "请输入寸动";

                    MessageBox.Show(_TipMessage);
                    return;
                }
                if (string.IsNullOrWhiteSpace(DropDiff))
                {
                    DataRow[] trs = dtLang.Select("ControlName='W0051'");
                    String _TipMessage = trs.Length>0 ? trs[0]["ControlText"].ToString() : "请输入落差";

                    MessageBox.Show(_TipMessage);
                    return;
                }
                if (string.IsNullOrWhiteSpace(Tolerance))
                {
                    DataRow[] trs = dtLang.Select("ControlName='W0050'");
                    String _TipMessage = trs.Length>0 ? trs[0]["ControlText"].ToString() : "请输入超差";

                    MessageBox.Show(_TipMessage);
                    return;
                }

                // Grid values are divided by 1000 before saving; for example, 250 entered becomes
                // 0.25.
                para.Speed2 = decimal.Parse(Speed2) / 1000;
                para.Speed3 = decimal.Parse(Speed3) / 1000;
                para.Inching = decimal.Parse(Inching) / 1000;
                para.DropDiff = decimal.Parse(DropDiff) / 1000;
                para.Tolerance = decimal.Parse(Tolerance) / 1000;

                //三段速不能大于二段速
                if (para.Speed3 > para.Speed2)
                {
                    // Equal speeds pass; for example, Speed2 1000 and Speed3 1200 give 1.0 and
                    // 1.2, which is rejected.
                    DataRow[] trs = dtLang.Select("ControlName='W0164'");
                    String _TipMessage = trs.Length>0 ? trs[0]["ControlText"].ToString() : "三段速不可大于二段速";

                    MessageBox.Show(_TipMessage);
                    return;
                    
                }

                try
                {
                    AutoScale.BLL.Forms.B_ModifyParameter bllTool = new AutoScale.BLL.Forms.B_ModifyParameter();
                    bllTool.UpdateParameters(WorkOrderNo, ChannelNo, para);

                    // Listeners run before the dialog result is set, so they can refresh while
                    // this form is still open.
                    if (FinishUpdate != null)
                        FinishUpdate();

                    // When the form is shown with ShowDialog, setting DialogResult closes it and
                    // returns OK to the caller.
                    this.DialogResult = DialogResult.OK;
                }
                catch (Exception ex)
                {
                    // On failure the form stays open with the user's edits, so saving can be tried
                    // again.
                    MessageBox.Show(ex.Message);

                    Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.CKXJ);
                }
            }
        }

        private void dgvPara_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Handling this event replaces the grid's default error dialog with just the exception
            // message, for example when a typed value cannot be converted to the column's type.
            MessageBox.Show(e.Exception.Message);
        }


    }
}
