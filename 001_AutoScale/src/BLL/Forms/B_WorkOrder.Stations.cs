using System.Data;
using AutoScale.Model;

namespace AutoScale.BLL.Forms
{
    /// <summary>
    /// 微量秤工站(MicroScale, SMicroScale, MicroScale_2412)取单与改状态
    /// </summary>
    public partial class B_WorkOrder
    {
        /// <summary>
        /// 待计量工单的配方行: 未完工的先续做, 其次是新工单
        /// </summary>
        public DataSet GetWorkOrder()
        {
            return GetWorkOrder((int)WorkOrderStateModel.State.newly);
        }

        public bool UpdateWorkOrderState(string WorkOrderNo, WorkOrderStateModel.State State)
        {
            return UpdateWorkOrderState(WorkOrderNo, (int)State);
        }
    }
}
