/*
 * Data access for two tables through the DB helper. T_WeighingRecord is both the row type returned
 * by SelectList and the writer of new box weighing rows. T_WorkOrderList writes a finished work
 * order's results back by its ListNo. Every call opens its own DB object, and all writes use named
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.DAL.SQLServerDAL
{
    /// <summary>
    /// 料箱称重记录(表 t_WeighingBoxRecord, 经视图 View_WEIGHINGRECORD 读)
    /// </summary>
    public class T_WeighingRecord
    {
        public string WorkOrderNo { get; set; }
        public string WorkTaskNo { get; set; }
        public string BOXNO { get; set; }
        public DateTime time { get; set; }

        /// <summary>
        /// 按给定的 SQL 读出记录
        /// </summary>
        public List<T_WeighingRecord> SelectList(string sql)
        {
            List<T_WeighingRecord> list = new List<T_WeighingRecord>();
            // The query must return WorkOrderNo, WorkTaskNo, BOXNO and a non-null time column,
            // because each row is read by those names and time is converted to a DateTime.
            foreach (DataRow dr in new DB().ExecuteDataTable(sql).Rows)
            {
                list.Add(new T_WeighingRecord()
                {
                    WorkOrderNo = dr["WorkOrderNo"].ToString(),
                    WorkTaskNo = dr["WorkTaskNo"].ToString(),
                    BOXNO = dr["BOXNO"].ToString(),
                    time = Convert.ToDateTime(dr["time"])
                });
            }
            return list;
        }

        /// <summary>
        /// 记一笔料箱称重(时间为现在)
        /// </summary>
        public bool AddREC(string WorkOrderNo, string WorkTaskNo, string BoxNo)
        {
            DB db = new DB();
            // True when at least one row was inserted; the time stored is the local clock of this
            // machine.
            return db.ExecuteNonQuery("insert into [t_WeighingBoxRecord]([WorkOrderNo],[WorkTaskNo],[BOXNO],[time]) values(@WorkOrderNo,@WorkTaskNo,@BOXNO,@time)",
                db.CreateParameter("@WorkOrderNo", WorkOrderNo), db.CreateParameter("@WorkTaskNo", WorkTaskNo), db.CreateParameter("@BOXNO", BoxNo),
                db.CreateParameter("@time", DateTime.Now)) > 0;
        }
    }

    /// <summary>
    /// 称重单(表 t_WorkOrderList)
    /// </summary>
    public class T_WorkOrderList
    {
        /// <summary>
        /// 写回拣料结果, 实际总量与容差
        /// </summary>
        public bool Update(AutoScale.Model.WorkOrderListModel m)
        {
            DB db = new DB();
            // Returns false when no row has this ListNo, so the caller can tell that the order was
            // not found.
            return db.ExecuteNonQuery("update [t_WorkOrderList] set [PickCommodityResult]=@PickCommodityResult,[RealTotal]=@RealTotal,[FaultToleranceValue]=@FaultToleranceValue where [ListNo]=@ListNo",
                db.CreateParameter("@PickCommodityResult", m.PickCommodityResult), db.CreateParameter("@RealTotal", m.realTotal),
                db.CreateParameter("@FaultToleranceValue", m.FaultToleranceValue), db.CreateParameter("@ListNo", m.ListNo)) > 0;
        }
    }
}
