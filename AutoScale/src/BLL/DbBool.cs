/*
 * Converts the named columns of a DataTable to bool in place, keeping each column's position and
 * name, and leaves columns that are already bool untouched.
 */
using System;
using System.Data;

namespace AutoScale.BLL
{
    /// <summary>
    /// BIT 栏位以 bool 交给画面(SQL Server 的提供者本就给 bool, 其他提供者给整数时换成 bool)
    /// </summary>
    static class DbBool
    {
        public static DataTable Columns(DataTable dt, params string[] names)
        {
            foreach (string name in names)
            {
                // A name missing from the table gives a null column, and the next line then
                // throws.
                DataColumn old = dt.Columns[name];
                if (old.DataType == typeof(bool))
                    continue;
                // A column's type cannot change once it holds data. So a new column is filled
                // under a temporary name, moved to the old position, and renamed after the old
                // column is removed.
                DataColumn col = new DataColumn(name + "_", typeof(bool));
                dt.Columns.Add(col);
                foreach (DataRow dr in dt.Rows)
                    dr[col] = dr[old] == DBNull.Value ? (object)DBNull.Value : Convert.ToInt64(dr[old]) != 0;
                col.SetOrdinal(old.Ordinal);
                dt.Columns.Remove(old);
                col.ColumnName = name;
            }
            // Clears the modified state the conversion left on every row, and also accepts any
            // changes that were pending before.
            dt.AcceptChanges();
            return dt;
        }
    }
}
