/*
 * Shows a live weight and a target weight in two cells, redrawn by bindData whenever either
 * decimal or the alarm flag changes. On load, ucLoad sets the cell borders from TbStyle. For a
 * control whose name ends in digits and that has no binding of its own, ucLoad also binds the
 * three properties to numbered members of the DataContext.
 */
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using static AutoScale.UserControls.uc;

namespace AutoScale.UserControls
{
    /// <summary>
    /// 实时称量: one scale's live weight over its target weight; the live cell turns red while
    /// the scale's alarm is on. Bound to RealTimeWeighing NO_n, NO_SetWeight_n and Alarm_NO_n.
    /// </summary>
    public partial class ucRealTimeWeighing : UserControl
    {
        public ucRealTimeWeighing()
        {
            InitializeComponent();
        }

        public UserControlStyles TbStyle { get; set; }

        /// <summary>
        /// Every change callback redraws both cells; the defaults are 0 and false.
        /// </summary>
        public static readonly DependencyProperty xRealTimeValue = DependencyProperty.Register("RealTimeValue", typeof(decimal),
            typeof(ucRealTimeWeighing), new PropertyMetadata(0m, (p, args) => { ((ucRealTimeWeighing)p).bindData(); }));
        public static readonly DependencyProperty xTargetValue = DependencyProperty.Register("TargetValue", typeof(decimal),
            typeof(ucRealTimeWeighing), new PropertyMetadata(0m, (p, args) => { ((ucRealTimeWeighing)p).bindData(); }));
        public static readonly DependencyProperty xAlarmValue = DependencyProperty.Register("AlarmValue", typeof(bool),
            typeof(ucRealTimeWeighing), new PropertyMetadata(false, (p, args) => { ((ucRealTimeWeighing)p).bindData(); }));

        public decimal RealTimeValue { get { return (decimal)GetValue(xRealTimeValue); } set { SetValue(xRealTimeValue, value); } }
        public decimal TargetValue { get { return (decimal)GetValue(xTargetValue); } set { SetValue(xTargetValue, value); } }
        public bool AlarmValue { get { return (bool)GetValue(xAlarmValue); } set { SetValue(xAlarmValue, value); } }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            ucLoad();
        }

        /// <summary>
        /// Applies TbStyle. A cell placed in XAML as ScaleNN with no binding of its own binds to
        /// scale NN of the DataContext (NO_NN, NO_SetWeight_NN, Alarm_NO_NN).
        /// </summary>
        public void ucLoad()
        {
            // Only RightSide or RightCorner close the right-hand corners; any other style gives
            // NoCorner on both cells.
            bool right = TbStyle == UserControlStyles.RightSide || TbStyle == UserControlStyles.RightCorner;
            CellR0.ucStyle = right ? UserControlStyles.RightUpCorner : UserControlStyles.NoCorner;
            CellR1.ucStyle = right ? UserControlStyles.RightDownCorner : UserControlStyles.NoCorner;
            CellR1.FontColor = CellFontColor.Green;

            // A null Name is treated as empty, so nothing matches. Example: "Scale07" captures
            // "07" and gives bindings NO_7, NO_SetWeight_7 and Alarm_NO_7, because int.Parse drops
            // the leading zero.
            Match m = Regex.Match(Name ?? "", @"(\d+)$");
            // Only the RealTimeValue binding is checked; if it was bound in XAML, none of the
            // three are bound automatically.
            if (m.Success && BindingOperations.GetBinding(this, xRealTimeValue) == null)
            {
                int no = int.Parse(m.Groups[1].Value);
                SetBinding(xRealTimeValue, new Binding(string.Format("NO_{0}", no)));
                SetBinding(xTargetValue, new Binding(string.Format("NO_SetWeight_{0}", no)));
                SetBinding(xAlarmValue, new Binding(string.Format("Alarm_NO_{0}", no)));
            }
            bindData();
        }

        public void bindData()
        {
            // decimal.ToString uses the current culture and keeps the value's stored decimal
            // places.
            CellR0.uText = RealTimeValue.ToString();
            // The fill is red while AlarmValue is true, otherwise dark grey.
            CellR0.uColor = AlarmValue ? Color.FromRgb(254, 0, 0) : Color.FromRgb(68, 77, 86);
            CellR0.FontColor = CellFontColor.White;
            CellR0.BindColor();
            CellR0.BindData();
            CellR1.uText = TargetValue.ToString();
            CellR1.BindData();
        }
    }
}
