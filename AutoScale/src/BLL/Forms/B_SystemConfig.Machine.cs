/*
 * Keeps the per-chute default dosing parameters in t_MachineParameter and wipes chosen groups of
 * tables. Rows are read sorted by ChannelNo and saved back one update per row, keyed by pid.
 * ClearDatabase maps each selected group name to its fixed table list. It then passes every
 * resulting delete statement to the DB helper in a single ExecuteSqlTran_1 call.
 */
using System;
using System.Collections.Generic;
using AutoScale.Model;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工厂设定(CustomScale 的 FactoryConfigBase): 各溜槽默认下料参数(表 t_MachineParameter, kg)与清空数据库
    /// </summary>
    public partial class B_SystemConfig
    {
        /// <summary>
        /// 默认下料参数: pid, ChannelNo("NO.01"), Speed2, Speed3, Inching, DropDiff, Tolerance(按 ChannelNo)
        /// </summary>
        public DataTable GetMachineDefaultParameter()
        {
            // ChannelNo is sorted as text, so the zero-padded form "NO.01", "NO.02", ... keeps the
            // chutes in numeric order up to "NO.99".
            return new DB().ExecuteDataTable("select [pid],[ChannelNo],[Speed2],[Speed3],[Inching],[DropDiff],[Tolerance] from [t_MachineParameter] order by [ChannelNo]");
        }

        /// <summary>
        /// 存默认下料参数, 以 id 对 pid
        /// </summary>
        public void SaveMachineParameter(List<MachineParametersModel> list)
        {
            // One DB object serves every update in the loop. An empty list runs no statement.
            DB db = new DB();
            // Each model's id is matched against pid, and an id with no matching row updates
            // nothing. UpdateTime is taken per row from DateTime.Now.
            foreach (MachineParametersModel m in list)
                db.ExecuteNonQuery("update [t_MachineParameter] set [Speed2]=@Speed2,[Speed3]=@Speed3,[Inching]=@Inching,[DropDiff]=@DropDiff,[Tolerance]=@Tolerance,[UpdateTime]=@Now where [pid]=@pid",
                    db.CreateParameter("@Speed2", m.Speed2), db.CreateParameter("@Speed3", m.Speed3), db.CreateParameter("@Inching", m.Inching), db.CreateParameter("@DropDiff", m.DropDiff),
                    db.CreateParameter("@Tolerance", m.Tolerance), db.CreateParameter("@Now", DateTime.Now), db.CreateParameter("@pid", m.id));
        }

        /// <summary>
        /// 清空所选的资料: Other 配方及生产数据, WordBank 词库, AlarmGroup 报警记录, MachineParameter 默认下料参数,
        /// IOConfig1 设备参数(t_IO_Config), IOConfig2 机械结构(t_MachineVATParameters), Buckets 料桶资料
        /// </summary>
        public void ClearDatabase(List<string> ClearTypes)
        {
            // The keys are the names the caller passes in ClearTypes. "Other" includes
            // t_BarcodeSerial, so clearing it also restarts barcode serials at 1 (see NextSerial).
            Dictionary<string, string[]> tables = new Dictionary<string, string[]>();
            tables.Add("Other", new string[] { "t_FormulaGroup", "t_Formula", "t_FormulaEntry", "t_WorkOrder", "t_WorkOrderParameter", "t_WeighingRecord", "t_RealTimeWeighingRecord", "t_ScaleCheck", "t_BucketBarcode", "t_BarcodeSerial" });
            tables.Add("WordBank", new string[] { "t_SYS_WordCode", "t_SYS_WordCodeGroup" });
            tables.Add("AlarmGroup", new string[] { "t_AlarmLog" });
            tables.Add("MachineParameter", new string[] { "t_MachineParameter" });
            tables.Add("IOConfig1", new string[] { "t_IO_Config" });
            tables.Add("IOConfig2", new string[] { "t_MachineVATParameters" });
            tables.Add("Buckets", new string[] { "t_Bucket", "t_BucketStockAdjust" });
            // Statements are collected in the order of ClearTypes and, within each group, in the
            // order its tables are listed. For example, ["AlarmGroup","Buckets"] gives delete
            // t_AlarmLog, then t_Bucket, then t_BucketStockAdjust.
            System.Collections.ArrayList sqls = new System.Collections.ArrayList();
            // A type that is not a key makes tables[type] throw KeyNotFoundException before any
            // delete is sent. A type listed twice adds its deletes twice.
            foreach (string type in ClearTypes)
                foreach (string table in tables[type])
                    sqls.Add("delete from [" + table + "]");
            // All deletes are handed over in one call. An empty ClearTypes passes an empty list.
            new DB().ExecuteSqlTran_1(sqls);
        }
    }
}
