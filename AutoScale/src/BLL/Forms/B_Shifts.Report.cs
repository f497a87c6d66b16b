/*
 * Returns the shift entries of the effective shift schemes for report filters, with a blank first
 * row whose id 0 stands for "no shift filter".
 */
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_Shifts
    {
        /// <summary>
        /// 报表选班别: 生效班制的各班 id, ShiftName, StartTimeMinutes, EndTimeMinutes(分钟, 次日加 1440); 第一行是空白(id 0, 不按班别)
        /// </summary>
        public DataTable GetShiftEntryByDate()
        {
            // If several schemes are effective, their entries are merged into one list ordered by
            // start minutes.
            DataTable dt = new DB().ExecuteDataTable("select e.[id],e.[ShiftName],e.[StartTimeMinutes],e.[EndTimeMinutes] from [t_ShiftEntry] e "
                + "join [t_Shifts] s on s.[Guid]=e.[ShiftGuid] where s.[IsEffect]=1 order by e.[StartTimeMinutes]");
            DataRow dr = dt.NewRow();
            dr["id"] = 0;
            dr["ShiftName"] = string.Empty;
            dr["StartTimeMinutes"] = 0;
            dr["EndTimeMinutes"] = 0;
            dt.Rows.InsertAt(dr, 0);
            return dt;
        }
    }
}
