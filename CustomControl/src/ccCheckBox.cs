/*
 * Wraps a templated check box: once the template is applied, each click on its CheckBox part is
 * reported through ccClick together with this control's ScaleNo, so one handler can tell which
 * item was toggled and to which state.
 */
using System.Windows.Controls;
using System.Windows;

namespace CustomControl
{
    public class ccCheckBox : Control
    {
        static ccCheckBox()
        {
            //使用重写依赖属性的默认值方法来为自定义控件指定对应的样式  
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(ccCheckBox), new FrameworkPropertyMetadata(typeof(ccCheckBox)));
        }
        public static readonly DependencyProperty ScaleNoProperty = DependencyProperty.Register("ScaleNo", typeof(string), typeof(ccCheckBox), new UIPropertyMetadata(""));
        public string ScaleNo
        {
            get { return (string)GetValue(ScaleNoProperty); }
            set { SetValue(ScaleNoProperty, value); }
        }

        private CheckBox cb;
        /// <summary>
        /// Looks up the part named cbScaleNo; if the template has no CheckBox of that name, cb
        /// stays null and ccClick is never raised.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                cb = GetTemplateChild("cbScaleNo") as CheckBox;
                if (cb != null)
                {
                    cb.Click += new RoutedEventHandler(cbScaleNo_Checked);
                }
            }
            catch
            {
            }
        }

        public delegate void OnClickEventArgs(string ScaleNo, bool isChecked);
        public event OnClickEventArgs ccClick;
        /// <summary>
        /// A CheckBox raises Click after it has toggled, so IsChecked already holds the new state
        /// when it is read here.
        /// </summary>
        private void cbScaleNo_Checked(object sender, RoutedEventArgs e)
        {
            if (ccClick != null)
                ccClick(ScaleNo, (sender as CheckBox).IsChecked.Value);
        }
    }
}
