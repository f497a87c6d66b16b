/*
 * Base form for the date-range reports. The top panel holds the two date pickers and the query
 * button, and the grid fills the rest. Both the button and the form load call Query, which checks
 * the days, gets a table from the subclass's GetReport and binds it. It then renames every column
 * header from the word table. A subclass only supplies GetReport and its own title.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Forms.frmTemplates;

namespace AutoScale.Forms
{
    /// <summary>
    /// 报表查询画面的共用底: 开始/结束日期(两日都含)、查询按钮与结果表格; 子类以 GetReport 取数据.
    /// 表格列名即查询的字段名, 列标题取当前画面的字库(ControlName = 字段名).
    /// </summary>
    public abstract class frm_Rpt_DateRange : FrmTemp1
    {
        protected B_Reports br = new B_Reports();
        protected FlowLayoutPanel pnlTop = new FlowLayoutPanel() { Name = "pnlTop", Dock = DockStyle.Top, Height = 34 };
        protected Label lblDateFrom = new Label() { Name = "lblDateFrom", Text = "开始日期", AutoSize = true, Margin = new Padding(3, 9, 3, 0) };
        /// <summary>
        /// The default range starts seven days before today.
        /// </summary>
        protected DateTimePicker dtpFrom = new DateTimePicker() { Name = "dtpFrom", Format = DateTimePickerFormat.Short, Width = 110, Value = DateTime.Today.AddDays(-7) };
        protected Label lblDateTo = new Label() { Name = "lblDateTo", Text = "结束日期", AutoSize = true, Margin = new Padding(3, 9, 3, 0) };
        protected DateTimePicker dtpTo = new DateTimePicker() { Name = "dtpTo", Format = DateTimePickerFormat.Short, Width = 110, Value = DateTime.Today };
        protected Button btnQuery = new Button() { Name = "btnQuery", Text = "查询" };
        protected DataGridView dgvReport = new DataGridView()
        {
            Name = "dgvReport", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
            BackgroundColor = System.Drawing.Color.White, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };

        public frm_Rpt_DateRange()
        {
            pnlTop.Controls.AddRange(new Control[] { lblDateFrom, dtpFrom, lblDateTo, dtpTo, btnQuery });
            // The grid is added before the top panel, so the panel docks first and the grid fills
            // what is left.
            Controls.Add(dgvReport);
            Controls.Add(pnlTop);
            btnQuery.Click += delegate { Query(); };
            // Runs after FrmTemp's own Load handler, so the words of the form are loaded first.
            Load += delegate { Query(); };
        }

        /// <summary>
        /// 报表数据: From 为开始日 0 点, To 为结束日次日 0 点(不含)
        /// </summary>
        protected abstract DataTable GetReport(DateTime From, DateTime To);

        /// <summary>
        /// 字库中的文字(无此控件名时用 Text)
        /// </summary>
        protected string Word(string ControlName, string Text)
        {
            DataRow[] dr = dtLang.Columns.Contains("ControlName") ? dtLang.Select("ControlName='" + ControlName + "'") : new DataRow[0];
            return dr.Length > 0 ? dr[0]["ControlText"].ToString() : Text;
        }

        private void Query()
        {
            try
            {
                if (dtpFrom.Value.Date > dtpTo.Value.Date)
                {
                    MessageBox.Show(Word("W1801", "开始日期不可大于结束日期"));
                    return;
                }
                // Only dates count, and the end moves to the next midnight. For example, choosing
                // days 3 to 5 asks for day 3 at 0:00 up to but not including day 6 at 0:00, which
                // covers all of day 5.
                dgvReport.DataSource = GetReport(dtpFrom.Value.Date, dtpTo.Value.Date.AddDays(1));
                foreach (DataGridViewColumn c in dgvReport.Columns)
                {
                    c.HeaderText = Word(c.Name, c.HeaderText);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
