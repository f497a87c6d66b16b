using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using AutoScale.Model.ManualPC;

namespace AutoScale.UserControls
{
    /// <summary>
    /// Station panel of the PC manual scale (ManualScalePC01): the current order and material
    /// from the DataContext, the order's formula lines, the schedule and the operator's buttons,
    /// each raising its event for the window.
    /// </summary>
    public partial class ucMWS_PC : UserControl
    {
        public delegate void ParamEventArgs();
        public event ParamEventArgs SwitchWorkOrder;
        public event ParamEventArgs ForceEndingWorkOrder;
        public event ParamEventArgs MachineRun;
        public event ParamEventArgs WeighingOk;
        public event ParamEventArgs WorkOrderGiveUp;
        public event ParamEventArgs ParamSetting;

        public static readonly DependencyProperty xListScheduleDetails = DependencyProperty.Register("ListScheduleDetails",
            typeof(ObservableCollection<ScheduleDetail>), typeof(ucMWS_PC));

        /// <summary>
        /// The schedule below the buttons; the window replaces the whole collection on a refresh.
        /// </summary>
        public ObservableCollection<ScheduleDetail> ListScheduleDetails
        {
            get { return (ObservableCollection<ScheduleDetail>)GetValue(xListScheduleDetails); }
            set { SetValue(xListScheduleDetails, value); }
        }

        public ucMWS_PC()
        {
            InitializeComponent();
        }

        private static void Raise(ParamEventArgs e)
        {
            if (e != null) e();
        }

        private void btnSwitchWorkOrder_Click(object sender, RoutedEventArgs e) { Raise(SwitchWorkOrder); }
        private void btnForceEndingWorkOrder_Click(object sender, RoutedEventArgs e) { Raise(ForceEndingWorkOrder); }
        private void btnMachineRun_Click(object sender, RoutedEventArgs e) { Raise(MachineRun); }
        private void btnWeighingOk_Click(object sender, RoutedEventArgs e) { Raise(WeighingOk); }
        private void btnWorkOrderGiveUp_Click(object sender, RoutedEventArgs e) { Raise(WorkOrderGiveUp); }
        private void btnParamSetting_Click(object sender, RoutedEventArgs e) { Raise(ParamSetting); }
    }
}
