/*
 * Offers a fixed list of record tables that may be emptied, and deletes every row of the ones
 * chosen.
 */
using System.Collections.Generic;
using System.Linq;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 数据清除(DBDataClear.DBDataClear): 可清除的记录表与其默认名称; 清除即删除所选表的全部记录
    /// </summary>
    public class B_DataClear
    {
        /// <summary>
        /// Each entry pairs a table name with its display name; Clear matches only the first
        /// element.
        /// </summary>
        public static readonly string[][] Tables = new string[][] {
            new string[] { "t_WorkOrder", "工单" }, new string[] { "t_WorkOrderParameter", "工单称量参数" },
            new string[] { "t_WeighingRecord", "称量记录" }, new string[] { "t_RealTimeWeighingRecord", "实时称量记录" },
            new string[] { "t_WorkOrderElmeRen", "下料过程记录" }, new string[] { "t_AlarmLog", "报警日志" },
            new string[] { "t_OperationLog", "操作日志" }, new string[] { "t_BucketStockAdjust", "库存调整记录" },
            new string[] { "t_BucketBarcode", "原料条码入桶记录" }, new string[] { "t_ScaleCheck", "空桶校秤记录" },
            new string[] { "t_AutoCheckScaleRecord", "自动校秤记录" }, new string[] { "t_MFG_InterfaceLog", "MES接口记录" } };

        /// <summary>
        /// 删除所选表的全部记录(只认 Tables 中的表)
        /// </summary>
        public void Clear(IEnumerable<string> tables)
        {
            DB db = new DB();
            // Names are checked against Tables before they go into the SQL text, so only listed
            // tables are ever deleted. Unknown names are skipped without error, and a name given
            // twice is emptied twice.
            foreach (string t in tables.Where(t => Tables.Any(o => o[0] == t)))
            {
                // Tables are emptied one at a time, so a failure partway leaves the earlier tables
                // already emptied.
                db.ExecuteNonQuery("delete from [" + t + "]");
            }
        }
    }
}
