/*
 * Backs the factory settings screen. For one IO group it reads each conveying setting together
 * with the default feed parameters of the channel of the same name, turns the stored text flag
 * into a bool and shows the weights in grams. On save it writes the flags and hands the
 * parameters, converted back to kilograms, to SaveMachineParameter. It also reads the menu
 * permission levels and saves them straight from a grid-bound table by row state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工厂设定(frm_FactoryConfig): 各料桶的输送方式(t_IO_Config 一组一桶, IOValue True 为螺杆)连同其默认下料参数,
    /// 及操作权限等级(t_MenuLevel)
    /// </summary>
    public partial class B_SystemConfig
    {
        /// <summary>
        /// 一组(如 SCREW_USE)的设定与同名料桶(IOName = ChannelNo)的默认下料参数:
        /// id, IOName, IOAddress, IOValue(bool), UpdateTime, pid, Speed2, Speed3, Inching, DropDiff, Tolerance(g)
        /// </summary>
        public DataTable GetFactoryConfig(string IOGroup)
        {
            DB db = new DB();
            // The left join keeps IO rows that have no parameter row, leaving pid and the values
            // null. Weights are scaled to grams, and only rows of the current machine are read.
            DataTable dt = db.ExecuteDataTable("select c.[id],c.[IOName],c.[IOAddress],c.[IOValue] as [Value],c.[UpdateTime],p.[pid],p.[Speed2]*1000 as [Speed2],p.[Speed3]*1000 as [Speed3],p.[Inching]*1000 as [Inching],p.[DropDiff]*1000 as [DropDiff],p.[Tolerance]*1000 as [Tolerance] "
                + "from [t_IO_Config] c left join [t_MachineParameter] p on p.[ChannelNo]=c.[IOName] where c.[MachineCode]=@MachineCode and c.[IOGroup]=@IOGroup order by c.[id]",
                db.CreateParameter("@MachineCode", global::Common.Mtd.MachineID), db.CreateParameter("@IOGroup", IOGroup));
            dt.Columns.Add("IOValue", typeof(bool));
            foreach (DataRow dr in dt.Rows)
                dr["IOValue"] = dr["Value"].ToString() == "1" || dr["Value"].ToString().ToUpper() == "TRUE";
            // Marks every row unchanged, including the IOValue writes above, so the grid starts
            // with no pending changes.
            dt.AcceptChanges();
            return dt;
        }

        /// <summary>
        /// 存输送方式(id)与默认下料参数(g, 存为 kg; pid 0 为该料桶无参数行)
        /// </summary>
        public void SaveFactoryConfig(List<IOConfigModel> IOList, List<MachineParametersModel> ParamList)
        {
            DB db = new DB();
            foreach (IOConfigModel m in IOList)
                db.ExecuteNonQuery("update [t_IO_Config] set [IOValue]=@IOValue,[UpdateTime]=@UpdateTime where [id]=@id",
                    db.CreateParameter("@IOValue", m.IOValue.ToString()), db.CreateParameter("@UpdateTime", m.UpdateTime), db.CreateParameter("@id", m.id));
            // Only id and the five values are copied, each divided by 1000, e.g. 250 g becomes
            // 0.25 kg.
            SaveMachineParameter(ParamList.ConvertAll(m => new MachineParametersModel { id = m.id, Speed2 = m.Speed2 / 1000, Speed3 = m.Speed3 / 1000,
                Inching = m.Inching / 1000, DropDiff = m.DropDiff / 1000, Tolerance = m.Tolerance / 1000 }));
        }

        /// <summary>
        /// 操作权限等级: id, MenuName, MenuHeader, LevelID; All 为 false 时只列有标题的(工厂设定页), true 时全部(F6 的维护窗)
        /// </summary>
        public DataTable GetMenuLevels(bool All = false)
        {
            return new DB().ExecuteDataTable("select [id],[MenuName],[MenuHeader],[LevelID] from [t_MenuLevel]"
                + (All ? "" : " where [MenuHeader] is not null and [MenuHeader]<>''") + " order by [id]");
        }

        /// <summary>
        /// 存表格中的改动: 新增、修改、删除的行
        /// </summary>
        public void SaveMenuLevels(DataTable dt, DataGridView dgv)
        {
            // Commits a cell still being edited, so its value is in dt before the row states are
            // read.
            dgv.EndEdit();
            DB db = new DB();
            foreach (DataRow dr in dt.Rows)
            {
                if (dr.RowState == DataRowState.Deleted)
                {
                    // A deleted row only exposes its original values, so the id comes from that
                    // version.
                    db.ExecuteNonQuery("delete from [t_MenuLevel] where [id]=@id", db.CreateParameter("@id", dr["id", DataRowVersion.Original]));
                    continue;
                }
                if (dr.RowState == DataRowState.Unchanged)
                    continue;
                // An empty level is saved as 0.
                object level = dr["LevelID"] == DBNull.Value ? (object)0 : dr["LevelID"];
                if (dr.RowState == DataRowState.Added)
                    db.ExecuteNonQuery("insert into [t_MenuLevel]([id],[MenuName],[MenuHeader],[LevelID]) select coalesce(max([id]),0)+1,@MenuName,@MenuHeader,@LevelID from [t_MenuLevel]",
                        db.CreateParameter("@MenuName", dr["MenuName"]), db.CreateParameter("@MenuHeader", dr["MenuHeader"]), db.CreateParameter("@LevelID", level));
                else
                    db.ExecuteNonQuery("update [t_MenuLevel] set [MenuName]=@MenuName,[MenuHeader]=@MenuHeader,[LevelID]=@LevelID where [id]=@id",
                        db.CreateParameter("@MenuName", dr["MenuName"]), db.CreateParameter("@MenuHeader", dr["MenuHeader"]), db.CreateParameter("@LevelID", level), db.CreateParameter("@id", dr["id"]));
            }
            // Deleted rows are dropped and the rest are marked unchanged, so saving again repeats
            // nothing.
            dt.AcceptChanges();
        }
    }
}
