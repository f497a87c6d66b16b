/*
 * Lists the CSV reports found under the configured folder and its subfolders, newest first, and
 * shows the chosen file in a read-only grid. Names are stored relative to the folder and joined
 * back to it on selection. Both steps use the same root field.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    /// <summary>
    /// 报表查看(菜单 M055): 列出程序导出到 WorkOrderCompletionPath 下的报表文件(*.csv, 新的在前), 选中即显示其内容
    /// </summary>
    public class frm_ReportView : AutoScale.Forms.frmTemplates.FrmTemp1
    {
        ListBox lstFiles = new ListBox() { Name = "lstFiles", Dock = DockStyle.Left, Width = 260 };
        DataGridView dgvReport = new DataGridView()
        {
            Name = "dgvReport", Dock = DockStyle.Fill, ReadOnly = true, AllowUserToAddRows = false,
            BackgroundColor = System.Drawing.Color.White, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };
        string root = ConfigurationManager.AppSettings["WorkOrderCompletionPath"];

        public frm_ReportView()
        {
            Name = "frm_ReportView";
            Text = "报表查看";
            // The Fill grid is added before the left list, so the list docks first and the grid
            // takes the rest of the space.
            Controls.Add(dgvReport);
            Controls.Add(lstFiles);
            lstFiles.SelectedIndexChanged += lstFiles_SelectedIndexChanged;
            Load += delegate
            {
                try
                {
                    if (string.IsNullOrEmpty(root) || !Directory.Exists(root)) return;
                    // Substring drops the root and TrimStart drops the separator, so with root
                    // C:\Rpt the file C:\Rpt\sub\a.csv shows as sub\a.csv.
                    lstFiles.Items.AddRange(Directory.GetFiles(root, "*.csv", SearchOption.AllDirectories)
                        .OrderByDescending(File.GetLastWriteTime).Select(f => (object)f.Substring(root.Length).TrimStart('\\', '/')).ToArray());
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
            };
        }

        private void lstFiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (lstFiles.SelectedItem == null) return;
                dgvReport.DataSource = new Common.CSVFileHelper().OpenCSV(Path.Combine(root, lstFiles.SelectedItem.ToString()));
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
