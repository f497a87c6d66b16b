/*
 * Records the feed values measured in each segment while a bin doses during a batch, and deletes
 * those records once their work orders are finished.
 */
using System.Collections.Generic;
using AutoScale.Model;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 工单下料过程记录(表 t_WorkOrderElmeRen: 一料仓一次下料各段的量测值)
    /// </summary>
    public partial class B_Flow
    {
        /// <summary>
        /// 记下一次下料的各段量测值
        /// </summary>
        public bool AddWorkOrderElmeRenModels(List<WorkOrderElmeRenModel> list)
        {
            DB db = new DB();
            foreach (WorkOrderElmeRenModel m in list)
            {
                // Writes one row per model, with no timestamp, in list order. An empty list writes
                // nothing but still returns true.
                db.ExecuteNonQuery("insert into [t_WorkOrderElmeRen]([HGroup],[WorkOrderNo],[Batch],[ChannelNo],[Speed],[RealTimeValue]) values(@HGroup,@WorkOrderNo,@Batch,@ChannelNo,@Speed,@RealTimeValue)",
                    db.CreateParameter("@HGroup", m.HGroup), db.CreateParameter("@WorkOrderNo", m.WorkOrderNo), db.CreateParameter("@Batch", m.Batch),
                    db.CreateParameter("@ChannelNo", m.ChannelNo), db.CreateParameter("@Speed", m.Speed), db.CreateParameter("@RealTimeValue", m.RealTimeValue));
            }
            return true;
        }

        /// <summary>
        /// 清除已完工工单(OrderState 3)的下料过程记录(主画面每小时执行)
        /// </summary>
        public void DeleteWorkOrderElmeRenModels()
        {
            // Only orders with OrderState 3 are cleared. Records of open orders, or of WorkOrderNo
            // values missing from t_WorkOrder, stay.
            new DB().ExecuteNonQuery("delete from [t_WorkOrderElmeRen] where [WorkOrderNo] in (select [WorkOrderNo] from [t_WorkOrder] where [OrderState]=3)");
        }
    }
}
