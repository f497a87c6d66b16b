/*
 * Static events let other screens tell the main screen that work orders changed. Each is raised
 * through a static helper that checks for subscribers first. There are four signals: the whole
 * list changed, one machine's orders changed, an order's target batch changed, and a machine
 * order's batch changed with a completion flag. A handler added to these static events stays
 * referenced until it is removed with -=.
 */
namespace AutoScale.BLL
{
    /// <summary>
    /// 主界面: 工单画面改了工单后通知主画面刷新排程(静态事件)
    /// </summary>
    public partial class B_MainForm
    {
        public delegate void ParamEventArgs();
        /// <summary>
        /// 工单列表有变, 主画面重读排程
        /// </summary>
        public static event ParamEventArgs RefreshWorkOrder;

        public delegate void AddWorkOrderEventArgs(object obj);
        /// <summary>
        /// 某机台(参数为机台号)的工单有变
        /// </summary>
        public static event AddWorkOrderEventArgs RefreshSWSWorkOrder;

        public delegate void UpdateWorkOrderBatchEventArgs(string WorkOrderNo, int Batch);
        /// <summary>
        /// 工单的目标批次改了
        /// </summary>
        public static event UpdateWorkOrderBatchEventArgs UpdateWorkOrderBatch;

        public delegate void UpdateWorkOrderBatchSWSEventArgs(string MachineID, string WorkOrderNo, int Batch, bool isComplete);
        /// <summary>
        /// 某机台工单的批次改了
        /// </summary>
        public static event UpdateWorkOrderBatchSWSEventArgs UpdateWorkOrderBatchSWS;

        /// <summary>
        /// Raises RefreshWorkOrder, and does nothing when no handler is attached.
        /// </summary>
        public static void RefreshWorkOrderList()
        {
            if (RefreshWorkOrder != null)
                RefreshWorkOrder();
        }

        /// <summary>
        /// Has the same name as the parameterless overload but raises RefreshSWSWorkOrder, passing
        /// the machine number through as given.
        /// </summary>
        public static void RefreshWorkOrderList(object obj)
        {
            if (RefreshSWSWorkOrder != null)
                RefreshSWSWorkOrder(obj);
        }

        /// <summary>
        /// This third overload of the name raises UpdateWorkOrderBatch rather than a list refresh.
        /// </summary>
        public static void RefreshWorkOrderList(string WorkOrderNo, int Batch)
        {
            if (UpdateWorkOrderBatch != null)
                UpdateWorkOrderBatch(WorkOrderNo, Batch);
        }

        /// <summary>
        /// Passes all four values to the handlers unchanged, including whether the order is
        /// complete.
        /// </summary>
        public static void UpdateWorkOrderBatch_SWS(string MachineID, string WorkOrderNo, int Batch, bool isComplete)
        {
            if (UpdateWorkOrderBatchSWS != null)
                UpdateWorkOrderBatchSWS(MachineID, WorkOrderNo, Batch, isComplete);
        }
    }
}
