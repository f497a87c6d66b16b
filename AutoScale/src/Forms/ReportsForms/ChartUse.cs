/*
 * Helpers that set up Microsoft Chart controls for the report screens. SetChartStyle applies a
 * shared look. GraphBarChart fills a column chart from the first two columns of a table, and
 * GraphPieChart binds a pie series to a table's text and Weight columns. Both graph methods clear
 * the chart's series first, so calling one again replaces the data instead of adding to it.
 * Exceptions from any of them reach the caller.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;

using System.Windows.Forms.DataVisualization.Charting;//需要引用一下dll文件 System.Windows.Forms.DataVisualization.Charting.dll


namespace AutoScale.Forms.ReportsForms
{
    public class ChartUse
    {
        /// <summary>
        /// The chart must already have at least one legend and one chart area, because both are
        /// reached by index 0; if either is missing, the exception is rethrown.
        /// </summary>
        public static void SetChartStyle(Chart chart1)
        {
            try
            {
                chart1.Legends[0].Enabled = true;

                chart1.BackColor = System.Drawing.ColorTranslator.FromHtml("#D3DFF0");
                chart1.BackGradientStyle = GradientStyle.TopBottom;
                chart1.BorderlineDashStyle = ChartDashStyle.Solid;
                chart1.BorderlineWidth = 2;
                chart1.ChartAreas[0].BackColor = System.Drawing.Color.Transparent;
                chart1.ChartAreas[0].BackGradientStyle = GradientStyle.TopBottom;
                chart1.ChartAreas[0].BorderDashStyle = ChartDashStyle.Solid;
                chart1.ChartAreas[0].AxisX.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
                // X major grid lines fall every 3 intervals and minor ones every 2; the light grey
                // colour has alpha 64 of 255.
                chart1.ChartAreas[0].AxisX.MajorGrid.Interval = 3;
                chart1.ChartAreas[0].AxisX.MinorGrid.Interval = 2;
                chart1.ChartAreas[0].AxisY.MajorGrid.LineColor = System.Drawing.Color.FromArgb(64, 64, 64, 64);
                chart1.ChartAreas[0].AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
                // X labels are turned 90 degrees so long category names stand vertically.
                chart1.ChartAreas[0].AxisX.LabelStyle.Angle = 90;
            }
            catch
            {

                throw;
            }
        }


        /// <param name="dtDataSource">带表头的两例的DataTable</param>
        /// <param name="chart1">传入一个chart实例，必若不实例化</param>
        /// <param name="pText">series1的名字</param>

        public static void GraphBarChart(DataTable dtDataSource, Chart chart1, string pText, bool isShowValue = true)
        {
            try
            {
                // If the chart or table is null, or the table has fewer than two columns, the
                // chart is left as it was.
                if (null == chart1 || null == dtDataSource || dtDataSource.Columns.Count < 2)
                {
                    return;
                }
                chart1.Series.Clear();

                Series series1 = new Series(pText);
                
                foreach (DataRow dr in dtDataSource.Rows)
                {
                    // Column 0 becomes the category label and column 1 is parsed as a double under
                    // the current culture. For example, a row ("A", "12.5") gives a bar labelled A
                    // with height 12.5. An empty or non-numeric value throws FormatException.
                    series1.Points.AddXY(dr[0].ToString(), double.Parse(dr[1].ToString()));
                }
                series1.ChartType = SeriesChartType.Column;
                // This custom property makes each bar fill 60% of its category slot.
                series1["PointWidth"] = "0.6";
                series1.IsValueShownAsLabel = isShowValue;
                series1.BorderColor = System.Drawing.Color.FromArgb(180, 26, 59, 105);


                chart1.Series.Add(series1);

                // Tooltips for data points are produced by chart_GetToolTipText below.
                chart1.GetToolTipText += new EventHandler<ToolTipEventArgs>(chart_GetToolTipText);
            }
            catch
            {
                throw;
            }
        }

        static void chart_GetToolTipText(object sender, ToolTipEventArgs e)
        {
            if (e.HitTestResult.ChartElementType == ChartElementType.DataPoint)
            {

                int i = e.HitTestResult.PointIndex;
                DataPoint dp = e.HitTestResult.Series.Points[i];
                // Only placeholder {1} appears in the format, so the tooltip shows the Y value to
                // three decimals, e.g. 12.5 as "12.500". The X value is passed but not printed.
                e.Text = string.Format("{1:F3}", dp.XValue, dp.YValues[0]);
            }
        }
        /// <param name="dtDataSource">带表头的两(多)例的DataTable]</param>
        public static void GraphPieChart(DataTable dtDataSource, Chart chart1)
        {
            try
            {
                // A null or empty table clears the chart so no old slices stay on screen; chart1
                // itself must not be null here.
                if (dtDataSource == null || dtDataSource.Rows.Count < 1)
                {
                    chart1.Series.Clear();
                    return;

                }

                chart1.Series.Clear();
                Series series1 = new Series("material 01 : 15%");

                series1.ChartType = SeriesChartType.Pie;
                series1.IsValueShownAsLabel = true;
                series1["PieLabelStyle"] = "Outside";
                series1["PieLineColor"] = "Black";
                // No points are added by hand. The series binds to the table, taking labels from
                // column "text" and values from column "Weight", so the table must contain both
                // column names.
                chart1.DataSource = dtDataSource;
                series1.XValueMember = "text";
                series1.YValueMembers = "Weight";
                chart1.Series.Add(series1);

            }
            catch
            {

                throw;
            }


        }
    }
}
