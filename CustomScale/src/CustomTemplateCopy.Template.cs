/*
 * Shows a templated start button that reflects the scale's running state. Fields load their
 * devices and settings from static configuration when the control is built. The static constructor
 * sets the default style key to the CustomTemplate type. OnApplyTemplate finds PART_ButtonStart,
 * wires its Click handler and binds five of its properties to RunButtonAttribute. After that,
 * OnRenderSizeChanged and the MState setter change the button only by writing to
 * RunButtonAttribute. A state set before the template is applied is stored but does not change the
 * button until the next state is set.
 */
using AutoScale.BLL;
using AutoScale.Model;
using CustomScale.Business;
using CustomScale.Business.Common.SystemManage.SystemClass;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using CustomScale.Business.CustomModel;
using CustomScale.Business.CustomScale;
using CustomScale.Business.PropertyUI;
using CustomScale.Business.SystemConfig;
using Common;
using System.Collections;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using OPCDeviceService.Device;
using DriverServiceEx.Device;
using DeviceService.Device;

namespace CustomScale
{
    /// <summary>
    /// Button实现自定义效果
    /// </summary>
    [TemplatePart(Name = "PART_ButtonStart", Type = typeof(System.Windows.Controls.Button))]
    public partial class CustomTemplateCopy : Control
    {
        /// <summary>
        /// 运行状态按钮
        /// </summary>
        private System.Windows.Controls.Button btnStart;
        /// <summary>
        /// 设备服务
        /// </summary>
        private DeviceService.Device.DeviceService deviceService = LoadDeviceXml.listDeviceServices.FirstOrDefault(d => d.Name == "Scale01");
        /// <summary>
        /// FBS秤
        /// </summary>
        VELRINIXScale velrinixScale;
        /// <summary>
        /// OPC通道
        /// </summary>
        OPCDeviceService.Device.Channel DeviceSeviceChannel = LoadDeviceXml.listOPCDeviceServices.FirstOrDefault(n => n.Name == "Scale01").listChannels.FirstOrDefault();
        /// <summary>
        /// The OPC channel in the field above is found with chained FirstOrDefault calls, so
        /// creating this control throws if the device XML has no OPC server "Scale01" (the
        /// constructor then sets the field its CommType uses again).
        /// </summary>
        OPCScale opcScale;
        /// <summary>
        /// 子子系统
        /// </summary>
        DriverServiceEx.Device.Channel<DriverServiceEx.Device.Group<DriverServiceEx.Device.Item>> SubChannel;
        VanScale subScale;
        /// <summary>
        /// 本地系统设置
        /// </summary>
        protected SystemSetting systemSetting = SystemSettingBLL.GetInstance().GetLocalSystemSetting();
        /// <summary>
        /// 打印标签
        /// </summary>
        protected Common.PrintBarcode printBarcode = OPCSystemSetting.printBarcode;
        /// <summary>
        /// 异常情况打印标签
        /// </summary>
        protected Common.PrintBarcode printErrorBarcode = OPCSystemSetting.printErrorBarcode;
        /// <summary>
        /// 对话框日志记录
        /// </summary>
        protected ArrayList arrLog = new ArrayList(3000);
        /// <summary>
        /// 手动过称按钮窗口
        /// </summary>
        ManualMode winManualMode;
        /// <summary>
        /// 条码扫描
        /// </summary>
        BarcodeScanning BarcodeScanning;
        /// <summary>
        /// 产线配置
        /// </summary> 
        protected FactoryConfigBase factoryConfigBase = FactoryConfig.GetIns();
        /// <summary>
        /// 系统配置
        /// </summary>  
        protected SystemConfigBase systemConfigBase = SystemConfig.GetIns();
        
        /// <summary>
        /// 静态构造方法
        /// </summary>
        static CustomTemplateCopy()
        {
            //把DefaultStyleKeyProperty属性指向我们现有类型这样可以保证该窗体显示时使用不是默认代码设置样式而是通过xml文件来设置的样式
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomTemplateCopy), new FrameworkPropertyMetadata(typeof(CustomTemplate)));
        }

        /// <summary>
        /// 重写该方法获取Button对象
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            try
            {
                //获取Button对象
                btnStart = (System.Windows.Controls.Button)this.GetTemplateChild("PART_ButtonStart");
                // The cast throws InvalidCastException if the template's PART_ButtonStart is not a
                // Button, and the catch below logs it. If the template has no element with that
                // name, GetTemplateChild returns null and this block is skipped.
                if (btnStart != null)
                {
                    btnStart.Click += new RoutedEventHandler(btnStart_Click);
                    // Each binding takes the object RunButtonAttribute holds at this moment as its
                    // Source. Later writes to its TitleName, Background, Foreground, Enable and
                    // FontSize reach the button only if that object raises property-change
                    // notifications.
                    btnStart.SetBinding(Button.ContentProperty, new Binding("TitleName") { Source = RunButtonAttribute });
                    btnStart.SetBinding(Button.BackgroundProperty, new Binding("Background") { Source = RunButtonAttribute });
                    btnStart.SetBinding(Button.ForegroundProperty, new Binding("Foreground") { Source = RunButtonAttribute });
                    // IsEnabled follows Enable, and every MState case below sets Enable to true.
                    btnStart.SetBinding(Button.IsEnabledProperty, new Binding("Enable") { Source = RunButtonAttribute });
                    btnStart.SetBinding(Button.FontSizeProperty, new Binding("FontSize") { Source = RunButtonAttribute });
                }
            }
            catch (Exception ex)
            {
                // The exception is logged as DLLToSet and swallowed. A faulty template leaves the
                // control without a working run button instead of failing its load.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DLLToSet);
            }
        }
        /// <summary>
        /// 重写大小改变的方法
        /// </summary>
        /// <param name="sizeInfo"></param>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            try
            {
                double wid, hig;
                wid = sizeInfo.NewSize.Width;
                hig = sizeInfo.NewSize.Height;

                // A zero or negative size, such as when the control is collapsed, is ignored, so
                // the font size is never set to zero or below.
                if (wid <= 0 || hig <= 0)
                    return;
                // The font follows the control's height only, not its width. For example, a height
                // of 50 gives 50 / 2.5 = 20.
                RunButtonAttribute.FontSize = hig / 2.5D;
            }
            catch (Exception ex)
            {
                // Errors are logged as DLLToSet and not rethrown, so a layout pass never fails
                // here.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.DLLToSet);
            }
        }
        /// <summary>
        /// 设置运行状态
        /// </summary>
        public RunningState MState
        {
            get { return _MState; }
            set
            {
                // The backing field is written before the btnStart check, so the getter returns
                // the new state even before the template is applied.
                _MState = value;
                // Until OnApplyTemplate has found the button, btnStart is null. The state is then
                // only stored: the button text and colours and runningState stay as they were.
                if (btnStart != null)
                {
                    try
                    {
                        // A value that matches none of these cases leaves the button and
                        // runningState unchanged, while _MState still holds it.
                        switch (value)
                        {
                            case RunningState.IDLE:
                                // The label comes from an application resource key. If the key is
                                // missing, FindResource throws before any property is set, so the
                                // catch logs it and nothing else changes. Application.Current must
                                // exist.
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0510").ToString();
                                RunButtonAttribute.Background = IDLEBackgroundColor;
                                RunButtonAttribute.Foreground = IDLEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                // runningState is assigned last in each case, so it changes only
                                // after the label and colours have been set without error.
                                runningState = RunningState.IDLE;
                                break;
                            // Same pattern as IDLE, using key W0511 and the READY colour pair.
                            case RunningState.Ready:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0511").ToString();
                                RunButtonAttribute.Background = READYBackgroundColor;
                                RunButtonAttribute.Foreground = READYForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = RunningState.Ready;
                                break;

                            // Same pattern as IDLE, using key W0512 and the RUNNING colour pair.
                            // The button stays enabled while running.
                            case RunningState.RUNNING:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0512").ToString();
                                RunButtonAttribute.Background = RUNNINGBackgroundColor;
                                RunButtonAttribute.Foreground = RUNNINGForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = RunningState.RUNNING;
                                break;
                            // Same pattern as IDLE, using key W0513 and the PAUSE colour pair.
                            case RunningState.Pause:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0513").ToString();
                                RunButtonAttribute.Background = PAUSEBackgroundColor;
                                RunButtonAttribute.Foreground = PAUSEForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = RunningState.Pause;
                                break;
                            // Same pattern as IDLE, using key W0515 and the MANUAL colour pair.
                            case RunningState.MANUAL:
                                RunButtonAttribute.TitleName = Application.Current.FindResource("W0515").ToString();
                                RunButtonAttribute.Background = MANUALBackgroundColor;
                                RunButtonAttribute.Foreground = MANUALForegroundColor;
                                RunButtonAttribute.Enable = true;
                                runningState = RunningState.MANUAL;
                                break;
                        }

                    }
                    catch (Exception ex)
                    {
                        // Unlike the template and size handlers, which log as DLLToSet, state
                        // errors are logged as Normal. The setter never rethrows, so callers
                        // cannot tell that the button was not updated.
                        Log.GetIns().WriteErrorLog(ex, Log.LogType.Normal);
                    }
                }
            }
        }

        /// <summary>
        /// 原料操作变化的事件
        /// </summary>
        /// <summary>
        /// This event and the three below use the delegates of CustomTemplateCopy.ManualMode.cs; the pieces
        /// raise them (WorkOrders, AlarmRecordsQueue, ManualMode), and each is null when no handler is attached.
        /// </summary>
        public event MaterialStockChangeEventArgs MaterialStockChange;
        /// <summary>
        /// 工单状态改变的事件
        /// </summary>
        public event WorkOrderStateChangeEventArgs WorkOrderStateChange;
        /// <summary>
        /// 批次状态改变的事件
        /// </summary>
        public event WorkOrderBatchChangeEventArgs WorkOrderBatchChange;
        /// <summary>
        /// 自动生成传入配方的参数委托
        /// </summary>
        /// <summary>
        /// A handler attached here receives the parameters for the formula to be used.
        /// </summary>
        public event ButtonActionEventArgs FormualToChoose;
    }
}
