using System;
using System.Data;
using UserAuthority.dbHelper;

namespace AutoScale.BLL.Forms
{
    public partial class B_WorkOrder
    {
        /// <summary>
        /// The order's feed parameters (as GetWorkOrderUpdateParameter(WorkOrderNo)) of one bin, or of all when
        /// ChannelNo is null (ElmeRen/Melvirix SwitchScale.UpdateFormulaDetail).
        /// </summary>
        public DataSet GetWorkOrderUpdateParameter(string WorkOrderNo, string ChannelNo)
        {
            DataSet ds = GetWorkOrderUpdateParameter(WorkOrderNo);
            if (ChannelNo != null)
            {
                foreach (DataRow r in ds.Tables[0].Select("ChannelNo<>'" + ChannelNo.Replace("'", "''") + "'")) r.Delete();
                ds.Tables[0].AcceptChanges();
            }
            return ds;
        }

        /// <summary>
        /// 工单可否结案: the order exists and is not finished yet.
        /// </summary>
        public bool CanBeEndWorkOrder(string WorkOrderNo)
        {
            DB db = new DB();
            return Convert.ToInt32(db.ExecuteScalar("select count(*) from [t_WorkOrder] where [WorkOrderNo]=@WorkOrderNo and [OrderState]<>3", db.CreateParameter("@WorkOrderNo", WorkOrderNo))) > 0;
        }

        /// <summary>
        /// 工单结案
        /// </summary>
        public void EndWorkOrder(string WorkOrderNo)
        {
            UpdateWorkOrderState(WorkOrderNo, 3);
        }
    }
}
