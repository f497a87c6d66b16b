using System;
using System.Windows;

namespace AutoScale
{
    /// <summary>
    /// 报警清单: the start windows' alarm icon opens it over the batch area; it lists today's
    /// alarm log (t_AlarmLog, newest last) in the words of the current language.
    /// </summary>
    public partial class MachineAlarmList : Window
    {
        public MachineAlarmList()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                dgAlarm.ItemsSource = new AutoScale.BLL.Forms.B_Reports().GetErrorLog(DateTime.Today, DateTime.Today.AddDays(1)).DefaultView;
            }
            catch (Exception ex)
            {
                Common.Log.GetIns().WriteErrorLog(ex, Common.Log.LogType.Error);
            }
        }
    }
}
