/*
 * Copies what a DataGridView shows into a DataTable for export. Each grid column becomes a string
 * column named after the column's Name, and each data row becomes one row holding each cell's
 * formatted text.
 */
using System.Data;
using System.Windows.Forms;

namespace AutoScale.BLL
{
    /// <summary>
    /// 表格导出用的共用方法
    /// </summary>
    public class B_Common
    {
        /// <summary>
        /// 表格中显示的行写成表: 每栏一列(列名为栏名), 值为显示的格式化文字
        /// </summary>
        public DataTable GetDgvToTable(DataGridView dgv)
        {
            DataTable dt = new DataTable();
            // Every column is copied, hidden ones included, and Add(string) makes each one a
            // string column.
            foreach (DataGridViewColumn col in dgv.Columns)
                dt.Columns.Add(col.Name);
            foreach (DataGridViewRow row in dgv.Rows)
            {
                // Skips the placeholder row kept for new input, so an editable grid adds no blank
                // row.
                if (row.IsNewRow) continue;
                DataRow dr = dt.NewRow();
                foreach (DataGridViewColumn col in dgv.Columns)
                    dr[col.Name] = row.Cells[col.Index].FormattedValue;
                dt.Rows.Add(dr);
            }
            return dt;
        }
    }
}
