/*
 * Maintains shift schemes and their time entries. A scheme is keyed by a GUID created here on
 * insert and shown to the user by its ShiftNo; entries belong to a scheme through ShiftGuid and
 * get integer ids assigned as the current maximum plus one. The toggle methods receive the current
 * flag and write its opposite, and deleting a scheme removes its entries first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 班别(表 t_Shifts)与其班次时段(表 t_ShiftEntry: 时间 "HH:mm" 及自 0 点起的分钟数, 次日的时段加 1440)
    /// </summary>
    public partial class B_Shifts
    {
        /// <summary>
        /// 所有班别: Guid, ShiftNo, IsDefault, IsEffect, Notes, CreateTime, UpdateTime
        /// </summary>
        public DataTable GetShifts()
        {
            // The two flag columns are passed to DbBool.Columns together with the table.
            return DbBool.Columns(new DB().ExecuteDataTable("select [Guid],[ShiftNo],[IsDefault],[IsEffect],[Notes],[CreateTime],[UpdateTime] from [t_Shifts] order by [ShiftNo]"), "IsDefault", "IsEffect");
        }

        public bool isShiftExisting(string ShiftNo)
        {
            DB db = new DB();
            // True when any scheme already uses this ShiftNo.
            return db.ExecuteDataTable("select [Guid] from [t_Shifts] where [ShiftNo]=@ShiftNo", db.CreateParameter("@ShiftNo", ShiftNo)).Rows.Count > 0;
        }

        /// <summary>
        /// 新增班别(新 GUID, 非默认, 未生效)
        /// </summary>
        public void AddShifts(ShiftsModel m)
        {
            DB db = new DB();
            // The new GUID is written back to the model so the caller can use it after the insert.
            m.GUID = Guid.NewGuid().ToString();
            // A new scheme starts neither default nor effective, and its create and update times
            // share one value.
            db.ExecuteNonQuery("insert into [t_Shifts]([Guid],[ShiftNo],[IsDefault],[IsEffect],[Notes],[CreateTime],[UpdateTime]) values(@Guid,@ShiftNo,0,0,@Notes,@Now,@Now)",
                db.CreateParameter("@Guid", m.GUID), db.CreateParameter("@ShiftNo", m.ShiftNo), db.CreateParameter("@Notes", m.Notes), db.CreateParameter("@Now", DateTime.Now));
        }

        /// <summary>
        /// 已生效(用于生产)的班别不可删除
        /// </summary>
        public bool CanBeDeleteShifts(string ShiftNo)
        {
            DB db = new DB();
            // Also true for a ShiftNo that does not exist, since only a row with IsEffect 1 blocks
            // deletion.
            return db.ExecuteDataTable("select [Guid] from [t_Shifts] where [ShiftNo]=@ShiftNo and [IsEffect]=1", db.CreateParameter("@ShiftNo", ShiftNo)).Rows.Count == 0;
        }

        /// <summary>
        /// 删除班别及其班次
        /// </summary>
        public void DeleteShifts(string Guid)
        {
            DB db = new DB();
            // Entries are deleted first so none remain pointing at the removed scheme.
            db.ExecuteNonQuery("delete from [t_ShiftEntry] where [ShiftGuid]=@Guid", db.CreateParameter("@Guid", Guid));
            db.ExecuteNonQuery("delete from [t_Shifts] where [Guid]=@Guid", db.CreateParameter("@Guid", Guid));
        }

        /// <summary>
        /// 切换默认班别: 原为默认则取消, 否则设为唯一的默认班别
        /// </summary>
        public void SetShiftDefault(string Guid, bool IsDefault)
        {
            DB db = new DB();
            // IsDefault is the current state. Making a non-default scheme default first clears
            // every other default and then writes true here; turning a default off skips the clear
            // and writes false.
            if (!IsDefault)
                db.ExecuteNonQuery("update [t_Shifts] set [IsDefault]=0,[UpdateTime]=@Now where [IsDefault]=1", db.CreateParameter("@Now", DateTime.Now));
            db.ExecuteNonQuery("update [t_Shifts] set [IsDefault]=@IsDefault,[UpdateTime]=@Now where [Guid]=@Guid",
                db.CreateParameter("@IsDefault", !IsDefault), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@Guid", Guid));
        }

        /// <summary>
        /// 切换班别是否生效
        /// </summary>
        public void SetShiftEffect(string Guid, bool IsEffect)
        {
            DB db = new DB();
            // Writes the opposite of the IsEffect value passed in.
            db.ExecuteNonQuery("update [t_Shifts] set [IsEffect]=@IsEffect,[UpdateTime]=@Now where [Guid]=@Guid",
                db.CreateParameter("@IsEffect", !IsEffect), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@Guid", Guid));
        }

        /// <summary>
        /// 一班别的班次: id, ShiftGuid, ShiftName, StartTime, EndTime, StartTimeMinutes, EndTimeMinutes, IsMorrow, GroupNo, CreateTime, UpdateTime
        /// </summary>
        public DataTable GetShiftEntry(string ShiftGuid)
        {
            DB db = new DB();
            return DbBool.Columns(db.ExecuteDataTable("select [id],[ShiftGuid],[ShiftName],[StartTime],[EndTime],[StartTimeMinutes],[EndTimeMinutes],[IsMorrow],[GroupNo],[CreateTime],[UpdateTime] from [t_ShiftEntry] where [ShiftGuid]=@ShiftGuid order by [StartTimeMinutes]",
                db.CreateParameter("@ShiftGuid", ShiftGuid)), "IsMorrow");
        }

        public bool isShiftNameExisting(string ShiftGuid, string ShiftName)
        {
            DB db = new DB();
            return db.ExecuteDataTable("select [id] from [t_ShiftEntry] where [ShiftGuid]=@ShiftGuid and [ShiftName]=@ShiftName",
                db.CreateParameter("@ShiftGuid", ShiftGuid), db.CreateParameter("@ShiftName", ShiftName)).Rows.Count > 0;
        }

        public void AddShiftEntry(ShiftsEntryModel m)
        {
            DB db = new DB();
            // The next id is the table-wide maximum plus one, or 1 for an empty table, and is
            // stored back into the model.
            m.ID = Convert.ToInt32(db.ExecuteScalar("select coalesce(max([id]),0) from [t_ShiftEntry]")) + 1;
            db.ExecuteNonQuery("insert into [t_ShiftEntry]([id],[ShiftGuid],[ShiftName],[StartTime],[EndTime],[StartTimeMinutes],[EndTimeMinutes],[IsMorrow],[GroupNo],[CreateTime],[UpdateTime]) "
                + "values(@id,@ShiftGuid,@ShiftName,@StartTime,@EndTime,@StartTimeMinutes,@EndTimeMinutes,@IsMorrow,@GroupNo,@Now,@Now)", EntryParameters(db, m));
        }

        /// <summary>
        /// 存画面上改过的各班次
        /// </summary>
        public void SaveShiftEntry(List<ShiftsEntryModel> list)
        {
            DB db = new DB();
            foreach (ShiftsEntryModel m in list)
            {
                // Rows are matched by id only, so an id with no row changes nothing.
                db.ExecuteNonQuery("update [t_ShiftEntry] set [ShiftName]=@ShiftName,[StartTime]=@StartTime,[EndTime]=@EndTime,[StartTimeMinutes]=@StartTimeMinutes,"
                    + "[EndTimeMinutes]=@EndTimeMinutes,[IsMorrow]=@IsMorrow,[GroupNo]=@GroupNo,[UpdateTime]=@Now where [id]=@id", EntryParameters(db, m));
            }
        }

        static System.Data.Common.DbParameter[] EntryParameters(DB db, ShiftsEntryModel m)
        {
            return new System.Data.Common.DbParameter[] { db.CreateParameter("@id", m.ID), db.CreateParameter("@ShiftGuid", m.ShiftGuid), db.CreateParameter("@ShiftName", m.ShiftName),
                db.CreateParameter("@StartTime", m.StartTime), db.CreateParameter("@EndTime", m.EndTime), db.CreateParameter("@StartTimeMinutes", m.StartTimeMinutes),
                db.CreateParameter("@EndTimeMinutes", m.EndTimeMinutes), db.CreateParameter("@IsMorrow", m.IsMorrow), db.CreateParameter("@GroupNo", m.GroupNo),
                db.CreateParameter("@Now", DateTime.Now) };
        }

        public void DeleteShiftEntry(string id)
        {
            DB db = new DB();
            // int.Parse throws a FormatException for text that is not an integer.
            db.ExecuteNonQuery("delete from [t_ShiftEntry] where [id]=@id", db.CreateParameter("@id", int.Parse(id)));
        }
    }
}
