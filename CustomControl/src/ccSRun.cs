/*
 * Turns six boolean status flags into one run state: OnApplyTemplate binds the control's own
 * AMState, ReadyState, RunningState, PauseState, PLCError and PCError, through a MultiBinding and
 * a BoolMultiConvertEnum converter, into RunState. The converter's ccRunStateChange notifications
 * are relayed unchanged to this control's ccRunStateChange event. A left press on the template's
 * PART_Body grid raises ccClick with whatever RunState holds at that moment. The text, foreground
 * and background properties keep one value per state; this class only stores them and reads none
 * of them. Nothing is wired until a template has been applied, so before that RunState keeps its
 * default of Error.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace CustomControl
{
    /// <summary>
    /// Names the Grid part that OnApplyTemplate looks for; a template without it still gets the
    /// RunState binding but no click reporting.
    /// </summary>
    [TemplatePart(Name = "PART_Body", Type = typeof(Grid))]
    public class ccSRun : Control
    {

        static ccSRun()
        {
            //使用重写依赖属性的默认值方法来为自定义控件指定对应的样式  
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ccSRun), new FrameworkPropertyMetadata(typeof(ccSRun)));
        }

        #region 带参数Click事件 利用代理传递参数
        /// <summary>
        /// Both events use this signature, so subscribers receive only the state value, never the
        /// sender.
        /// </summary>
        public delegate void OnClickEventArgs(SRunEnum sRun);
        /// <summary>
        /// Raised from a left mouse press on PART_Body, carrying RunState as it is at the moment of
        /// the press.
        /// </summary>
        public event OnClickEventArgs ccClick;
        /// <summary>
        /// Raised only when the converter raises its own ccRunStateChange; this class never
        /// compares old and new RunState itself.
        /// </summary>
        public event OnClickEventArgs ccRunStateChange;
        #endregion

        //设置默认状态为错误ERROR
        public static readonly DependencyProperty RunStateProperty = DependencyProperty.Register("RunState", typeof(SRunEnum), typeof(ccSRun), new PropertyMetadata(SRunEnum.Error));
        /// <summary>
        /// Normally driven by the binding built in OnApplyTemplate; calling the setter afterwards
        /// stores a local value, which replaces that OneWay binding and stops further updates from
        /// the six flags.
        /// </summary>
        public SRunEnum RunState
        {
            get { return (SRunEnum)GetValue(RunStateProperty); }
            set
            {
                SetValue(RunStateProperty, value);
            }
        }
        private static void PropertyChanged(DependencyObject dobj, DependencyPropertyChangedEventArgs e)
        {

        }
        private static object CoerceValue(DependencyObject dobj, object newValue)
        {
            return SRunEnum.Manual;

        }
        private static bool ValidateValue(object obj)
        {
            return true;
        }


        /// <summary>
        /// AMState is the first of six flags passed to the converter; the converter sees them by
        /// position in the order they are added, from AMState at index 0 to PCError at index 5, not
        /// by name.
        /// </summary>
        public static readonly DependencyProperty AMStateProperty = DependencyProperty.Register("AMState", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(false));
        public bool AMState
        {
            get { return (bool)GetValue(AMStateProperty); }
            set { SetValue(AMStateProperty, value); }
        }

        public static readonly DependencyProperty ReadyStateProperty = DependencyProperty.Register("ReadyState", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(false));
        public bool ReadyState
        {
            get { return (bool)GetValue(ReadyStateProperty); }
            set { SetValue(ReadyStateProperty, value); }
        }

        public static readonly DependencyProperty RunningStateProperty = DependencyProperty.Register("RunningState", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(false));
        public bool RunningState
        {
            get { return (bool)GetValue(RunningStateProperty); }
            set { SetValue(RunningStateProperty, value); }
        }

        public static readonly DependencyProperty PauseStateProperty = DependencyProperty.Register("PauseState", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(false));
        public bool PauseState
        {
            get { return (bool)GetValue(PauseStateProperty); }
            set { SetValue(PauseStateProperty, value); }
        }

        /// <summary>
        /// PLCError and PCError are the fifth and sixth converter inputs (indices 4 and 5); like
        /// the other flags, each defaults to false.
        /// </summary>
        public static readonly DependencyProperty PLCErrorProperty = DependencyProperty.Register("PLCError", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(false));
        public bool PLCError
        {
            get { return (bool)GetValue(PLCErrorProperty); }
            set { SetValue(PLCErrorProperty, value); }
        }

        public static readonly DependencyProperty PCErrorProperty = DependencyProperty.Register("PCError", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(false));
        public bool PCError
        {
            get { return (bool)GetValue(PCErrorProperty); }
            set { SetValue(PCErrorProperty, value); }
        }

        /// <summary>
        /// The per-state texts default to fixed strings; none of them is read in this class, so
        /// changing them affects only what binds to them.
        /// </summary>
        public static readonly DependencyProperty IDELContentProperty = DependencyProperty.Register("IDELContent", typeof(string), typeof(ccSRun), new UIPropertyMetadata("待机"));
        public string IDELContent
        {
            get { return (string)GetValue(IDELContentProperty); }
            set { SetValue(IDELContentProperty, value); }
        }

        public static readonly DependencyProperty ManualContentProperty = DependencyProperty.Register("ManualContent", typeof(string), typeof(ccSRun), new UIPropertyMetadata("手动"));
        public string ManualContent
        {
            get { return (string)GetValue(ManualContentProperty); }
            set { SetValue(ManualContentProperty, value); }
        }

        public static readonly DependencyProperty ReadyContentProperty = DependencyProperty.Register("ReadyContent", typeof(string), typeof(ccSRun), new UIPropertyMetadata("准备"));
        public string ReadyContent
        {
            get { return (string)GetValue(ReadyContentProperty); }
            set { SetValue(ReadyContentProperty, value); }
        }

        public static readonly DependencyProperty RunningContentProperty = DependencyProperty.Register("RunningContent", typeof(string), typeof(ccSRun), new UIPropertyMetadata("运行"));
        public string RunningContent
        {
            get { return (string)GetValue(RunningContentProperty); }
            set { SetValue(RunningContentProperty, value); }
        }

        public static readonly DependencyProperty PauseContentProperty = DependencyProperty.Register("PauseContent", typeof(string), typeof(ccSRun), new UIPropertyMetadata("暂停"));
        public string PauseContent
        {
            get { return (string)GetValue(PauseContentProperty); }
            set { SetValue(PauseContentProperty, value); }
        }

        public static readonly DependencyProperty ErrorContentProperty = DependencyProperty.Register("ErrorContent", typeof(string), typeof(ccSRun), new UIPropertyMetadata("错误"));
        public string ErrorContent
        {
            get { return (string)GetValue(ErrorContentProperty); }
            set { SetValue(ErrorContentProperty, value); }
        }

        /// <summary>
        /// Each brush default is one SolidColorBrush instance held in the property metadata, and it
        /// is shared by every ccSRun that does not set its own; AMBackground and PauseBackground
        /// share the same RGB (230, 146, 4) default.
        /// </summary>
        public static readonly DependencyProperty AMBackgroundProperty = DependencyProperty.Register("AMBackground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(230, 146, 4))));
        public Brush AMBackground
        {
            get { return (Brush)GetValue(AMBackgroundProperty); }
            set { SetValue(AMBackgroundProperty, value); }
        }

        /// <summary>
        /// ReadyBackground and cEnableBackground both default to RGB (0, 51, 153).
        /// </summary>
        public static readonly DependencyProperty ReadyBackgroundProperty = DependencyProperty.Register("ReadyBackground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 51, 153))));
        public Brush ReadyBackground
        {
            get { return (Brush)GetValue(ReadyBackgroundProperty); }
            set { SetValue(ReadyBackgroundProperty, value); }
        }

        public static readonly DependencyProperty RunningBackgroundProperty = DependencyProperty.Register("RunningBackground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(102, 204, 0))));
        public Brush RunningBackground
        {
            get { return (Brush)GetValue(RunningBackgroundProperty); }
            set { SetValue(RunningBackgroundProperty, value); }
        }

        public static readonly DependencyProperty PauseBackgroundProperty = DependencyProperty.Register("PauseBackground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(230, 146, 4))));
        public Brush PauseBackground
        {
            get { return (Brush)GetValue(PauseBackgroundProperty); }
            set { SetValue(PauseBackgroundProperty, value); }
        }

        public static readonly DependencyProperty ErrorBackgroundProperty = DependencyProperty.Register("ErrorBackground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(255, 0, 0))));
        public Brush ErrorBackground
        {
            get { return (Brush)GetValue(ErrorBackgroundProperty); }
            set { SetValue(ErrorBackgroundProperty, value); }
        }

        /// <summary>
        /// The foreground defaults pair white text with the AM, Ready and Error backgrounds and
        /// black text with the Running and Pause backgrounds.
        /// </summary>
        public static readonly DependencyProperty AMForegroundProperty = DependencyProperty.Register("AMForeground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public Brush AMForeground
        {
            get { return (Brush)GetValue(AMForegroundProperty); }
            set { SetValue(AMForegroundProperty, value); }
        }

        public static readonly DependencyProperty ReadyForegroundProperty = DependencyProperty.Register("ReadyForeground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public Brush ReadyForeground
        {
            get { return (Brush)GetValue(ReadyForegroundProperty); }
            set { SetValue(ReadyForegroundProperty, value); }
        }

        public static readonly DependencyProperty RunningForegroundProperty = DependencyProperty.Register("RunningForeground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        public Brush RunningForeground
        {
            get { return (Brush)GetValue(RunningForegroundProperty); }
            set { SetValue(RunningForegroundProperty, value); }
        }

        public static readonly DependencyProperty PauseForegroundProperty = DependencyProperty.Register("PauseForeground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Colors.Black)));
        public Brush PauseForeground
        {
            get { return (Brush)GetValue(PauseForegroundProperty); }
            set { SetValue(PauseForegroundProperty, value); }
        }

        public static readonly DependencyProperty ErrorForegroundProperty = DependencyProperty.Register("ErrorForeground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Colors.White)));
        public Brush ErrorForeground
        {
            get { return (Brush)GetValue(ErrorForegroundProperty); }
            set { SetValue(ErrorForegroundProperty, value); }
        }


        /// <summary>
        /// cEnable defaults to true and is not read anywhere in this class; it is separate from the
        /// inherited IsEnabled.
        /// </summary>
        public static readonly DependencyProperty cEnableProperty = DependencyProperty.Register("cEnable", typeof(bool), typeof(ccSRun), new UIPropertyMetadata(true));
        public bool cEnable
        {
            get { return (bool)GetValue(cEnableProperty); }
            set { SetValue(cEnableProperty, value); }
        }

        public static readonly DependencyProperty cEnableBackgroundProperty = DependencyProperty.Register("cEnableBackground", typeof(Brush), typeof(ccSRun), new UIPropertyMetadata(new SolidColorBrush(Color.FromRgb(0, 51, 153))));
        public Brush cEnableBackground
        {
            get { return (Brush)GetValue(cEnableBackgroundProperty); }
            set { SetValue(cEnableBackgroundProperty, value); }
        }

        /// <summary>
        /// Kept after template application so that the grid found there keeps its click handler
        /// attached.
        /// </summary>
        private Grid RunGrid;

        /// <summary>
        /// Holds the converter built in OnApplyTemplate, and with it the subscription that feeds
        /// ccRunStateChange.
        /// </summary>
        private UserClass.BoolMultiConvertEnum bmceRun;

        /// <summary>
        /// Each template application builds a fresh converter and MultiBinding, so RunState only
        /// starts following the flags after the first call; before that, neither ccClick nor
        /// ccRunStateChange can be raised.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                // When the part is missing or is not a Grid, the as-cast yields null and the click
                // hookup is skipped, while the binding below is still set.
                RunGrid = this.GetTemplateChild("PART_Body") as Grid;
                if (RunGrid != null)
                {
                    RunGrid.MouseLeftButtonDown += new System.Windows.Input.MouseButtonEventHandler(RunGrid_MouseLeftButtonDown);
                }

                // OneWay means values flow only from the six flags into RunState and never back
                // into the flags; each child binding uses this control as its source.
                System.Windows.Data.MultiBinding mbtemp = new System.Windows.Data.MultiBinding() { Mode = System.Windows.Data.BindingMode.OneWay };
                System.Windows.Data.Binding mbbApplyWayState = new System.Windows.Data.Binding("AMState") { Source = this };
                System.Windows.Data.Binding mbbModuleSetting = new System.Windows.Data.Binding("ReadyState") { Source = this };
                System.Windows.Data.Binding mbbModuleWork = new System.Windows.Data.Binding("RunningState") { Source = this };
                System.Windows.Data.Binding mbbPrePosition = new System.Windows.Data.Binding("PauseState") { Source = this };
                System.Windows.Data.Binding mbbArrivedPosition = new System.Windows.Data.Binding("PLCError") { Source = this };
                System.Windows.Data.Binding mbbError = new System.Windows.Data.Binding("PCError") { Source = this };

                // The add order fixes each flag's index in the values array handed to the
                // converter, so reordering these lines changes which flag the converter treats as
                // which; for example, a true PauseState arrives at index 3.
                mbtemp.Bindings.Add(mbbApplyWayState);
                mbtemp.Bindings.Add(mbbModuleSetting);
                mbtemp.Bindings.Add(mbbModuleWork);
                mbtemp.Bindings.Add(mbbPrePosition);
                mbtemp.Bindings.Add(mbbArrivedPosition);
                mbtemp.Bindings.Add(mbbError);
                bmceRun = new CustomControl.UserClass.BoolMultiConvertEnum();
                // Subscribed before SetBinding, so any notification the converter raises while
                // computing the first value already reaches bmceRun_ccRunStateChange.
                bmceRun.ccRunStateChange += new UserClass.BoolMultiConvertEnum.OnClickEventArgs(bmceRun_ccRunStateChange);
                mbtemp.Converter = bmceRun;

                // Replaces any local value of RunState; from here on, RunState is whatever the
                // converter returns for the current flags.
                this.SetBinding(ccSRun.RunStateProperty, mbtemp);
            }
            catch (Exception)
            {


            }

        }

        /// <summary>
        /// Forwards the converter's state unchanged; when ccRunStateChange has no subscribers, the
        /// notification is dropped.
        /// </summary>
        private void bmceRun_ccRunStateChange(SRunEnum sRun)
        {
            if (ccRunStateChange != null)
            {
                ccRunStateChange(sRun);
            }
        }

        /// <summary>
        /// Reports the bound RunState at the time of the press; the press is not marked handled, so
        /// it continues to route.
        /// </summary>
        private void RunGrid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (ccClick != null)
            {
                ccClick(this.RunState);
            }
        }
    }



}
