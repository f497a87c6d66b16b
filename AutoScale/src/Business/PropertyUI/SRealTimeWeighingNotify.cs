/*
 * Holds the live state of a twelve-channel weighing station for screen binding, and turns PLC
 * register reads into weights stored in the shared scheduling queue. Setting a NO_Metering_n
 * property to true loads that channel's target weight from SMicroScale's scheduling models.
 * Setting it back to false sends an asynchronous register read through the channel's protocol
 * object. Each read result arrives in FpWeighing_ReadSeriesDataComplete, which works only in
 * automatic mode, maps the register key to a channel and passes the scaled weight to
 * WeighingComplete. WeighingComplete writes the weight into the queue, saves a record when the
 * channel already has a formula entry, and then calls SMicroScale.UpdateQueue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using AutoScale.Business.Common.SystemClass;
using System.Data.SqlClient;
using System.Data;
using DeviceService;
using AutoScale.Model;
using FormulaModel = AutoScale.Business.StationUI.FormulaModel;
using AutoScale.BLL.Forms;
using AutoScale.Business.StationUI;
using UserAuthority;

namespace AutoScale.Business.PropertyUI
{
    //称量实时状态
    public class SRealTimeWeighingNotify : INotifyPropertyChanged
    {
        //连接信息
        DeviceService.FatekProtocol FpWeighing = new DeviceService.FatekProtocol();                 //整体
        /// <summary>
        /// Each channel has its own protocol object, created only when the station configuration is
        /// found. The objects are used when metering on that channel stops.
        /// </summary>
        DeviceService.FatekProtocol FpWeighing_1 = null;                                            //通道1
        /// <summary>
        /// Channels 2 to 12 follow the pattern of channel 1. Channel n's object is read from only
        /// in the NO_Metering_n setter, and it stays null when the constructor finds no station
        /// entry.
        /// </summary>
        DeviceService.FatekProtocol FpWeighing_2 = null;                                            //通道2
        DeviceService.FatekProtocol FpWeighing_3 = null;                                            //通道3
        DeviceService.FatekProtocol FpWeighing_4 = null;                                            //通道4
        DeviceService.FatekProtocol FpWeighing_5 = null;                                            //通道5
        DeviceService.FatekProtocol FpWeighing_6 = null;                                            //通道6
        DeviceService.FatekProtocol FpWeighing_7 = null;                                            //通道7
        DeviceService.FatekProtocol FpWeighing_8 = null;                                            //通道8
        DeviceService.FatekProtocol FpWeighing_9 = null;                                            //通道9
        DeviceService.FatekProtocol FpWeighing_10 = null;                                           //通道10
        DeviceService.FatekProtocol FpWeighing_11 = null;                                           //通道11
        /// <summary>
        /// Channel 12's object is the last one the constructor creates. NO_Metering_12 is the only
        /// member here that sends a read through it.
        /// </summary>
        DeviceService.FatekProtocol FpWeighing_12 = null;                                           //通道12
        /// <summary>
        /// The lookup uses this field only inside the constructor, so assigning a different name
        /// after construction does not rewire the channel objects or change the device service.
        /// </summary>
        public string StationName = "SMicroScale01";
        /// <summary>
        /// Holds the station entry the constructor found, or null. It supplies IP, Port and
        /// StationNo to every read, and GetWeighingDevice searches its groups.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService deviceService = null;
        /// <summary>
        /// Each channel reading that matches an existing formula entry is saved through this
        /// object.
        /// </summary>
        private B_WeighingRecord bWeighingRecord = null;                                            //采集记录 0107
        /// <summary>
        /// The station name is fixed to SMicroScale01 here, and it selects the matching entry from
        /// the loaded device configuration. If no entry matches, the twelve channel objects stay
        /// null and no reading handler is attached.
        /// </summary>
        public SRealTimeWeighingNotify()
        {
            // The lookup below reads this value, so the station is always resolved by this name,
            // whatever the field initializer holds.
            StationName = "SMicroScale01";

            // Created before the device lookup and whether or not a station matches, so
            // WeighingComplete has a record object on every path.
            bWeighingRecord = new B_WeighingRecord();                                               //采集记录 0107
            // FirstOrDefault leaves deviceService null when nothing matches. The metering setters
            // below use deviceService when metering stops.
            deviceService = LoadDeviceXml.listDeviceServices.Where(N => N.Name == StationName).FirstOrDefault();

            // With no matching station, the block is skipped and no handler is attached to any
            // protocol object. Readings then never reach WeighingComplete through this class.
            if (deviceService != null)
            {
                //通道1
                FpWeighing_1 = new FatekProtocol();
                // All twelve channel objects and the shared object send their results to the same
                // handler. The handler tells channels apart by register key, not by sender, so any
                // object can deliver any channel's data.
                FpWeighing_1.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道2
                FpWeighing_2 = new FatekProtocol();
                // Channel 2 repeats channel 1's wiring. Because one handler serves every channel,
                // a new channel needs both an object here and a register case in that handler.
                FpWeighing_2.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道3
                FpWeighing_3 = new FatekProtocol();
                // Channel 3 uses the same handler. Its data is routed by key DD02304 once it
                // arrives.
                FpWeighing_3.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道4
                FpWeighing_4 = new FatekProtocol();
                // Channel 4 uses the same handler, and its register key is DD02306.
                FpWeighing_4.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道5
                FpWeighing_5 = new FatekProtocol();
                // Channel 5 uses the same handler, and its register key is DD02308.
                FpWeighing_5.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道6
                FpWeighing_6 = new FatekProtocol();
                // Channel 6 uses the same handler, and its register key is DD02310.
                FpWeighing_6.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道7
                FpWeighing_7 = new FatekProtocol();
                // Channel 7 uses the same handler, and its register key is DD02312.
                FpWeighing_7.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道8
                FpWeighing_8 = new FatekProtocol();
                // Channel 8 uses the same handler, and its register key is DD02314.
                FpWeighing_8.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道9
                FpWeighing_9 = new FatekProtocol();
                // Channel 9 uses the same handler, and its register key is DD02316.
                FpWeighing_9.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道10
                FpWeighing_10 = new FatekProtocol();
                // Channel 10 uses the same handler, and its register key is DD02318.
                FpWeighing_10.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道11
                FpWeighing_11 = new FatekProtocol();
                // Channel 11 uses the same handler, and its register key is DD02320.
                FpWeighing_11.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                //通道12
                FpWeighing_12 = new FatekProtocol();
                // Channel 12 uses the same handler, and its register key is DD02322. The register
                // keys step by two from DD02300.
                FpWeighing_12.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;               //称量数据
                
                // The shared object is wired to the same handler, so data read through it is
                // routed by register key too.
                FpWeighing.ReadSeriesDataComplete += FpWeighing_ReadSeriesDataComplete;
            }
        }

        /// <summary>
        /// Finds the device with the given title in the "GetWeighing" group, or null when the
        /// service or the group is missing.
        /// </summary>
        private Device GetWeighingDevice(string title)
        {
            // Every metering stop relies on this null return. When no station was matched, no
            // device is found and the read through the null channel object is never reached.
            if (this.deviceService == null)
                return null;
            // The group name is compared exactly and with case. When several groups share the
            // name, the first one in the list is used.
            var group = this.deviceService.listGroups.Where(g => g.Name == "GetWeighing").FirstOrDefault();
            // A station without a GetWeighing group gives null for every title, so stopping
            // metering then only clears the target.
            if (group == null)
                return null;
            // The metering setters pass the two-digit titles "01" to "12". The first device whose
            // title matches is returned, or null when none match.
            return group.listDevices.Where(t => t.Title == title).FirstOrDefault();
        }

        #region 定义属性_ 称量实时值
        /// <summary>
        /// UI bindings subscribe here. Setters only raise the event when the value really changes,
        /// except Alarm_NO_1 and AlarmNum_NO_1, which raise it on every set.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        //属性通知方法
        private void OnPropertyChanged(string propertyName)
        {
            //propertyName传进来的PropertyName刚好是属性的名字
            if (PropertyChanged != null)
            {
                // The string passed in must match the property name exactly, or bound controls
                // will not refresh.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        //称量实时值

        private decimal _NO_1 = 0;
        /// <summary>
        /// The live weight fields for channels 2 to 12 start at zero, like channel 1.
        /// </summary>
        private decimal _NO_2 = 0;
        private decimal _NO_3 = 0;
        private decimal _NO_4 = 0;
        private decimal _NO_5 = 0;
        private decimal _NO_6 = 0;
        private decimal _NO_7 = 0;
        private decimal _NO_8 = 0;
        private decimal _NO_9 = 0;
        private decimal _NO_10 = 0;
        private decimal _NO_11 = 0;
        /// <summary>
        /// Channel 12's live weight also starts at zero. No method in this class assigns the live
        /// weights apart from their own setters.
        /// </summary>
        private decimal _NO_12 = 0;
      
        //投料目标值
        private bool _NO_Metering_1 = false;
        /// <summary>
        /// The metering flags start false, so the first set to true is always a change and always
        /// runs the target lookup.
        /// </summary>
        private bool _NO_Metering_2 = false;
        private bool _NO_Metering_3 = false;
        private bool _NO_Metering_4 = false;
        private bool _NO_Metering_5 = false;
        private bool _NO_Metering_6 = false;
        private bool _NO_Metering_7 = false;
        private bool _NO_Metering_8 = false;
        private bool _NO_Metering_9 = false;
        private bool _NO_Metering_10 = false;
        private bool _NO_Metering_11 = false;
        /// <summary>
        /// Channel 12's flag starts false as well. A first set to false is therefore ignored and
        /// sends no read.
        /// </summary>
        private bool _NO_Metering_12 = false;
        
        //到位（启用/关闭）
        private bool _BucketLocking_NO1 = true;
        /// <summary>
        /// The lock flags start true, so a first set to true raises nothing and only a set to false
        /// notifies.
        /// </summary>
        private bool _BucketLocking_NO2 = true;
        private bool _BucketLocking_NO3 = true;
        private bool _BucketLocking_NO4 = true;
        private bool _BucketLocking_NO5 = true;
        private bool _BucketLocking_NO6 = true;
        private bool _BucketLocking_NO7 = true;
        private bool _BucketLocking_NO8 = true;
        private bool _BucketLocking_NO9 = true;
        private bool _BucketLocking_NO10 = true;
        private bool _BucketLocking_NO11 = true;
        /// <summary>
        /// Channel 12's lock flag starts true, like the others.
        /// </summary>
        private bool _BucketLocking_NO12 = true;
        
        //桶码
        private string _NO_BucketQty_1 = "0";
        /// <summary>
        /// The bucket codes start as the string "0", not null. Assigning null later counts as a
        /// change and notifies.
        /// </summary>
        private string _NO_BucketQty_2 = "0";
        private string _NO_BucketQty_3 = "0";
        private string _NO_BucketQty_4 = "0";
        private string _NO_BucketQty_5 = "0";
        private string _NO_BucketQty_6 = "0";
        private string _NO_BucketQty_7 = "0";
        private string _NO_BucketQty_8 = "0";
        private string _NO_BucketQty_9 = "0";
        private string _NO_BucketQty_10 = "0";
        private string _NO_BucketQty_11 = "0";
        /// <summary>
        /// Channel 12's bucket code also starts as "0".
        /// </summary>
        private string _NO_BucketQty_12 = "0";

        //设定值
        private decimal _NO_SetWeight_1 = 0;
        /// <summary>
        /// The target weights start at zero. A metering start writes them already multiplied by
        /// 1000, and a metering stop resets them to zero.
        /// </summary>
        private decimal _NO_SetWeight_2 = 0;
        private decimal _NO_SetWeight_3 = 0;
        private decimal _NO_SetWeight_4 = 0;
        private decimal _NO_SetWeight_5 = 0;
        private decimal _NO_SetWeight_6 = 0;
        private decimal _NO_SetWeight_7 = 0;
        private decimal _NO_SetWeight_8 = 0;
        private decimal _NO_SetWeight_9 = 0;
        private decimal _NO_SetWeight_10 = 0;
        private decimal _NO_SetWeight_11 = 0;
        /// <summary>
        /// Only NO_Metering_12 writes channel 12's target.
        /// </summary>
        private decimal _NO_SetWeight_12 = 0;

        //是否报警
        private bool _Alarm_NO_1 = false;
        /// <summary>
        /// The alarm flags start false. For channels 2 to 12, a first set to false raises nothing.
        /// </summary>
        private bool _Alarm_NO_2 = false;
        private bool _Alarm_NO_3 = false;
        private bool _Alarm_NO_4 = false;
        private bool _Alarm_NO_5 = false;
        private bool _Alarm_NO_6 = false;
        private bool _Alarm_NO_7 = false;
        private bool _Alarm_NO_8 = false;
        private bool _Alarm_NO_9 = false;
        private bool _Alarm_NO_10 = false;
        private bool _Alarm_NO_11 = false;
        /// <summary>
        /// Channel 12's alarm flag starts false and notifies only on a change.
        /// </summary>
        private bool _Alarm_NO_12 = false;

        //报警编号
        private int _AlarmNum_NO_1 = 0;
        /// <summary>
        /// The alarm numbers start at zero. Only AlarmNum_NO_1 notifies when the same number is set
        /// again.
        /// </summary>
        private int _AlarmNum_NO_2 = 0;
        private int _AlarmNum_NO_3 = 0;
        private int _AlarmNum_NO_4 = 0;
        private int _AlarmNum_NO_5 = 0;
        private int _AlarmNum_NO_6 = 0;
        private int _AlarmNum_NO_7 = 0;
        private int _AlarmNum_NO_8 = 0;
        private int _AlarmNum_NO_9 = 0;
        private int _AlarmNum_NO_10 = 0;
        private int _AlarmNum_NO_11 = 0;
        /// <summary>
        /// Channel 12's alarm number starts at zero and notifies only on a change.
        /// </summary>
        private int _AlarmNum_NO_12 = 0;

        //运行定义
        private string _CorrectBarcode = "";

        /// <summary>
        /// Live weight for channel 1. Setting the same value again raises no notification.
        /// </summary>
        public decimal NO_1
        {
            // Returns the last value set. This class never fills it from a PLC read.
            get { return _NO_1; }
            set
            {
                // Decimal equality ignores trailing zeros, so setting 12.0 while the field holds
                // 12.00 raises no notification and leaves the stored scale unchanged.
                if (_NO_1 != value)
                {
                    _NO_1 = value;
                    // The event is raised after the field is written, so a handler that reads NO_1
                    // sees the new weight.
                    OnPropertyChanged("NO_1");
                }
            }
        }
        /// <summary>
        /// NO_2 to NO_12 repeat NO_1's change check, each with its own field and property name.
        /// </summary>
        public decimal NO_2
        {
            get { return _NO_2; }
            set
            {
                // The comparison is the same decimal equality as NO_1, so a value that differs
                // only in trailing zeros does not notify.
                if (_NO_2 != value)
                {
                    _NO_2 = value;
                    // Bound controls for channel 2's weight refresh only through this call.
                    OnPropertyChanged("NO_2");
                }
            }
        }
        public decimal NO_3
        {
            get { return _NO_3; }
            set
            {
                if (_NO_3 != value)
                {
                    _NO_3 = value;
                    // The name passed must stay "NO_3", or the binding for channel 3 stops
                    // refreshing.
                    OnPropertyChanged("NO_3");
                }
            }
        }
        public decimal NO_4
        {
            get { return _NO_4; }
            set
            {
                if (_NO_4 != value)
                {
                    _NO_4 = value;
                    // Same pattern for channel 4: the field is written first, then the
                    // notification is raised.
                    OnPropertyChanged("NO_4");
                }
            }
        }
        public decimal NO_5
        {
            get { return _NO_5; }
            set
            {
                if (_NO_5 != value)
                {
                    _NO_5 = value;
                    // Same pattern for channel 5.
                    OnPropertyChanged("NO_5");
                }
            }
        }
        public decimal NO_6
        {
            get { return _NO_6; }
            set
            {
                if (_NO_6 != value)
                {
                    _NO_6 = value;
                    // Same pattern for channel 6.
                    OnPropertyChanged("NO_6");
                }
            }
        }
        public decimal NO_7
        {
            get { return _NO_7; }
            set
            {
                if (_NO_7 != value)
                {
                    _NO_7 = value;
                    // Same pattern for channel 7.
                    OnPropertyChanged("NO_7");
                }
            }
        }
        public decimal NO_8
        {
            get { return _NO_8; }
            set
            {
                if (_NO_8 != value)
                {
                    _NO_8 = value;
                    // Same pattern for channel 8.
                    OnPropertyChanged("NO_8");
                }
            }
        }
        public decimal NO_9
        {
            get { return _NO_9; }
            set
            {
                if (_NO_9 != value)
                {
                    _NO_9 = value;
                    // Same pattern for channel 9.
                    OnPropertyChanged("NO_9");
                }
            }
        }
        public decimal NO_10
        {
            get { return _NO_10; }
            set
            {
                if (_NO_10 != value)
                {
                    _NO_10 = value;
                    // Same pattern for channel 10.
                    OnPropertyChanged("NO_10");
                }
            }
        }
        public decimal NO_11
        {
            get { return _NO_11; }
            set
            {
                if (_NO_11 != value)
                {
                    _NO_11 = value;
                    // Same pattern for channel 11.
                    OnPropertyChanged("NO_11");
                }
            }
        }
        public decimal NO_12
        {
            get { return _NO_12; }
            set
            {
                if (_NO_12 != value)
                {
                    _NO_12 = value;
                    // Channel 12's live weight is the last of the twelve and follows the same
                    // pattern.
                    OnPropertyChanged("NO_12");
                }
            }
        }

        /// <summary>
        /// Switching to true loads the target weight for channel 1 from the scheduling queue.
        /// Switching to false asks the PLC for the channel's weight and clears the target. Setting
        /// the same value twice does nothing.
        /// </summary>
        public bool NO_Metering_1
        {
            // Returns the stored flag. After a set whose lookup or read threw, this can hold the
            // new value even though no notification was raised.
            get { return _NO_Metering_1; }
            set
            {
                // A repeated value returns here, so neither the target lookup nor the PLC read
                // runs twice for the same state.
                if (_NO_Metering_1 != value)
                {
                    // The flag changes before any work runs. If the lookup or the read throws, the
                    // new state stays stored but no NO_Metering_1 notification is raised, and
                    // setting the same value again is then ignored.
                    _NO_Metering_1 = value;
                    // true starts metering and looks up a target. false stops metering, requests a
                    // reading and clears the target.
                    if (value)
                    {
                        // This stays null unless both guards pass and the lookup finds an entry.
                        FormulaModel formulaModel = null;
                        // With an empty ScaleIndex there is no model to read, so the target stays
                        // zero.
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            // The queue must hold at least as many models as ScaleIndex has
                            // entries.
                            if (SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count())
                            {
                                // Channel 1 reads the model at ScaleIndex.Count() - 1. For
                                // example, with 4 entries it reads queue element 3. Only the entry
                                // for NO.01 is used.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 1).listFormulaModels.Where(w => w.ChannelNo == "NO.01").FirstOrDefault();
                                // FirstOrDefault returns null when the chosen model has no NO.01
                                // entry, and the target then falls back to zero.
                                if (formulaModel != null)
                                {
                                    // SetValue is multiplied by 1000 before display. For example,
                                    // 1.25 becomes 1250. The value passes through double and
                                    // string on the way to decimal.
                                    NO_SetWeight_1 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // The chosen model has no NO.01 entry, so the target is zero.
                                    // If the target is already zero, nothing is raised.
                                    NO_SetWeight_1 = 0;
                                }
                            }
                            else
                            {
                                // The queue is shorter than ScaleIndex. Zero is set instead, so
                                // ElementAt(Count - 1) is never tried past the end of the queue.
                                NO_SetWeight_1 = 0;
                            }
                        }
                        else
                        {
                            // ScaleIndex is empty, so there is no index to read and the target is
                            // zero.
                            NO_SetWeight_1 = 0;
                        }
                    }
                    else
                    {
                        // The device is looked up in the group named GetWeighing by the title 01.
                        // Its IO address is the register that gets read.
                        Device device = GetWeighingDevice("01");
                        // device is null when deviceService is null, the GetWeighing group is
                        // missing or no title is "01". In each case no read is sent, and the
                        // target below is still cleared.
                        if (device != null)
                       {
                        // The read is asynchronous, with a count of 1. The weight arrives later
                        // through FpWeighing_ReadSeriesDataComplete, and only in automatic mode.
                        FpWeighing_1.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }

                        // The target is cleared right away, before the weight read above comes
                        // back.
                        NO_SetWeight_1 = 0;
                    }
                    // Notification is raised after the target or read request has been handled.
                    OnPropertyChanged("NO_Metering_1");
                }
            }
        }
        /// <summary>
        /// Channels 2 to 12 follow channel 1's structure. The guards grow stricter with the channel
        /// number, and each channel reads its own queue element.
        /// </summary>
        public bool NO_Metering_2
        {
            get { return _NO_Metering_2; }
            set
            {
                // A repeated value returns without doing any work, as for channel 1.
                if (_NO_Metering_2 != value)
                {
                    // This is written first, so an exception below leaves the flag changed with no
                    // notification.
                    _NO_Metering_2 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // This outer guard matches channel 1. The inner guard adds the minimum
                        // count that channel 2 needs.
                        if (SMicroScale.ScaleIndex.Count() > 0)
                        {
                            // Count >= 2 keeps Count - 2 from going negative. With 2 entries and a
                            // queue of 2 models, it reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 2 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count())
                            {
                                // Channel 2 reads the model at Count - 2. For example, with 4
                                // entries it reads element 2. The guards are the same as for
                                // channel 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 2).listFormulaModels.Where(w => w.ChannelNo == "NO.02").FirstOrDefault();
                                // The chosen model has no NO.02 entry, so the target falls back to
                                // zero.
                                if (formulaModel != null)
                                {
                                    // SetValue times 1000: 0.5 becomes 500.
                                    NO_SetWeight_2 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // Zero target when NO.02 is missing from the model.
                                    NO_SetWeight_2 = 0;
                                }
                            }
                            else
                            {
                                // Reached with exactly one ScaleIndex entry, or when the queue
                                // holds fewer models than ScaleIndex has entries.
                                NO_SetWeight_2 = 0;
                            }
                        }
                        else
                        {
                            // Reached with an empty ScaleIndex.
                            NO_SetWeight_2 = 0;
                        }
                    }
                    else
                    {
                        // Channel 2 uses the device titled 02 in the GetWeighing group.
                        Device device = GetWeighingDevice("02");
                        if (device != null)
                        {
                            // Port is parsed on every call. If Port is not an integer string,
                            // int.Parse throws out of this setter, after the flag has changed and
                            // before the target is cleared.
                            FpWeighing_2.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        // The target is cleared whether or not a read was sent.
                        NO_SetWeight_2 = 0;
                    }
                    // Raised last, so any NO_SetWeight_2 notification from this set reaches
                    // listeners first.
                    OnPropertyChanged("NO_Metering_2");
                }
            }
        }
        public bool NO_Metering_3
        {
            get { return _NO_Metering_3; }
            set
            {
                if (_NO_Metering_3 != value)
                {
                    // As for channel 1, the flag is stored before the lookup or the read runs.
                    _NO_Metering_3 = value;
                    if (value)
                    {
                        // This stays null unless the model at Count - 3 has a NO.03 entry.
                        FormulaModel formulaModel = null;
                        // Channels 3 and 4 require more than one ScaleIndex entry. The queue must
                        // hold at least Count - 1 models.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            // The outer check already needs two entries. This one needs three so
                            // that Count - 3 is at least zero, while the queue only needs Count -
                            // 1 models. With 3 entries and a queue of 2, it reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 3 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 1)
                            {
                                // Channel 3 reads the model at Count - 3. For example, with 5
                                // entries it reads element 2.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 3).listFormulaModels.Where(w => w.ChannelNo == "NO.03").FirstOrDefault();
                                // When a NO.03 entry exists, its SetValue is scaled by 1000 as for
                                // channel 1.
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_3 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // Zero target when NO.03 is missing.
                                    NO_SetWeight_3 = 0;
                                }
                            }
                            else
                            {
                                // Reached with exactly two ScaleIndex entries, or when the queue
                                // holds fewer than Count - 1 models.
                                NO_SetWeight_3 = 0;
                            }
                        }
                        else
                        {
                            // Reached with one entry or none.
                            NO_SetWeight_3 = 0;
                        }
                    }
                    else
                    {
                        // Channel 3 uses the device titled "03" in the GetWeighing group.
                        Device device = GetWeighingDevice("03");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_3, with the same parameters and
                            // count of 1 as the other channels.
                            FpWeighing_3.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        // Cleared whether or not a read was sent.
                        NO_SetWeight_3 = 0;
                    }
                    // Raised after the target work, as in every metering setter.
                    OnPropertyChanged("NO_Metering_3");
                }
            }
        }
        public bool NO_Metering_4
        {
            get { return _NO_Metering_4; }
            set
            {
                if (_NO_Metering_4 != value)
                {
                    // The flag is stored before the lookup or the read runs.
                    _NO_Metering_4 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // This is the same outer guard as channel 3's. Both channels need more
                        // than one ScaleIndex entry.
                        if (SMicroScale.ScaleIndex.Count() > 1)
                        {
                            // Four entries are needed so that Count - 4 is at least zero. With 4
                            // entries and a queue of 3, it reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 4 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 1)
                            {
                                // Channel 4 reads the model at Count - 4. For example, with 5
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 4).listFormulaModels.Where(w => w.ChannelNo == "NO.04").FirstOrDefault();
                                // When a NO.04 entry exists, it becomes the target, times 1000.
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_4 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // Zero target when NO.04 is missing.
                                    NO_SetWeight_4 = 0;
                                }
                            }
                            else
                            {
                                // Reached with two or three ScaleIndex entries, or when the queue
                                // is shorter than Count - 1.
                                NO_SetWeight_4 = 0;
                            }
                        }
                        else
                        {
                            // Reached with one entry or none.
                            NO_SetWeight_4 = 0;
                        }
                    }
                    else
                    {
                        // Channel 4 uses the device titled "04".
                        Device device = GetWeighingDevice("04");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_4 with a count of 1.
                            FpWeighing_4.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        // Cleared whether or not a read was sent.
                        NO_SetWeight_4 = 0;
                    }
                    OnPropertyChanged("NO_Metering_4");
                }
            }
        }
        public bool NO_Metering_5
        {
            get { return _NO_Metering_5; }
            set
            {
                if (_NO_Metering_5 != value)
                {
                    // The flag is stored before the lookup or the read runs.
                    _NO_Metering_5 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // Channels 5 and 6 require more than two ScaleIndex entries. The queue
                        // must hold at least Count - 2 models.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            // Five entries are needed so that Count - 5 is at least zero, and the
                            // queue needs Count - 2 models. With 5 entries and a queue of 3, it
                            // reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 5 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 2)
                            {
                                // Channel 5 reads the model at Count - 5. For example, with 6
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 5).listFormulaModels.Where(w => w.ChannelNo == "NO.05").FirstOrDefault();
                                // When a NO.05 entry exists, it becomes the target, times 1000.
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_5 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    // Zero target when NO.05 is missing.
                                    NO_SetWeight_5 = 0;
                                }
                            }
                            else
                            {
                                // Reached with three or four ScaleIndex entries, or when the queue
                                // is shorter than Count - 2.
                                NO_SetWeight_5 = 0;
                            }
                        }
                        else
                        {
                            // Reached with two entries or fewer.
                            NO_SetWeight_5 = 0;
                        }
                    }
                    else
                    {
                        // Channel 5 uses the device titled "05".
                        Device device = GetWeighingDevice("05");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_5 with a count of 1.
                            FpWeighing_5.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        // Cleared whether or not a read was sent.
                        NO_SetWeight_5 = 0;
                    }
                    OnPropertyChanged("NO_Metering_5");
                }
            }
        }
        public bool NO_Metering_6
        {
            get { return _NO_Metering_6; }
            set
            {
                if (_NO_Metering_6 != value)
                {
                    // The flag is stored before the lookup or the read runs.
                    _NO_Metering_6 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // This is the same outer guard as channel 5's.
                        if (SMicroScale.ScaleIndex.Count() > 2)
                        {
                            // Six entries are needed. With 6 entries and a queue of 4, it reads
                            // element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 6 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 2)
                            {
                                // Channel 6 reads the model at Count - 6. For example, with 7
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 6).listFormulaModels.Where(w => w.ChannelNo == "NO.06").FirstOrDefault();
                                // When a NO.06 entry exists, it becomes the target, times 1000.
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_6 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_6 = 0;
                                }
                            }
                            else
                            {
                                // Reached with three to five ScaleIndex entries, or when the queue
                                // is shorter than Count - 2.
                                NO_SetWeight_6 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_6 = 0;
                        }
                    }
                    else
                    {
                        // Channel 6 uses the device titled "06".
                        Device device = GetWeighingDevice("06");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_6 with a count of 1.
                            FpWeighing_6.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        NO_SetWeight_6 = 0;
                    }
                    OnPropertyChanged("NO_Metering_6");
                }
            }
        }
        public bool NO_Metering_7
        {
            get { return _NO_Metering_7; }
            set
            {
                if (_NO_Metering_7 != value)
                {
                    _NO_Metering_7 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // Channels 7 and 8 require more than three ScaleIndex entries. The queue
                        // must hold at least Count - 3 models.
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            // Seven entries are needed, and the queue needs Count - 3 models. With
                            // 7 entries and a queue of 4, it reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 7 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 3)
                            {
                                // Channel 7 reads the model at Count - 7. For example, with 8
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 7).listFormulaModels.Where(w => w.ChannelNo == "NO.07").FirstOrDefault();
                                // When a NO.07 entry exists, it becomes the target, times 1000.
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_7 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_7 = 0;
                                }
                            }
                            else
                            {
                                // Reached with four to six ScaleIndex entries, or when the queue
                                // is shorter than Count - 3.
                                NO_SetWeight_7 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_7 = 0;
                        }
                    }
                    else
                    {
                        // Channel 7 uses the device titled "07".
                        Device device = GetWeighingDevice("07");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_7 with a count of 1.
                            FpWeighing_7.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        NO_SetWeight_7 = 0;
                    }
                    OnPropertyChanged("NO_Metering_7");
                }
            }
        }
        public bool NO_Metering_8
        {
            get { return _NO_Metering_8; }
            set
            {
                if (_NO_Metering_8 != value)
                {
                    _NO_Metering_8 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // This is the same outer guard as channel 7's.
                        if (SMicroScale.ScaleIndex.Count() > 3)
                        {
                            // Eight entries are needed. With 8 entries and a queue of 5, it reads
                            // element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 8 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 3)
                            {
                                // Channel 8 reads the model at Count - 8. For example, with 9
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 8).listFormulaModels.Where(w => w.ChannelNo == "NO.08").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_8 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_8 = 0;
                                }
                            }
                            else
                            {
                                // Reached with four to seven ScaleIndex entries, or when the queue
                                // is shorter than Count - 3.
                                NO_SetWeight_8 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_8 = 0;
                        }
                    }
                    else
                    {
                        // Channel 8 uses the device titled "08".
                        Device device = GetWeighingDevice("08");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_8 with a count of 1.
                            FpWeighing_8.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        NO_SetWeight_8 = 0;
                    }
                    OnPropertyChanged("NO_Metering_8");
                }
            }
        }
        public bool NO_Metering_9
        {
            get { return _NO_Metering_9; }
            set
            {
                if (_NO_Metering_9 != value)
                {
                    _NO_Metering_9 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // Channels 9 and 10 require more than four ScaleIndex entries. The queue
                        // must hold at least Count - 4 models.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            // Nine entries are needed, and the queue needs Count - 4 models. With
                            // 9 entries and a queue of 5, it reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 9 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 4)
                            {
                                // Channel 9 reads the model at Count - 9. For example, with 10
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 9).listFormulaModels.Where(w => w.ChannelNo == "NO.09").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_9 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_9 = 0;
                                }
                            }
                            else
                            {
                                // Reached with five to eight ScaleIndex entries, or when the queue
                                // is shorter than Count - 4.
                                NO_SetWeight_9 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_9 = 0;
                        }
                    }
                    else
                    {
                        // Channel 9 uses the device titled "09".
                        Device device = GetWeighingDevice("09");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_9 with a count of 1.
                            FpWeighing_9.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        NO_SetWeight_9 = 0;
                    }
                    OnPropertyChanged("NO_Metering_9");
                }
            }
        }
        public bool NO_Metering_10
        {
            get { return _NO_Metering_10; }
            set
            {
                if (_NO_Metering_10 != value)
                {
                    _NO_Metering_10 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // This is the same outer guard as channel 9's.
                        if (SMicroScale.ScaleIndex.Count() > 4)
                        {
                            // Ten entries are needed. With 10 entries and a queue of 6, it reads
                            // element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 10 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 4)
                            {
                                // Channel 10 reads the model at Count - 10. For example, with 11
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 10).listFormulaModels.Where(w => w.ChannelNo == "NO.10").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_10 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_10 = 0;
                                }
                            }
                            else
                            {
                                // Reached with five to nine ScaleIndex entries, or when the queue
                                // is shorter than Count - 4.
                                NO_SetWeight_10 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_10 = 0;
                        }
                    }
                    else
                    {
                        // Channel 10 uses the device titled "10".
                        Device device = GetWeighingDevice("10");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_10 with a count of 1.
                            FpWeighing_10.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        NO_SetWeight_10 = 0;
                    }
                    OnPropertyChanged("NO_Metering_10");
                }
            }
        }
        public bool NO_Metering_11
        {
            get { return _NO_Metering_11; }
            set
            {
                if (_NO_Metering_11 != value)
                {
                    _NO_Metering_11 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // Channels 11 and 12 require more than five ScaleIndex entries. The queue
                        // must hold at least Count - 5 models.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            // Eleven entries are needed, and the queue needs Count - 5 models.
                            // With 11 entries and a queue of 6, it reads element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 11 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 5)
                            {
                                // Channel 11 reads the model at Count - 11. For example, with 12
                                // entries it reads element 1.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 11).listFormulaModels.Where(w => w.ChannelNo == "NO.11").FirstOrDefault();
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_11 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_11 = 0;
                                }
                            }
                            else
                            {
                                // Reached with six to ten ScaleIndex entries, or when the queue is
                                // shorter than Count - 5.
                                NO_SetWeight_11 = 0;
                            }
                        }
                        else
                        {
                            NO_SetWeight_11 = 0;
                        }
                    }
                    else
                    {
                        // Channel 11 uses the device titled "11".
                        Device device = GetWeighingDevice("11");
                        if (device != null)
                        {
                            // This read goes out on FpWeighing_11 with a count of 1.
                            FpWeighing_11.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        NO_SetWeight_11 = 0;
                    }
                    OnPropertyChanged("NO_Metering_11");
                }
            }
        }
        public bool NO_Metering_12
        {
            get { return _NO_Metering_12; }
            set
            {
                if (_NO_Metering_12 != value)
                {
                    _NO_Metering_12 = value;
                    if (value)
                    {
                        FormulaModel formulaModel = null;
                        // This is the same outer guard as channel 11's.
                        if (SMicroScale.ScaleIndex.Count() > 5)
                        {
                            // All twelve entries are needed. With 13 entries and a queue of at
                            // least 8, it reads element 1 instead of element 0.
                            if (SMicroScale.ScaleIndex.Count() >= 12 && SMicroScale.qScaleSchedulingModels.Count >= SMicroScale.ScaleIndex.Count() - 5)
                            {
                                // Channel 12 reads the model at Count - 12. For example, with 12
                                // entries it reads element 0.
                                formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(SMicroScale.ScaleIndex.Count() - 12).listFormulaModels.Where(w => w.ChannelNo == "NO.12").FirstOrDefault();
                                // When a NO.12 entry exists, it becomes the target, times 1000.
                                if (formulaModel != null)
                                {
                                    NO_SetWeight_12 = decimal.Parse((double.Parse((formulaModel.SetValue * 1000).ToString())).ToString());
                                }
                                else
                                {
                                    NO_SetWeight_12 = 0;
                                }
                            }
                            else
                            {
                                // Reached with six to eleven ScaleIndex entries, or when the queue
                                // is shorter than Count - 5.
                                NO_SetWeight_12 = 0;
                            }
                        }
                        else
                        {
                            // Reached with five entries or fewer.
                            NO_SetWeight_12 = 0;
                        }
                    }
                    else
                    {
                        // Channel 12 uses the device titled 12 in the GetWeighing group.
                        Device device = GetWeighingDevice("12");
                        if (device != null)
                        {
                            // The result comes back through the shared handler under channel 12's
                            // register key.
                            FpWeighing_12.ReadSeriesData(deviceService.IP, int.Parse(deviceService.Port), deviceService.StationNo, CommandCode.正常读取数据, device.IO_Address, 1);
                        }
                        // Cleared whether or not a read was sent.
                        NO_SetWeight_12 = 0;
                    }
                    // This is the last notification of the set, as in the other metering setters.
                    OnPropertyChanged("NO_Metering_12");
                }
            }
        }
        
        /// <summary>
        /// Raises a notification only on a real change in the locked state.
        /// </summary>
        public bool BucketLocking_NO1
        {
            get { return _BucketLocking_NO1; }
            set
            {
                // Because the default is true, the first notification for this flag comes from a
                // set to false.
                if (_BucketLocking_NO1 != value)
                {
                    _BucketLocking_NO1 = value;
                    OnPropertyChanged("BucketLocking_NO1");
                }
            }
        }
        /// <summary>
        /// Channels 2 to 12 repeat channel 1's change check on their own lock fields.
        /// </summary>
        public bool BucketLocking_NO2
        {
            get { return _BucketLocking_NO2; }
            set
            {
                if (_BucketLocking_NO2 != value)
                {
                    _BucketLocking_NO2 = value;
                    OnPropertyChanged("BucketLocking_NO2");
                }
            }
        }
        public bool BucketLocking_NO3
        {
            get { return _BucketLocking_NO3; }
            set
            {
                if (_BucketLocking_NO3 != value)
                {
                    _BucketLocking_NO3 = value;
                    OnPropertyChanged("BucketLocking_NO3");
                }
            }
        }
        public bool BucketLocking_NO4
        {
            get { return _BucketLocking_NO4; }
            set
            {
                if (_BucketLocking_NO4 != value)
                {
                    _BucketLocking_NO4 = value;
                    OnPropertyChanged("BucketLocking_NO4");
                }
            }
        }
        public bool BucketLocking_NO5
        {
            get { return _BucketLocking_NO5; }
            set
            {
                if (_BucketLocking_NO5 != value)
                {
                    _BucketLocking_NO5 = value;
                    OnPropertyChanged("BucketLocking_NO5");
                }
            }
        }
        public bool BucketLocking_NO6
        {
            get { return _BucketLocking_NO6; }
            set
            {
                if (_BucketLocking_NO6 != value)
                {
                    _BucketLocking_NO6 = value;
                    OnPropertyChanged("BucketLocking_NO6");
                }
            }
        }
        public bool BucketLocking_NO7
        {
            get { return _BucketLocking_NO7; }
            set
            {
                if (_BucketLocking_NO7 != value)
                {
                    _BucketLocking_NO7 = value;
                    OnPropertyChanged("BucketLocking_NO7");
                }
            }
        }
        public bool BucketLocking_NO8
        {
            get { return _BucketLocking_NO8; }
            set
            {
                if (_BucketLocking_NO8 != value)
                {
                    _BucketLocking_NO8 = value;
                    OnPropertyChanged("BucketLocking_NO8");
                }
            }
        }
        public bool BucketLocking_NO9
        {
            get { return _BucketLocking_NO9; }
            set
            {
                if (_BucketLocking_NO9 != value)
                {
                    _BucketLocking_NO9 = value;
                    OnPropertyChanged("BucketLocking_NO9");
                }
            }
        }
        public bool BucketLocking_NO10
        {
            get { return _BucketLocking_NO10; }
            set
            {
                if (_BucketLocking_NO10 != value)
                {
                    _BucketLocking_NO10 = value;
                    OnPropertyChanged("BucketLocking_NO10");
                }
            }
        }
        public bool BucketLocking_NO11
        {
            get { return _BucketLocking_NO11; }
            set
            {
                if (_BucketLocking_NO11 != value)
                {
                    _BucketLocking_NO11 = value;
                    OnPropertyChanged("BucketLocking_NO11");
                }
            }
        }
        public bool BucketLocking_NO12
        {
            get { return _BucketLocking_NO12; }
            set
            {
                if (_BucketLocking_NO12 != value)
                {
                    _BucketLocking_NO12 = value;
                    // Channel 12's lock follows the same rule. The name string must match the
                    // property for bindings to refresh.
                    OnPropertyChanged("BucketLocking_NO12");
                }
            }
        }
       
        /// <summary>
        /// Bucket code for channel 1. Comparing strings with != is an ordinal comparison, so a
        /// change in letter case counts as a change.
        /// </summary>
        public string NO_BucketQty_1
        {
            get { return _NO_BucketQty_1; }
            set
            {
                // Setting null when the field holds "0" notifies. Setting null a second time does
                // not, because two null strings compare equal.
                if (_NO_BucketQty_1 != value)
                {
                    _NO_BucketQty_1 = value;
                    OnPropertyChanged("NO_BucketQty_1");
                }
            }
        }
        /// <summary>
        /// Channels 2 to 12 use the same ordinal string check.
        /// </summary>
        public string NO_BucketQty_2
        {
            get { return _NO_BucketQty_2; }
            set
            {
                if (_NO_BucketQty_2 != value)
                {
                    _NO_BucketQty_2 = value;
                    OnPropertyChanged("NO_BucketQty_2");
                }
            }
        }
        public string NO_BucketQty_3
        {
            get { return _NO_BucketQty_3; }
            set
            {
                if (_NO_BucketQty_3 != value)
                {
                    _NO_BucketQty_3 = value;
                    OnPropertyChanged("NO_BucketQty_3");
                }
            }
        }
        public string NO_BucketQty_4
        {
            get { return _NO_BucketQty_4; }
            set
            {
                if (_NO_BucketQty_4 != value)
                {
                    _NO_BucketQty_4 = value;
                    OnPropertyChanged("NO_BucketQty_4");
                }
            }
        }
        public string NO_BucketQty_5
        {
            get { return _NO_BucketQty_5; }
            set
            {
                if (_NO_BucketQty_5 != value)
                {
                    _NO_BucketQty_5 = value;
                    OnPropertyChanged("NO_BucketQty_5");
                }
            }
        }
        public string NO_BucketQty_6
        {
            get { return _NO_BucketQty_6; }
            set
            {
                if (_NO_BucketQty_6 != value)
                {
                    _NO_BucketQty_6 = value;
                    OnPropertyChanged("NO_BucketQty_6");
                }
            }
        }
        public string NO_BucketQty_7
        {
            get { return _NO_BucketQty_7; }
            set
            {
                if (_NO_BucketQty_7 != value)
                {
                    _NO_BucketQty_7 = value;
                    OnPropertyChanged("NO_BucketQty_7");
                }
            }
        }
        public string NO_BucketQty_8
        {
            get { return _NO_BucketQty_8; }
            set
            {
                if (_NO_BucketQty_8 != value)
                {
                    _NO_BucketQty_8 = value;
                    OnPropertyChanged("NO_BucketQty_8");
                }
            }
        }
        public string NO_BucketQty_9
        {
            get { return _NO_BucketQty_9; }
            set
            {
                if (_NO_BucketQty_9 != value)
                {
                    _NO_BucketQty_9 = value;
                    OnPropertyChanged("NO_BucketQty_9");
                }
            }
        }
        public string NO_BucketQty_10
        {
            get { return _NO_BucketQty_10; }
            set
            {
                if (_NO_BucketQty_10 != value)
                {
                    _NO_BucketQty_10 = value;
                    OnPropertyChanged("NO_BucketQty_10");
                }
            }
        }
        public string NO_BucketQty_11
        {
            get { return _NO_BucketQty_11; }
            set
            {
                if (_NO_BucketQty_11 != value)
                {
                    _NO_BucketQty_11 = value;
                    OnPropertyChanged("NO_BucketQty_11");
                }
            }
        }
        public string NO_BucketQty_12
        {
            get { return _NO_BucketQty_12; }
            set
            {
                if (_NO_BucketQty_12 != value)
                {
                    _NO_BucketQty_12 = value;
                    // Channel 12's bucket code follows the same rule.
                    OnPropertyChanged("NO_BucketQty_12");
                }
            }
        }
        
        /// <summary>
        /// Filled in by NO_Metering_1 and cleared when metering stops. Changes are pushed to the
        /// screen.
        /// </summary>
        public decimal NO_SetWeight_1
        {
            get { return _NO_SetWeight_1; }
            set
            {
                // When the metering setter falls back to zero and the target is already zero,
                // nothing is raised here.
                if (_NO_SetWeight_1 != value)
                {
                    _NO_SetWeight_1 = value;
                    OnPropertyChanged("NO_SetWeight_1");
                }
            }
        }
        /// <summary>
        /// In this class, only NO_Metering_2 writes this target.
        /// </summary>
        public decimal NO_SetWeight_2
        {
            get { return _NO_SetWeight_2; }
            set
            {
                if (_NO_SetWeight_2 != value)
                {
                    _NO_SetWeight_2 = value;
                    OnPropertyChanged("NO_SetWeight_2");
                }
            }
        }
        public decimal NO_SetWeight_3
        {
            get { return _NO_SetWeight_3; }
            set
            {
                if (_NO_SetWeight_3 != value)
                {
                    _NO_SetWeight_3 = value;
                    OnPropertyChanged("NO_SetWeight_3");
                }
            }
        }
        public decimal NO_SetWeight_4
        {
            get { return _NO_SetWeight_4; }
            set
            {
                if (_NO_SetWeight_4 != value)
                {
                    _NO_SetWeight_4 = value;
                    OnPropertyChanged("NO_SetWeight_4");
                }
            }
        }
        public decimal NO_SetWeight_5
        {
            get { return _NO_SetWeight_5; }
            set
            {
                if (_NO_SetWeight_5 != value)
                {
                    _NO_SetWeight_5 = value;
                    OnPropertyChanged("NO_SetWeight_5");
                }
            }
        }
        public decimal NO_SetWeight_6
        {
            get { return _NO_SetWeight_6; }
            set
            {
                if (_NO_SetWeight_6 != value)
                {
                    _NO_SetWeight_6 = value;
                    OnPropertyChanged("NO_SetWeight_6");
                }
            }
        }
        public decimal NO_SetWeight_7
        {
            get { return _NO_SetWeight_7; }
            set
            {
                if (_NO_SetWeight_7 != value)
                {
                    _NO_SetWeight_7 = value;
                    OnPropertyChanged("NO_SetWeight_7");
                }
            }
        }
        public decimal NO_SetWeight_8
        {
            get { return _NO_SetWeight_8; }
            set
            {
                if (_NO_SetWeight_8 != value)
                {
                    _NO_SetWeight_8 = value;
                    OnPropertyChanged("NO_SetWeight_8");
                }
            }
        }
        public decimal NO_SetWeight_9
        {
            get { return _NO_SetWeight_9; }
            set
            {
                if (_NO_SetWeight_9 != value)
                {
                    _NO_SetWeight_9 = value;
                    OnPropertyChanged("NO_SetWeight_9");
                }
            }
        }
        public decimal NO_SetWeight_10
        {
            get { return _NO_SetWeight_10; }
            set
            {
                if (_NO_SetWeight_10 != value)
                {
                    _NO_SetWeight_10 = value;
                    OnPropertyChanged("NO_SetWeight_10");
                }
            }
        }
        public decimal NO_SetWeight_11
        {
            get { return _NO_SetWeight_11; }
            set
            {
                if (_NO_SetWeight_11 != value)
                {
                    _NO_SetWeight_11 = value;
                    OnPropertyChanged("NO_SetWeight_11");
                }
            }
        }
        public decimal NO_SetWeight_12
        {
            get { return _NO_SetWeight_12; }
            set
            {
                if (_NO_SetWeight_12 != value)
                {
                    _NO_SetWeight_12 = value;
                    // Channel 12's target is written only by NO_Metering_12.
                    OnPropertyChanged("NO_SetWeight_12");
                }
            }
        }
       
        /// <summary>
        /// Unlike the other alarm flags, this one notifies on every set, even when the value does
        /// not change.
        /// </summary>
        public bool Alarm_NO_1
        {
            get { return _Alarm_NO_1; }
            set
            {
                // With no change check, each set writes and notifies, so a binding sees a repeated
                // true each time it is set.
                _Alarm_NO_1 = value;
                OnPropertyChanged("Alarm_NO_1");
            }
        }
        /// <summary>
        /// Channels 2 to 12 notify only on a real change, unlike channel 1.
        /// </summary>
        public bool Alarm_NO_2
        {
            get { return _Alarm_NO_2; }
            set
            {
                if (_Alarm_NO_2 != value)
                {
                    _Alarm_NO_2 = value;
                    OnPropertyChanged("Alarm_NO_2");
                }
            }
        }
        public bool Alarm_NO_3
        {
            get { return _Alarm_NO_3; }
            set
            {
                if (_Alarm_NO_3 != value)
                {
                    _Alarm_NO_3 = value;
                    OnPropertyChanged("Alarm_NO_3");
                }
            }
        }
        public bool Alarm_NO_4
        {
            get { return _Alarm_NO_4; }
            set
            {
                if (_Alarm_NO_4 != value)
                {
                    _Alarm_NO_4 = value;
                    OnPropertyChanged("Alarm_NO_4");
                }
            }
        }
        public bool Alarm_NO_5
        {
            get { return _Alarm_NO_5; }
            set
            {
                if (_Alarm_NO_5 != value)
                {
                    _Alarm_NO_5 = value;
                    OnPropertyChanged("Alarm_NO_5");
                }
            }
        }
        public bool Alarm_NO_6
        {
            get { return _Alarm_NO_6; }
            set
            {
                if (_Alarm_NO_6 != value)
                {
                    _Alarm_NO_6 = value;
                    OnPropertyChanged("Alarm_NO_6");
                }
            }
        }
        public bool Alarm_NO_7
        {
            get { return _Alarm_NO_7; }
            set
            {
                if (_Alarm_NO_7 != value)
                {
                    _Alarm_NO_7 = value;
                    OnPropertyChanged("Alarm_NO_7");
                }
            }
        }
        public bool Alarm_NO_8
        {
            get { return _Alarm_NO_8; }
            set
            {
                if (_Alarm_NO_8 != value)
                {
                    _Alarm_NO_8 = value;
                    OnPropertyChanged("Alarm_NO_8");
                }
            }
        }
        public bool Alarm_NO_9
        {
            get { return _Alarm_NO_9; }
            set
            {
                if (_Alarm_NO_9 != value)
                {
                    _Alarm_NO_9 = value;
                    OnPropertyChanged("Alarm_NO_9");
                }
            }
        }
        public bool Alarm_NO_10
        {
            get { return _Alarm_NO_10; }
            set
            {
                if (_Alarm_NO_10 != value)
                {
                    _Alarm_NO_10 = value;
                    OnPropertyChanged("Alarm_NO_10");
                }
            }
        }
        public bool Alarm_NO_11
        {
            get { return _Alarm_NO_11; }
            set
            {
                if (_Alarm_NO_11 != value)
                {
                    _Alarm_NO_11 = value;
                    OnPropertyChanged("Alarm_NO_11");
                }
            }
        }
        public bool Alarm_NO_12
        {
            get { return _Alarm_NO_12; }
            set
            {
                if (_Alarm_NO_12 != value)
                {
                    _Alarm_NO_12 = value;
                    // Channel 12's alarm flag notifies only on a change.
                    OnPropertyChanged("Alarm_NO_12");
                }
            }
        }
      
        /// <summary>
        /// Unlike the other alarm numbers, this one notifies on every set, even when the value does
        /// not change.
        /// </summary>
        public int AlarmNum_NO_1
        {
            get { return _AlarmNum_NO_1; }
            set
            {
                // Each set notifies, even with the same number, unlike channels 2 to 12.
                _AlarmNum_NO_1 = value;
                OnPropertyChanged("AlarmNum_NO_1");
            }
        }
        /// <summary>
        /// Channels 2 to 12 compare before they notify.
        /// </summary>
        public int AlarmNum_NO_2
        {
            get { return _AlarmNum_NO_2; }
            set
            {
                if (_AlarmNum_NO_2 != value)
                {
                    _AlarmNum_NO_2 = value;
                    OnPropertyChanged("AlarmNum_NO_2");
                }
            }
        }
        public int AlarmNum_NO_3
        {
            get { return _AlarmNum_NO_3; }
            set
            {
                if (_AlarmNum_NO_3 != value)
                {
                    _AlarmNum_NO_3 = value;
                    OnPropertyChanged("AlarmNum_NO_3");
                }
            }
        }
        public int AlarmNum_NO_4
        {
            get { return _AlarmNum_NO_4; }
            set
            {
                if (_AlarmNum_NO_4 != value)
                {
                    _AlarmNum_NO_4 = value;
                    OnPropertyChanged("AlarmNum_NO_4");
                }
            }
        }
        public int AlarmNum_NO_5
        {
            get { return _AlarmNum_NO_5; }
            set
            {
                if (_AlarmNum_NO_5 != value)
                {
                    _AlarmNum_NO_5 = value;
                    OnPropertyChanged("AlarmNum_NO_5");
                }
            }
        }
        public int AlarmNum_NO_6
        {
            get { return _AlarmNum_NO_6; }
            set
            {
                if (_AlarmNum_NO_6 != value)
                {
                    _AlarmNum_NO_6 = value;
                    OnPropertyChanged("AlarmNum_NO_6");
                }
            }
        }
        public int AlarmNum_NO_7
        {
            get { return _AlarmNum_NO_7; }
            set
            {
                if (_AlarmNum_NO_7 != value)
                {
                    _AlarmNum_NO_7 = value;
                    OnPropertyChanged("AlarmNum_NO_7");
                }
            }
        }
        public int AlarmNum_NO_8
        {
            get { return _AlarmNum_NO_8; }
            set
            {
                if (_AlarmNum_NO_8 != value)
                {
                    _AlarmNum_NO_8 = value;
                    OnPropertyChanged("AlarmNum_NO_8");
                }
            }
        }
        public int AlarmNum_NO_9
        {
            get { return _AlarmNum_NO_9; }
            set
            {
                if (_AlarmNum_NO_9 != value)
                {
                    _AlarmNum_NO_9 = value;
                    OnPropertyChanged("AlarmNum_NO_9");
                }
            }
        }
        public int AlarmNum_NO_10
        {
            get { return _AlarmNum_NO_10; }
            set
            {
                if (_AlarmNum_NO_10 != value)
                {
                    _AlarmNum_NO_10 = value;
                    OnPropertyChanged("AlarmNum_NO_10");
                }
            }
        }
        public int AlarmNum_NO_11
        {
            get { return _AlarmNum_NO_11; }
            set
            {
                if (_AlarmNum_NO_11 != value)
                {
                    _AlarmNum_NO_11 = value;
                    OnPropertyChanged("AlarmNum_NO_11");
                }
            }
        }
        public int AlarmNum_NO_12
        {
            get { return _AlarmNum_NO_12; }
            set
            {
                if (_AlarmNum_NO_12 != value)
                {
                    _AlarmNum_NO_12 = value;
                    // Channel 12's alarm number notifies only on a change.
                    OnPropertyChanged("AlarmNum_NO_12");
                }
            }
        }
 
        //称量数据
        private void FpWeighing_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Any exception from parsing or recording is caught below and written to the
            // communication log. A bad reading is dropped instead of reaching the caller of the
            // completion event.
            try
            {
                //判断是否自动模式下称量
                if (!SRealTimeValue.AutoManualNotify.AutoModel) return;

                // An empty dictionary does nothing. A null one throws here and goes to the
                // communication log through the catch below.
                if (pointValue.Keys.Count > 0)
                {
                    // Each case assigns this before using it, so a key that is skipped never
                    // passes an earlier channel's weight on.
                    decimal WeighingValue = 0;
                    // One event can carry several points. Each key is matched on its own, and keys
                    // not listed below are skipped without error. Registers for neighbouring
                    // channels are two addresses apart.
                    foreach (string variable in pointValue.Keys)
                    {
                        // Keys are matched exactly and with case. A key that appears in no case
                        // falls through the switch and is ignored.
                        switch (variable)
                        {
                            // Channel 1's register key.
                            case "DD02300": //第一通道的重量数据
                                if (SMicroScale.ScaleIndex.Count() > 0)
                                {
                                    // The PLC returns the weight as a hex string, and it is scaled
                                    // down by ten. For example, a raw value of 1234 after
                                    // conversion becomes 123.4. Readings are only taken when
                                    // ScaleIndex has more than zero entries, because channel 1
                                    // maps to ScaleIndex element 0.
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    // Decimal division by 10 keeps the tenths exactly, so a raw
                                    // value of 7 gives 0.7 with no rounding.
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 1 is tied to the first ScaleIndex entry. That entry,
                                    // not the channel number, picks which scheduling model
                                    // receives the weight.
                                    WeighingComplete(1, SMicroScale.ScaleIndex.ElementAt(0), "NO.01", WeighingValue);
                                }
                                // Leaves this key's case. The loop goes on with the next key.
                                break;
                            case "DD02302": //第二通道的重量数据
                                // Channel 2 needs at least two ScaleIndex entries, because it
                                // reads element 1.
                                if (SMicroScale.ScaleIndex.Count() > 1)
                                {
                                    // Same conversion as channel 1. If the conversion throws, the
                                    // remaining keys in this event are not processed.
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    // Same scaling as channel 1: raw 2500 becomes 250.0.
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // ScaleIndex element 1 gives the queue position. For example,
                                    // with ScaleIndex {4, 7}, this weight goes to queue model 7.
                                    WeighingComplete(2, SMicroScale.ScaleIndex.ElementAt(1), "NO.02", WeighingValue);
                                }
                                break;
                            case "DD02304": //第三通道的重量数据
                                // Channel n is only handled when ScaleIndex holds at least n
                                // entries. Here channel 3 needs three entries to read element 2.
                                if (SMicroScale.ScaleIndex.Count() > 2)
                                {
                                    // Same conversion as channel 1.
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 3's weight goes to the queue position held in
                                    // ScaleIndex element 2.
                                    WeighingComplete(3, SMicroScale.ScaleIndex.ElementAt(2), "NO.03", WeighingValue);
                                }
                                break;
                            case "DD02306": //第四通道的重量数据
                                // Channel 4 reads ScaleIndex element 3, so it needs four entries.
                                if (SMicroScale.ScaleIndex.Count() > 3)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 4's weight goes to the queue position held in
                                    // ScaleIndex element 3.
                                    WeighingComplete(4, SMicroScale.ScaleIndex.ElementAt(3), "NO.04", WeighingValue);
                                }
                                break;
                            case "DD02308": //第五通道的重量数据
                                // Channel 5 reads ScaleIndex element 4, so it needs five entries.
                                if (SMicroScale.ScaleIndex.Count() > 4)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 5's weight goes to the queue position held in
                                    // ScaleIndex element 4.
                                    WeighingComplete(5, SMicroScale.ScaleIndex.ElementAt(4), "NO.05", WeighingValue);
                                }
                                break;
                            case "DD02310": //第六通道的重量数据
                                // Channel 6 reads ScaleIndex element 5, so it needs six entries.
                                if (SMicroScale.ScaleIndex.Count() > 5)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 6's weight goes to the queue position held in
                                    // ScaleIndex element 5.
                                    WeighingComplete(6, SMicroScale.ScaleIndex.ElementAt(5), "NO.06", WeighingValue);
                                }
                                break;
                            case "DD02312": //第七通道的重量数据
                                // Channel 7 reads ScaleIndex element 6, so it needs seven entries.
                                if (SMicroScale.ScaleIndex.Count() > 6)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 7's weight goes to the queue position held in
                                    // ScaleIndex element 6.
                                    WeighingComplete(7, SMicroScale.ScaleIndex.ElementAt(6), "NO.07", WeighingValue);
                                }
                                break;
                            case "DD02314": //第八通道的重量数据
                                // Channel 8 reads ScaleIndex element 7, so it needs eight entries.
                                if (SMicroScale.ScaleIndex.Count() > 7)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 8's weight goes to the queue position held in
                                    // ScaleIndex element 7.
                                    WeighingComplete(8, SMicroScale.ScaleIndex.ElementAt(7), "NO.08", WeighingValue);
                                }
                                break;
                            case "DD02316": //第九通道的重量数据
                                // Channel 9 reads ScaleIndex element 8, so it needs nine entries.
                                if (SMicroScale.ScaleIndex.Count() > 8)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 9's weight goes to the queue position held in
                                    // ScaleIndex element 8.
                                    WeighingComplete(9, SMicroScale.ScaleIndex.ElementAt(8), "NO.09", WeighingValue);
                                }
                                break;
                            case "DD02318": //第十通道的重量数据
                                // Channel 10 reads ScaleIndex element 9, so it needs ten entries.
                                if (SMicroScale.ScaleIndex.Count() > 9)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 10's weight goes to the queue position held in
                                    // ScaleIndex element 9.
                                    WeighingComplete(10, SMicroScale.ScaleIndex.ElementAt(9), "NO.10", WeighingValue);
                                }
                                break;
                            case "DD02320": //第11通道的重量数据
                                // Channel 11 reads ScaleIndex element 10, so it needs eleven
                                // entries.
                                if (SMicroScale.ScaleIndex.Count() > 10)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 11's weight goes to the queue position held in
                                    // ScaleIndex element 10.
                                    WeighingComplete(11, SMicroScale.ScaleIndex.ElementAt(10), "NO.11", WeighingValue);
                                }
                                break;
                            case "DD02322": //第12通道的重量数据
                                // Channel 12 reads ScaleIndex element 11, so it needs twelve
                                // entries.
                                if (SMicroScale.ScaleIndex.Count() > 11)
                                {
                                    int temp = global::Common.Function.GetIns().Convert16To10(pointValue[variable]);
                                    WeighingValue = decimal.Parse(temp.ToString()) / 10;
                                    // Channel 12's weight goes to the queue position held in
                                    // ScaleIndex element 11. WeighingComplete receives the channel
                                    // number, that position, the channel label and the weight.
                                    WeighingComplete(12, SMicroScale.ScaleIndex.ElementAt(11), "NO.12", WeighingValue);
                                }
                                // After the last case, the loop moves to the next key. One event
                                // can update several channels in turn.
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The communication log receives both read-parsing failures and exceptions thrown
                // inside WeighingComplete's outer block.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.通讯日志);
            }
        }
        //称量完成
        private void WeighingComplete(int ChannelNo_Sort, int indexScale, string strChannelNo, decimal WeighingValue)
        {
            // Stays null until the lookup. Its value decides between creating an entry and saving
            // a record.
            FormulaModel formulaModel = null;
            // Errors outside the inner record block go to the communication log, and UpdateQueue
            // is then skipped for this reading.
            try
            {
                // If indexScale is past the end of the queue, nothing is stored. The method still
                // falls through to UpdateQueue.
                if (SMicroScale.qScaleSchedulingModels.Count > indexScale)
                {
                    // A model with no formula list gets an empty one first, so the lookup and Add
                    // below do not run on null.
                    if (SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels == null)
                    {
                        // The new list is stored on the queue model itself, so the lookup below
                        // and later readings for this model use it.
                        SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels = new List<FormulaModel>();
                    }

                    // Only the first entry with this channel label is kept. The record fields
                    // below take their values from it.
                    formulaModel = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Where(w => w.ChannelNo == strChannelNo).FirstOrDefault();
                    // When the channel has no formula entry yet, the first reading only creates
                    // one, holding the channel and the weight. No record is written on this path,
                    // because there is no material number to save.
                    if (formulaModel == null)
                    {
                        // The created entry has no MaterialNo. The next reading for this channel
                        // finds the entry and takes the record path, saving whatever MaterialNo
                        // the entry holds by then.
                        SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.Add(new FormulaModel
                        {
                            ChannelNo = strChannelNo,
                            ChannelNo_Sort = ChannelNo_Sort,
                            WeighingValue = WeighingValue,
                        });
                    }
                    else
                    {
                        // Every entry with this channel number gets the weight, so duplicate
                        // channel entries all stay in step.
                        SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).listFormulaModels.ForEach(wv =>{
                            // Entries whose label differs from strChannelNo keep their weight.
                            if (wv.ChannelNo == strChannelNo)
                            {
                                // The weight is stored unscaled, as the handler computed it. Only
                                // the record below divides it by 1000.
                                wv.WeighingValue = WeighingValue;
                            }
                        });

                        // Record saving has its own try, so a database failure goes to the
                        // background data log. It does not skip UpdateQueue or land in the
                        // communication log.
                        try 
                        {
                            // A fresh record object is built for each reading.
                            WeighingRecordModel weighingRecordModel = new WeighingRecordModel();
                            // WorkOrderNo comes from the same queue model that just received the
                            // weight.
                            weighingRecordModel.WorkOrderNo = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).WorkOrderNo;
                            // The batch is read at save time, so it reflects the model's
                            // CurrentBatch when this reading arrives.
                            weighingRecordModel.Batch = SMicroScale.qScaleSchedulingModels.ElementAt(indexScale).CurrentBatch;
                            // The channel and material come from the first matching entry found
                            // above.
                            weighingRecordModel.ChannelNo = formulaModel.ChannelNo;
                            // MaterialNo can still be unset if the entry was created by an earlier
                            // reading on the other path.
                            weighingRecordModel.MaterialNo = formulaModel.MaterialNo;
                            // The stored weight is divided by 1000 for the record. For example, a
                            // reading of 1234.5 is saved as 1.2345.
                            weighingRecordModel.WeighingValue = WeighingValue / 1000;

                            // One record is saved per reading, after the queue entry is updated. A
                            // failed save leaves the weight in memory.
                            bWeighingRecord.AddRealTimeWeighingRecord(weighingRecordModel); 
                        }
                        catch (Exception ex)
                        {
                            // A save failure is logged and skipped, and control continues to
                            // UpdateQueue.
                            global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.后台实时数据日志);
                        }
                    }
                }
                // This runs after every call that does not throw, whether or not a weight was
                // stored.
                SMicroScale.UpdateQueue();

            }
            catch (Exception ex)
            {
                // The queue may already hold the new weight when an exception lands here, because
                // the assignments above run before UpdateQueue.
                global::Common.Log.GetIns().WriteErrorLog(ex, global::Common.Log.LogType.通讯日志);
            }
        }

        //运行定义
        public string CorrectBarcode
        {
            // Returns the last barcode set. Nothing else in this class writes it.
            get { return _CorrectBarcode; }
            set
            {
                // Uses the same ordinal check as the bucket codes, so a change in letter case or a
                // switch to null notifies.
                if (_CorrectBarcode != value)
                {
                    _CorrectBarcode = value;
                    // The event is raised only after the field changes, as for the other
                    // change-checked properties.
                    OnPropertyChanged("CorrectBarcode");
                }
            }
        }
        #endregion 定义属性
    }
}
