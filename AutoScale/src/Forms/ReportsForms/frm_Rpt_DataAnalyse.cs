/*
 * Queries weighing output over a date or hour range and shows it as a chart plus a grid, one tab
 * per view, and can save the visible chart as an image. Load styles the three charts and replaces
 * the default captions with rows from dtLang. Switching tabs changes the pickers' format and
 * whether the zero-value checkbox applies. The query button (and toggling that checkbox) runs
 * queryData for the selected tab only. queryData keeps the table it fetched in the matching field,
 * which the image export checks before saving.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Linq;
using System.IO;
using AutoScale.BLL.Forms;
using AutoScale.Forms.frmTemplates;
using System.Windows.Forms.DataVisualization.Charting;

namespace AutoScale.Forms.ReportsForms
{
    public partial class frm_Rpt_DataAnalyse : FrmTemp
    {
        /// <summary>
        /// Business object that supplies the day, hour and material tables for queryData.
        /// </summary>
        B_Rpt_DataAnalyse brd = new B_Rpt_DataAnalyse();
        /// <summary>
        /// Each of these three holds the last result for its tab and stays null until that tab is
        /// queried; btnExportImg_Click refuses to export while it is null or empty.
        /// </summary>
        DataTable dtCropDay = null;
        DataTable dtCropHour = null;
        DataTable dtMaterialUseAnalyse = null;
        
        public frm_Rpt_DataAnalyse()
        {
            InitializeComponent();
        }

        #region 语言包属性
        /// <summary>
        /// Default captions, used whenever Load finds no matching row in dtLang.
        /// </summary>
        string W0859 = "数据分析报表";
        string W0865 = "时产量统计";
        string W0866 = "日产量统计";
        string W0867 = "原料耗用统计";
        string W0872 = "未查询到数据";
        string W0873 = "日产量(kg)";
        string W0874 = "时产量(kg)";
        string W0876 = "截止日期与开始日期的范围应在30天之内";
        string W0877 = "截止时间与开始时间的范围应在24小时之内";
        string W0878 = "总计(kg)";
        #endregion 语言包属性

        private void frmDataAnalyse_Load(object sender, EventArgs e)
        {
            try
            {
                // The first tab is the hourly one, so the pickers start with the full
                // date-and-time format and width that tabControl1_SelectedIndexChanged also uses
                // for that tab.
                dtpStartTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
                dtpFinishTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
                dtpStartTime.Width = 152; dtpFinishTime.Width = 152;
                ChartUse.SetChartStyle(this.chartCropDay);
                ChartUse.SetChartStyle(this.chartCropHour);
                ChartUse.SetChartStyle(this.chartMaterialUseAnalyse);
                // Removes the designer's placeholder series so no empty series is drawn before the
                // first query.
                this.chartCropHour.Series.Clear();
                this.chartCropDay.Series.Clear();
                this.chartMaterialUseAnalyse.Series.Clear();
                #region "读取语言包"
                // Each lookup takes the first row whose ControlName matches and keeps the default
                // caption when none does, so a partial language table still leaves every caption
                // filled.
                DataRow[] drLangs = dtLang.Select("ControlName='W0865'");
                W0865 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0865;
                drLangs = dtLang.Select("ControlName='W0866'");
                W0866 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0866;
                drLangs = dtLang.Select("ControlName='W0867'");
                W0867 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0867;
                drLangs = dtLang.Select("ControlName='W0872'");
                W0872 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0872;
                drLangs = dtLang.Select("ControlName='W0873'");
                W0873 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0873;
                drLangs = dtLang.Select("ControlName='W0874'");
                W0874 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0874;
                drLangs = dtLang.Select("ControlName='W0859'");
                W0859 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0859;
                drLangs = dtLang.Select("ControlName='W0876'");
                W0876 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0876;
                drLangs = dtLang.Select("ControlName='W0877'");
                W0877 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0877;
                drLangs = dtLang.Select("ControlName='W0878'");
                W0878 = drLangs.Length > 0 ? drLangs[0]["ControlText"].ToString() : W0878;
                #endregion 读取语言包
            }
            catch (Exception ec) { MessageBox.Show(ec.ToString()); }
        }

        private void btnQuery_Click(object sender, EventArgs e)
        {
            try
            {
                // queryData rethrows its errors, so they are shown here in a message box.
                queryData();
            }
            catch (Exception ec) { MessageBox.Show(ec.ToString()); }
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The day and material tabs only look at whole dates, so their pickers drop the
                // time part and shrink to 90 pixels. The hourly tab needs hours, so it gets the
                // full format at 152 pixels.
                if (tpCropDay == tabControl1.SelectedTab)
                {
                    dtpStartTime.CustomFormat = "yyyy-MM-dd";
                    dtpFinishTime.CustomFormat = "yyyy-MM-dd";
                    dtpStartTime.Width = 90; dtpFinishTime.Width = 90;
                    chkShowZero.Enabled = true;
                }
                else if (tpCropHour == tabControl1.SelectedTab)
                {
                    dtpStartTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
                    dtpFinishTime.CustomFormat = "yyyy-MM-dd HH:mm:ss";
                    dtpStartTime.Width = 152; dtpFinishTime.Width = 152;
                    chkShowZero.Enabled = true;
                }
                else if (tpMaterialUseAnalyse == tabControl1.SelectedTab)
                {
                    dtpStartTime.CustomFormat = "yyyy-MM-dd";
                    dtpFinishTime.CustomFormat = "yyyy-MM-dd";
                    dtpStartTime.Width = 90; dtpFinishTime.Width = 90;
                    // The material query always passes true to the business object, so the
                    // zero-value option has no effect on that tab and is disabled.
                    chkShowZero.Enabled = false;
                }
            }
            catch (Exception ec) { MessageBox.Show(ec.ToString()); }
        }

        private void chkShowZero_CheckedChanged(object sender, EventArgs e)
        {
            // Re-runs the query for the current tab at once, so the chart follows the checkbox
            // without pressing the query button.
            btnQuery_Click(null, null);
        }

        private void chkBarShowValue_CheckedChanged(object sender, EventArgs e)
        {
            btnQuery_Click(null, null);
        }

        private void chkPieSortByPercent_CheckedChanged(object sender, EventArgs e)
        {
            btnQuery_Click(null, null);
        }

        private void btnExportImg_Click(object sender, EventArgs e)
        {
            try
            {
                string path = "";
                SaveFileDialog sfd = new SaveFileDialog();
                // The filter order sets which extension the dialog appends; the chosen file's
                // extension is matched to an image format further down.
                sfd.Filter = "bmp|*.bmp|jpg|*.jpg|png|*.png|gif|*.gif";
                sfd.DefaultExt = "jpg";
                string dirPath = Common.Mtd.ImportPath + @"\DataAnalyse\";
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                }
                sfd.InitialDirectory = dirPath;
                // The {0} placeholder is filled below with the caption of the selected tab, for
                // example the daily caption on the day tab.
                sfd.FileName = W0859 + "-{0}-MachineID[" + Common.Mtd.MachineID + "]-" + DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                if (tpCropDay == tabControl1.SelectedTab)
                {
                    // Each tab checks its own stored table, so a tab that was never queried gets
                    // the no-data message instead of an empty image.
                    if (dtCropDay == null || dtCropDay.Rows.Count < 1)
                    {
                        MessageBox.Show(W0872);
                        return;
                    }
                    sfd.FileName = string.Format(sfd.FileName, W0866);
                }
                else if (tpCropHour == tabControl1.SelectedTab)
                {
                    if (dtCropHour == null || dtCropHour.Rows.Count < 1)
                    {
                        MessageBox.Show(W0872);
                        return;
                    }
                    sfd.FileName = string.Format(sfd.FileName, W0865);
                }
                else if (tpMaterialUseAnalyse == tabControl1.SelectedTab)
                {
                    if (dtMaterialUseAnalyse == null || dtMaterialUseAnalyse.Rows.Count < 1)
                    {
                        MessageBox.Show(W0872);
                        return;
                    }
                    sfd.FileName = string.Format(sfd.FileName, W0867);
                }
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    path = sfd.FileName;
                    // Keeps the last four characters, for example ".png" from "report.png".
                    string type = path.Remove(0, path.Length - 4);
                    // Jpeg is kept when the extension matches none of the cases, for example a
                    // name ending in ".jpeg", whose last four characters are "jpeg".
                    ChartImageFormat cif = ChartImageFormat.Jpeg; 
                    switch (type)
                    {
                        case ".bmp":
                            cif = ChartImageFormat.Bmp;
                            break;
                        case ".jpg":
                            cif = ChartImageFormat.Jpeg;
                            break;
                        case ".gif":
                            cif = ChartImageFormat.Gif;
                            break;
                        case ".png":
                            cif = ChartImageFormat.Png;
                            break;
                    }
                    // Only the chart on the selected tab is saved, the same one whose table was
                    // checked above.
                    if (tpCropDay == tabControl1.SelectedTab)
                    {
                        this.chartCropDay.SaveImage(path, cif);
                    }
                    else if (tpCropHour == tabControl1.SelectedTab)
                    {
                        this.chartCropHour.SaveImage(path, cif);
                    }
                    else if (tpMaterialUseAnalyse == tabControl1.SelectedTab)
                    {
                        this.chartMaterialUseAnalyse.SaveImage(path, cif);
                    }
                }
            }
            catch (Exception ec) { MessageBox.Show(ec.ToString()); }
        }

        private void queryData()
        {
            try
            {
                if (tpCropDay == tabControl1.SelectedTab)
                {
                    // The span uses the full picker values including time, and Math.Abs also
                    // catches a finish before the start. For example, 1 Jan 12:00 to 31 Jan 13:00
                    // is about 30.04 days, so it is rejected and the finish is reset to 31 Jan
                    // 12:00.
                    double dayNumbers = (dtpFinishTime.Value - dtpStartTime.Value).TotalDays;
                    if (Math.Abs(dayNumbers) > 30)
                    {
                        MessageBox.Show(W0876);
                        // Moves the finish to exactly the allowed limit and focuses it so the user
                        // can check it before querying again.
                        dtpFinishTime.Value = dtpStartTime.Value.AddDays(30);
                        dtpFinishTime.Focus();
                        return;
                    }
                }
                else if (tpCropHour == tabControl1.SelectedTab)
                {
                    // The same rule for the hourly tab with a 24-hour limit; for example a 25-hour
                    // span resets the finish to start plus 24 hours.
                    double hourNumbers = (dtpFinishTime.Value - dtpStartTime.Value).TotalHours;
                    if (Math.Abs(hourNumbers) > 24)
                    {
                        MessageBox.Show(W0877);
                        dtpFinishTime.Value = dtpStartTime.Value.AddHours(24);
                        dtpFinishTime.Focus();
                        return;
                    }
                }
                if (tpCropDay == tabControl1.SelectedTab)
                {
                    // Widens the range to whole days, from midnight of the start date to 23:59:59
                    // of the finish date, whatever times the pickers hold.
                    string startTime = dtpStartTime.Value.Date.ToString("yyyy-MM-dd 00:00:00");
                    string endTime = dtpFinishTime.Value.Date.ToString("yyyy-MM-dd 23:59:59");
                    dtCropDay = brd.GetDayCrop(startTime, endTime, chkShowZero.Checked);
                    // The chart is drawn before the total row is appended, so the total is not
                    // part of the table the chart was given.
                    ChartUse.GraphBarChart(dtCropDay, this.chartCropDay, W0873, true);
                    // Null weights count as zero in the total.
                    double wsum = dtCropDay.AsEnumerable().Sum(dr => dr["Weight"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Weight"]));
                    // The caption goes in the first column and the sum in the Weight column, so
                    // the grid's last row shows the total. The stored table keeps this row.
                    dtCropDay.Rows.Add(new object[] { W0878, wsum });
                    this.dgvCropDay.AutoGenerateColumns = false;
                    this.dgvCropDay.DataSource = dtCropDay;
                }
                else if (tpCropHour == tabControl1.SelectedTab)
                {
                    // Snaps to whole hours. For example, 10:25 to 14:40 becomes 10:00:00 to
                    // 14:59:59, so both end hours are counted in full.
                    string startTime = dtpStartTime.Value.ToString("yyyy-MM-dd HH:00:00");
                    string endTime = dtpFinishTime.Value.ToString("yyyy-MM-dd HH:59:59");
                    dtCropHour = brd.GetHourCrop(startTime, endTime, chkShowZero.Checked);
                    ChartUse.GraphBarChart(dtCropHour, this.chartCropHour, W0874, true);
                    double wsum = dtCropHour.AsEnumerable().Sum(dr => dr["Weight"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Weight"]));
                    dtCropHour.Rows.Add(new object[] { W0878, wsum });
                    this.dgvCropHour.AutoGenerateColumns = false;
                    this.dgvCropHour.DataSource = dtCropHour;
                }
                else if (tpMaterialUseAnalyse == tabControl1.SelectedTab)
                {
                    string startTime = dtpStartTime.Value.Date.ToString("yyyy-MM-dd 00:00:00");
                    string endTime = dtpFinishTime.Value.Date.ToString("yyyy-MM-dd 23:59:59");
                    // Always passes true here, unlike the other two queries, which pass the
                    // zero-value checkbox.
                    dtMaterialUseAnalyse = brd.GetMaterialUseAnalyse(startTime, endTime, true);
                    ChartUse.GraphPieChart(dtMaterialUseAnalyse, this.chartMaterialUseAnalyse);
                    double wsum = dtMaterialUseAnalyse.AsEnumerable().Sum(dr => dr["Weight"] == DBNull.Value ? 0 : Convert.ToDouble(dr["Weight"]));
                    // The total row goes on a copy, so the stored table keeps only the material
                    // rows while the grid also shows the total. The empty third value fills the
                    // Percent column.
                    DataTable dt = dtMaterialUseAnalyse.Copy();
                    dt.Rows.Add(new object[] { W0878, wsum, "" });
                    this.dgvMaterialUseAnalyse.AutoGenerateColumns = false;
                    this.dgvMaterialUseAnalyse.DataSource = dt;
                }
            }
            catch
            {
                // The error is passed up to btnQuery_Click, which shows it.
                throw;
            }
        }
    }
}
