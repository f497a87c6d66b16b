using System.Collections.Generic;
using System.Windows;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 秤的报警一览(MicroScale_2412PCMS 的实时报警): one line per alarm text
    /// </summary>
    public partial class ScaleSupplementaryAlarmWindow : Window
    {
        public ScaleSupplementaryAlarmWindow(List<string> alarms, string title)
        {
            InitializeComponent();
            Title = title;
            lbAlarms.ItemsSource = alarms;
        }
    }
}
