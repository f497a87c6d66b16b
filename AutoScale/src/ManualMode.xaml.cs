/*
 * Manual-mode WPF window that drives one scale station's PLC through many FatekProtocol instances.
 * Each protocol object owns one read or write step and has one completion handler, so a reply
 * always lands in the handler for that step. Window_Loaded starts loops that read, once a second,
 * the platform and conveyor lamps, the live scale values, the per-tank weighing bits and four
 * scale-check handshake bits. Start Weighing runs a chain of steps: bucket number, six formula
 * parameter groups, a DownLoadComplete pulse, then MeteringRun ON. When the tank's weighing bit
 * falls, the weight is read and recorded. Each write step clears its flag, waits up to 3 seconds
 * for the handler to set it, then reruns itself on a new worker, until the static IsWindowOpened
 * goes false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using AutoScale.Business.Common.SystemClass;
using System.Threading;
using System.Threading.Tasks;
using Common;
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using AutoScale.Forms;
using AutoScale.BLL.Forms;
using AutoScale.Model;
using AutoScale.Business;
using AutoScale.Business.PropertyUI;
using DeviceService;
using NetWork = DeviceService.NetWork;

namespace AutoScale
{
    /// <summary>
    /// ManualMode.xaml 的互動邏輯
    /// </summary>
    public partial class ManualMode : Window
    {
        /// <summary>
        /// Handler signature for manualRefresh; the only call in this class passes null.
        /// </summary>
        public delegate void ManualRefresh(object obj);
        /// <summary>
        /// Raised by WeighingComplete after both weighing records are written, so a listener can
        /// reload its data. It is null-checked first, so having no subscriber is allowed.
        /// </summary>
        public event ManualRefresh manualRefresh;

        /// <summary>
        /// Prefix on every log line. The constructor switches it for FunctionType 1 or for
        /// FunctionType 0 with MachineType 24, and in the MachineType 24 case Window_Loaded uses it
        /// to look up ds again.
        /// </summary>
        private String StationName = "MMicroScale01";
        /// <summary>
        /// Device service for the station, chosen by name when the field is set and replaced in
        /// Window_Loaded for two machine types. Every PLC call takes IP, StationNo and Port from
        /// it, and Port is parsed with int.Parse on each call. If no service matches, it is null
        /// and the first use in Window_Loaded throws, which that method catches and shows in a
        /// message box.
        /// </summary>
        private AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();
        /// <summary>
        /// Formula picked in frm_ManualChooseFormula. btnSaveParameter_Click writes the edited
        /// parameters back into it before saving, and WeighingComplete takes BucketNo and
        /// MaterialNo from it. It starts as an empty model, so Start stays disabled until a formula
        /// with a bucket number has been chosen.
        /// </summary>
        private FormulaEntryParamModel fepm = new FormulaEntryParamModel();
        /// <summary>
        /// Static, so one value is shared by every ManualMode instance. Window_Loaded sets it true
        /// and Window_Closing sets it false. Every polling loop, wait loop and retry checks it, so
        /// clearing it ends all of them.
        /// </summary>
        private static bool IsWindowOpened = true;
        /// <summary>
        /// Reads the PlatformUp, PlatformDn and ConveyorJogLight bits once a second. Replies go to
        /// fpReadButtonStatus_ReadMixedDataComplete.
        /// </summary>
        private FatekProtocol fpReadButtonStatus = null;
        /// <summary>
        /// Updated from the PlatformUp bit on each status poll. Start Weighing refuses to run while
        /// it is false.
        /// </summary>
        private Boolean IsPlatformUp = false;
        private Dictionary<string, string> dRealBucketWeight = new Dictionary<string, string>();
        /// <summary>
        /// Backing field for MaterialWeighingSignalChange. btnStopWeighing_Click reads this field
        /// directly to choose its stop path.
        /// </summary>
        private bool _MaterialWeighingSignalChange = false;
        /// <summary>
        /// Shared writer for the two press-and-hold jog buttons. No completion handler is
        /// subscribed, so these writes are sent once and never waited on or retried.
        /// </summary>
        private FatekProtocol fp = null;
        /// <summary>
        /// Set by Save Parameter and cleared by Start Weighing.
        /// FpDownLoadCompleteON_WriteMixedDataComplete uses it to choose the OFF writer, so only a
        /// download started from Start goes on to MeteringRun ON.
        /// </summary>
        private bool IsSave = false;
        /// <summary>
        /// True from a successful Start click until MeteringRun OFF is acknowledged or Stop is
        /// clicked. While true, formula choice and scale check are blocked, and Save re-downloads
        /// the parameters.
        /// </summary>
        private bool IsWeighing = false;
        /// <summary>
        /// The "ManualMode" device group. Most bit addresses used here (jog, BucketNo,
        /// DownLoadComplete, MeteringRun, StopWeighing, ScaleCheckRun, ScaleNo and the handshake
        /// bits) are looked up in it by Title.
        /// </summary>
        private Group gg;
        private Group gFormula;
        /// <summary>
        /// Six writers, one per formula parameter group. They all report to the same completion
        /// handlers, which tell the replies apart through listFormulas.
        /// </summary>
        private FatekProtocol FpDownLoadSetValue = new FatekProtocol();
        private FatekProtocol FpDownLoadSpeed2 = new FatekProtocol();
        private FatekProtocol FpDownLoadSpeed3 = new FatekProtocol();
        private FatekProtocol FpDownLoadInch = new FatekProtocol();
        private FatekProtocol FpDownLoadDrop = new FatekProtocol();
        private FatekProtocol FpDownLoadOverproof = new FatekProtocol();
        /// <summary>
        /// One entry per formula write still waiting for its acknowledgement. The ISWeighing flag
        /// marks an entry as acknowledged, and the download counts as complete when no entry is
        /// left with it false.
        /// </summary>
        private List<WeighingModel> listFormulas = new List<WeighingModel>();
        /// <summary>
        /// One parameter row per tank slot, in tank order. Only the row of the selected tank holds
        /// non-zero values.
        /// </summary>
        private List<FormulaEntryParamModel> listFormulaDetails = new List<FormulaEntryParamModel>();
        /// <summary>
        /// Set by the formula completion handlers once every listFormulas entry is acknowledged. It
        /// starts true and is cleared at the start of each WriteFormulaDetail round.
        /// </summary>
        private bool isFormula = true;
        /// <summary>
        /// Each of these flags is cleared by its writer just before the write, set by that write's
        /// completion handler, and polled by the writer's 3-second wait loop.
        /// </summary>
        private bool isDownLoadBucketNoComplete = false;
        private bool isDownLoadCompleteON = false;
        private bool isDownLoadCompleteOFF = false;
        private bool isWeighingON = false;
        private bool isWeighingOFF = false;
        /// <summary>
        /// Reads the whole ScaleValue block, with one word pair per scale, once a second. The
        /// handler then shows only the scale that belongs to the selected tank.
        /// </summary>
        private FatekProtocol fpReadRealTimeScaleValue = null;
        /// <summary>
        /// The "RealTimeWeighing" group. It holds the ScaleValue and Measurement base addresses
        /// used to work out per-tank and per-scale addresses.
        /// </summary>
        private Group gRealTimeWeighing;
        /// <summary>
        /// Only set for FunctionType 0 with MachineType 24. Its first 24 devices are the per-tank
        /// weighing bits, and each device's Title is matched against the tank's last two digits.
        /// </summary>
        private Group RealTimeWeighing_Mesurement;
        /// <summary>
        /// Polls the per-tank weighing bits once a second. It uses a mixed read on the 24-tank
        /// machine and a relay series read otherwise, and Window_Loaded subscribes the matching
        /// handler.
        /// </summary>
        private FatekProtocol fpReadMaterialWeighing = null;
        /// <summary>
        /// Writes the selected tank number. Its series-complete handler moves on to the formula
        /// download.
        /// </summary>
        private FatekProtocol FpDownLoadBucketNo = null;
        private FatekProtocol FpDownLoadCompleteON = null;
        private FatekProtocol FpDownLoadCompleteOFF = null;
        private FatekProtocol FpDownLoadCompleteOFF1 = null;
        private FatekProtocol FpWeighingON = null;
        private FatekProtocol FpWeighingOFF = null;
        /// <summary>
        /// Set when the single-word weight read for the tank answers. GetMaterialWeight waits on
        /// it.
        /// </summary>
        private bool isMaterialWeighed = false;
        private FatekProtocol fpReadMaterialWeightValue = null;
        private BLL.Forms.B_WeighingRecord bWeighingRecord = new BLL.Forms.B_WeighingRecord();
        /// <summary>
        /// Set by Stop while the weighing bit is low, and cleared by Start. The weighing-chain
        /// waits, retries and handlers check it so they abandon the chain. The OFF writers ignore
        /// it, so bits already set can still be driven back to 0.
        /// </summary>
        private bool IsStopClick = false;
        /// <summary>
        /// Stop is a pulse on the StopWeighing bit: the ON handler issues the OFF write right after
        /// the ON is acknowledged.
        /// </summary>
        private FatekProtocol FpStopWeighingON = null;
        private FatekProtocol FpStopWeighingOFF = null;
        private bool isStopWeighingON = false;
        private bool isStopWeighingOFF = false;
        /// <summary>
        /// Polls the four scale-check handshake bits once a second from a task started in
        /// ScaleCheckRealTimeValue.
        /// </summary>
        private FatekProtocol FpScaleCheckRealTimeValue = null;
        /// <summary>
        /// Holds the four handshake addresses in the order Start, Request, Receive, Complete.
        /// ScaleCheckRealTimeValue fills it once per window load.
        /// </summary>
        private List<String> ltScaleCheckRealTimeRead = new List<string>();
        /// <summary>
        /// Handshake bits, resolved by Title from gg in ScaleCheckRealTimeValue. Receive and
        /// Complete are also the bits this class writes to 1 and back to 0.
        /// </summary>
        private Device dHandshakeStart;
        private Device dHandshakeRequest;
        private Device dHandshakeReceive;
        private Device dHandshakeComplete;
        /// <summary>
        /// Last polled handshake states. They are stored through the public properties, which act
        /// only on a change.
        /// </summary>
        private bool _BucketWeightUploadStartSignal = false;
        private bool _BucketWeightUploadRequestSignal = false;
        private bool _BucketWeightUploadReceiveSignal = false;
        private bool _BucketWeightUploadCompleteSignal = false;
        /// <summary>
        /// The ScaleNo word is read to learn which scale the PLC is presenting during a scale
        /// check.
        /// </summary>
        private Device dScaleNo;
        /// <summary>
        /// True from the Scale Check Start click until ScaleNum results are collected. It blocks
        /// Start Weighing and repeated Scale Check Start clicks.
        /// </summary>
        private bool IsScaleChecking = false;
        /// <summary>
        /// Number of results that ends a scale check, set in Window_Loaded. For example,
        /// FunctionType 0 with MachineType 24 gives 24 / 2 = 12.
        /// </summary>
        private int ScaleNum = 10;
        /// <summary>
        /// Scale number read from the PLC for the current handshake round. It selects the weight
        /// address and labels the result row.
        /// </summary>
        private int CurrentScaleNum = 0;
        /// <summary>
        /// Scale Check Start sets StartTime and each RecordData call sets EndTime. Both go into
        /// every ScaleCheckModel saved.
        /// </summary>
        private DateTime ScaleCheckStartTime = DateTime.Now;
        private DateTime ScaleCheckEndTime = DateTime.Now;
        /// <summary>
        /// Target and tolerance are parsed from the text boxes on Scale Check Start. The real
        /// weight is set by each weight reply, and it is 0 when the reply has no usable value.
        /// </summary>
        private decimal dBucketSetWeight = 0;
        private decimal dBucketTolerance = 0;
        private decimal dBucketRealWeight = 0;
        /// <summary>
        /// Each step of the scale-check round has its own reader or writer and flag. The order is:
        /// handshake ON, read ScaleNo, read weight, record, handshake OFF.
        /// </summary>
        private FatekProtocol FpReadScaleNo = null;
        private bool isReadScaleNo = true;
        private FatekProtocol FpReadScaleWeight = null;
        private bool isReadScaleWeight = true;
        /// <summary>
        /// Address worked out in ReadScaleWeight. FpReadScaleWeight_ReadMixedDataComplete looks up
        /// the reply under this same key.
        /// </summary>
        private string ScaleWeightAddress = "";
        /// <summary>
        /// Writes Receive and Complete together in one mixed write. Its handler starts ReadScaleNo,
        /// which makes it the first PC-side step of each scale-check round.
        /// </summary>
        private FatekProtocol FpScaleCheckHandshakeONWrite = null;
        private bool isScaleCheckHandshakeON = true;
        private FatekProtocol FpScaleCheckHandshakeOFFWrite = null;
        private bool isScaleCheckHandshakeOFF = true;
        private FatekProtocol FpScaleCheckON = null;
        private bool isScaleCheckON = true;
        private FatekProtocol FpScaleCheckOFF = null;
        private bool isScaleCheckOFF = true;

        /// <summary>
        /// Backing store for the result rows shown in the scale-check list. The default value in
        /// the metadata is a single collection created when the property is registered. This class
        /// only clears and adds to it, and never assigns a new collection.
        /// </summary>
        public static readonly DependencyProperty ListScaleRealWeightNotifyProperty = DependencyProperty.Register("ListScaleRealWeightNotify", typeof(ObservableCollection<ScaleRealWeightNotify>), typeof(ManualMode), new PropertyMetadata(new ObservableCollection<ScaleRealWeightNotify>()));

        /// <summary>
        /// Creates every protocol object and wires its completion event here, before Window_Loaded
        /// starts the loops that fire those events.
        /// </summary>
        public ManualMode()
        {
            this.InitializeComponent();
            try
            {
                // The station name chosen here is the one all log lines carry. Window_Loaded uses
                // it again to pick ds for the 24-tank machine.
                if (Mtd.FunctionType == 1)
                {
                    StationName = "SMicroScale01";
                }
                else if (Mtd.FunctionType == 0 && Mtd.MachineType == 24)
                {
                    StationName = "MMicroScale2412";
                }
                // Each poller gets its own protocol object, so status, scale-value and
                // weighing-bit replies are never mixed up in one handler.
                fpReadButtonStatus = new FatekProtocol();
                fpReadButtonStatus.ReadMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(fpReadButtonStatus_ReadMixedDataComplete);

                fpReadRealTimeScaleValue = new FatekProtocol();
                fpReadRealTimeScaleValue.ReadSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(fpReadRealTimeScaleValue_ReadSeriesDataComplete);

                fpReadMaterialWeighing = new FatekProtocol();
                fpReadMaterialWeighing.ReadSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(fpReadMaterialWeighing_ReadSeriesDataComplete);

                // fp gets no handler because the jog writes are fire-and-forget.
                fp = new FatekProtocol();
                FpDownLoadSetValue = new FatekProtocol();
                FpDownLoadSetValue.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadSpeed2 = new FatekProtocol();
                FpDownLoadSpeed2.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadSpeed3 = new FatekProtocol();
                FpDownLoadSpeed3.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadInch = new FatekProtocol();
                FpDownLoadInch.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadDrop = new FatekProtocol();
                FpDownLoadDrop.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);
                FpDownLoadOverproof = new FatekProtocol();
                FpDownLoadOverproof.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteSeriesDataComplete);

                // Only the 24-tank configuration sends formula groups with WriteMixedData, so only
                // there is the mixed-complete handler needed. Other machines use WriteSeriesData,
                // which reports to the series handler subscribed above.
                if (Mtd.FunctionType == 0 && Mtd.MachineType == 24)
                {
                    FpDownLoadSetValue.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);
                    FpDownLoadSpeed2.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);
                    FpDownLoadSpeed3.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);
                    FpDownLoadInch.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);
                    FpDownLoadDrop.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);
                    FpDownLoadOverproof.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoad_WriteMixedDataComplete);
                }

                FpDownLoadCompleteON = new FatekProtocol();
                FpDownLoadCompleteON.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadCompleteON_WriteMixedDataComplete);
                FpDownLoadCompleteOFF = new FatekProtocol();
                FpDownLoadCompleteOFF.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadCompleteOFF_WriteMixedDataComplete);
                // Second OFF writer for the same DownLoadComplete bit. Its handler only sets the
                // flag and logs, and Save Parameter downloads use it so they do not start
                // MeteringRun.
                FpDownLoadCompleteOFF1 = new FatekProtocol();
                FpDownLoadCompleteOFF1.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadCompleteOFF1_WriteMixedDataComplete);
                FpWeighingON = new FatekProtocol();
                FpWeighingON.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpWeighingON_WriteMixedDataComplete);
                FpWeighingOFF = new FatekProtocol();
                FpWeighingOFF.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpWeighingOFF_WriteMixedDataComplete);

                // The bucket-number write uses a series write with a length of one, so its reply
                // comes through WriteSeriesDataComplete.
                FpDownLoadBucketNo = new FatekProtocol();
                FpDownLoadBucketNo.WriteSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpDownLoadBucketNoComplete_WriteSeriesDataComplete);
                fpReadMaterialWeightValue = new FatekProtocol();
                fpReadMaterialWeightValue.ReadSeriesDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(fpReadMaterialWeightValue_ReadSeriesDataComplete);

                FpStopWeighingON = new FatekProtocol();
                FpStopWeighingON.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpStopWeighingON_WriteMixedDataComplete);
                FpStopWeighingOFF = new FatekProtocol();
                FpStopWeighingOFF.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpStopWeighingOFF_WriteMixedDataComplete);

                // ScaleCheckRun has separate ON and OFF writers. The ON handler can then schedule
                // the OFF without its reply being taken for the ON reply.
                FpScaleCheckON = new FatekProtocol();
                FpScaleCheckON.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpScaleCheckON_WriteMixedDataComplete);
                FpScaleCheckOFF = new FatekProtocol();
                FpScaleCheckOFF.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpScaleCheckOFF_WriteMixedDataComplete);
                FpScaleCheckRealTimeValue = new FatekProtocol();
                FpScaleCheckRealTimeValue.ReadMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpScaleCheckRealTimeValue_ReadMixedDataComplete);
                FpScaleCheckHandshakeONWrite = new FatekProtocol();
                FpScaleCheckHandshakeONWrite.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpScaleCheckHandshakeONWrite_WriteMixedDataComplete);
                FpScaleCheckHandshakeOFFWrite = new FatekProtocol();
                FpScaleCheckHandshakeOFFWrite.WriteMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpScaleCheckHandshakeOFFWrite_WriteMixedDataComplete);
                FpReadScaleNo = new FatekProtocol();
                FpReadScaleNo.ReadMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpReadScaleNo_ReadMixedDataComplete);
                FpReadScaleWeight = new FatekProtocol();
                FpReadScaleWeight.ReadMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(FpReadScaleWeight_ReadMixedDataComplete);
            }
            catch (Exception ex)
            {
                // Setup failures are only logged, so a later null protocol object surfaces as an
                // exception inside whichever handler uses it.
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Resolves the station and groups, starts the three one-second polling workers and the
        /// handshake poll, and drives ScaleCheckRun OFF. Any exception, such as a missing group or
        /// device, is shown in a message box, and steps after the failing one do not run.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // FunctionType 1 uses the fixed "SMicroScale01" service here, while the
                // MachineType 24 case reuses StationName. In every other case ds keeps the value
                // set when the field was initialised.
                if (Mtd.FunctionType == 1)
                {
                    ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SMicroScale01").FirstOrDefault();
                }
                else if(Mtd.FunctionType == 0 && Mtd.MachineType == 24)
                {
                    ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == StationName).FirstOrDefault();
                }

                // These stay disabled until btnChooseFormula_Click confirms a formula that has a
                // bucket number.
                btnStartWeighing.IsEnabled = false;
                btnStopWeighing.IsEnabled = false;
                btnSaveParameter.IsEnabled = false;

                // Both groups are looked up by name. If "ManualMode" is missing, gg is null and
                // the loop below throws before any polling starts.
                gg = ds.listGroups.Where(d => d.Name == "ManualMode").FirstOrDefault();
                gFormula = ds.listGroups.Where(d => d.Name == "Formula").FirstOrDefault();

                List<String> lsAdds = new List<string>();

                // Only these three Titles are polled for the status images. PlatformDn is read,
                // but its handler does not look at it.
                foreach (var d in gg.listDevices)
                {
                    if (d.Title == "PlatformUp" || d.Title == "PlatformDn" || d.Title == "ConveyorJogLight")
                        lsAdds.Add(d.IO_Address);
                }

                String[] sArr = lsAdds.ToArray();
                BackgroundWorker b = new BackgroundWorker();

                // Set before the workers start. Because the flag is static, a previous window's
                // close would otherwise leave it false, and the loops below would exit at once.
                IsWindowOpened = true;

                // Each pass sends one read and sleeps a second. The answer arrives asynchronously
                // in fpReadButtonStatus_ReadMixedDataComplete, not as a return value.
                b.DoWork += delegate(object send, DoWorkEventArgs args)
                {
                    while (IsWindowOpened)
                    {
                        fpReadButtonStatus.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Character, sArr);
                        Thread.Sleep(1000);
                    }
                };
                b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                {
                    b.Dispose();
                };
                b.RunWorkerAsync();

                #region 实时称重参数
                gRealTimeWeighing = ds.listGroups.Where(d => d.Name == "RealTimeWeighing").FirstOrDefault();
                // One series read from the ScaleValue start address, for its configured Length,
                // covers every scale. The handler then picks out the word for the selected tank.
                String RealTimeScaleValueAddress = gRealTimeWeighing.listDevices.Where(d => d.Title == "ScaleValue").FirstOrDefault().IO_Address;
                int RealTimeScaleValueLength = gRealTimeWeighing.listDevices.Where(d => d.Title == "ScaleValue").FirstOrDefault().Length;
                BackgroundWorker b1 = new BackgroundWorker();

                b1.DoWork += delegate(object send, DoWorkEventArgs args)
                {
                    while (IsWindowOpened)
                    {
                        fpReadRealTimeScaleValue.ReadSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Data, RealTimeScaleValueAddress, RealTimeScaleValueLength);
                        Thread.Sleep(1000);
                    }
                };
                b1.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args) { b1.Dispose(); };
                b1.RunWorkerAsync();
                #endregion

                #region 原材料称重是否完成
                // The Measurement address and length drive the relay series read. On the 24-tank
                // machine they are read but the mixed read below is used instead.
                String MaterialWeighingAddress = gRealTimeWeighing.listDevices.Where(d => d.Title == "Measurement").FirstOrDefault().IO_Address;
                int MaterialWeighingLength = gRealTimeWeighing.listDevices.Where(d => d.Title == "Measurement").FirstOrDefault().Length;
                BackgroundWorker b2 = new BackgroundWorker();

                if (Mtd.FunctionType == 0 && Mtd.MachineType == 24)
                {
                    RealTimeWeighing_Mesurement = ds.listGroups.Where(d => d.Name == "RealTimeWeighing_Mesurement").FirstOrDefault();
                    // The address array is fixed at 24 slots and filled from the first 24 devices
                    // in the group. If the group has fewer devices, the remaining slots stay null.
                    String[] _strIOAddress = new String[24];
                    int x = 0;
                    foreach (Device _device in RealTimeWeighing_Mesurement.listDevices)
                    {
                        if (x < 24)
                        {
                            _strIOAddress[x] = _device.IO_Address;
                            x++;
                        }
                    }

                    // Subscribed here rather than in the constructor, so the mixed handler exists
                    // only for the 24-tank machine.
                    fpReadMaterialWeighing.ReadMixedDataComplete += new NetWork.ReceiveEvent.PLCRespondHandler(fpReadMaterialWeighing_ReadMixedDataComplete);

                    b2.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        while (IsWindowOpened)
                        {
                            fpReadMaterialWeighing.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Character, _strIOAddress);
                            Thread.Sleep(1000);
                        }
                    };
                }
                else
                {
                    // Every machine other than the 24-tank one reads a contiguous block of relay
                    // bits from the Measurement address.
                    b2.DoWork += delegate(object send, DoWorkEventArgs args)
                    {
                        while (IsWindowOpened)
                        {
                            fpReadMaterialWeighing.ReadSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Relay, MaterialWeighingAddress, MaterialWeighingLength);
                            Thread.Sleep(1000);
                        }
                    };
                }
                b2.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args) { b2.Dispose(); };
                b2.RunWorkerAsync();
                #endregion

                #region 复称参数
                // Each scale serves two tanks under FunctionType 0, so the scale count is half the
                // machine type. For example, MachineType 24 gives 12 scale-check results.
                if (Mtd.FunctionType == 0)
                {
                    ScaleNum = Mtd.MachineType / 2;
                }
                else 
                {
                    ScaleNum = Mtd.MachineType;
                }

                // A fresh window starts with no scale-check rows and an empty result text, even
                // though the collection is the shared default instance.
                ListScaleRealWeightNotify.Clear();
                tbCheckResult.Text = "";

                // Must run after gg is set, because it resolves the handshake devices from that
                // group.
                ScaleCheckRealTimeValue();

                // Driving ScaleCheckRun to 0 at load clears a bit left at 1. It runs on a task so
                // the up-to-3-second acknowledgement wait does not hold the UI thread.
                Task t = new Task(() =>
                {
                    WriteFpScaleCheckOFF();
                });
                t.Start();
                #endregion
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// CLR wrapper over the dependency property. Clear and Add go to the collection stored in
        /// the property, so the bound list updates.
        /// </summary>
        public ObservableCollection<ScaleRealWeightNotify> ListScaleRealWeightNotify
        {
            get { return (ObservableCollection<ScaleRealWeightNotify>)GetValue(ListScaleRealWeightNotifyProperty); }
            set { SetValue(ListScaleRealWeightNotifyProperty, value); }
        }

        private void fpReadButtonStatus_ReadMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Replies arrive on the protocol's thread, so the image updates are marshalled to
                // the UI thread.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    Device d = gg.listDevices.Where(p => p.Title == "PlatformUp").FirstOrDefault();
                    // A "0" value means platform down and clears IsPlatformUp, and any other value
                    // means up. If the address is missing from the reply, the image falls back to
                    // down but IsPlatformUp keeps its last value.
                    if (pointValue.Keys.Contains(d.IO_Address))
                    {
                        IsPlatformUp = pointValue[d.IO_Address] == "0" ? false : true;
                        imgPlatformState.Source = pointValue[d.IO_Address] == "0" ? new BitmapImage(new Uri("/AutoScale;component/Images/PlatDown.png", UriKind.RelativeOrAbsolute)) : new BitmapImage(new Uri("/AutoScale;component/Images/PlatUp.png", UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        imgPlatformState.Source = new BitmapImage(new Uri("/AutoScale;component/Images/PlatDown.png", UriKind.RelativeOrAbsolute));
                    }

                    // The conveyor lamp shows the Arrow9w image for "0" or a missing value, and
                    // the Arrow9g image for any other value.
                    d = gg.listDevices.Where(p => p.Title == "ConveyorJogLight").FirstOrDefault();
                    if (pointValue.Keys.Contains(d.IO_Address))
                    {
                        imgConveyorJogLight.Source = pointValue[d.IO_Address] == "0" ? new BitmapImage(new Uri("/AutoScale;component/Images/Arrow9w.png", UriKind.RelativeOrAbsolute)) : new BitmapImage(new Uri("/AutoScale;component/Images/Arrow9g.png", UriKind.RelativeOrAbsolute));
                    }
                    else
                    {
                        imgConveyorJogLight.Source = new BitmapImage(new Uri("/AutoScale;component/Images/Arrow9w.png", UriKind.RelativeOrAbsolute));
                    }
                }
                ));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        /// <summary>
        /// 实时称重
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpReadRealTimeScaleValue_ReadSeriesDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The selected tank is shown on its scale's word pair, and the shown value is the
                // converted word divided by 10.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    // With no tank chosen, the box is blanked. An empty box also makes Start
                    // Weighing refuse to run.
                    if (string.IsNullOrEmpty(tbTankNo.Text))
                    {
                        tbScaleValue.Text = "";
                    }
                    else
                    {
                        String sAdr = gRealTimeWeighing.listDevices.Where(d => d.Title == "ScaleValue").FirstOrDefault().IO_Address;
                        // Under FunctionType 0 two tanks share a scale: scale index = (tank + 1) /
                        // 2 - 1, using integer division. Tanks 01 and 02 give 0, 05 gives 2, and
                        // 24 gives 11.
                        int x = (int.Parse(tbTankNo.Text.Substring(tbTankNo.Text.Length - 2)) + 1) / 2 - 1;

                        // Under FunctionType 1 every tank has its own scale, so tank 05 gives
                        // index 4.
                        if (Mtd.FunctionType == 1)
                            x = int.Parse(tbTankNo.Text.Substring(tbTankNo.Text.Length - 2)) - 1;

                        // Each scale takes two words. The first three characters of the base
                        // address are kept and the rest is parsed and offset by 2 × index. For a
                        // numeric part of 100 and index 2, the key ends in 104. int.ToString adds
                        // no zero padding.
                        sAdr = sAdr.Substring(0, 3) + (int.Parse(sAdr.Substring(3)) + 2 * x).ToString();
                        // Only a value above zero is shown. For example, a converted 1234 is shown
                        // as 123.4, and zero, negative or missing values show "0".
                        if (pointValue.Keys.Contains(sAdr) && Common.Function.GetIns().Convert16To10(pointValue[sAdr]) > 0)
                        {
                            tbScaleValue.Text = Common.Function.GetIns().Convert16To10(pointValue[sAdr]) / 10d + "";
                        }
                        else
                        {
                            tbScaleValue.Text = "0";
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        /// <summary>
        /// 原材料称值读取状态
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpReadMaterialWeighing_ReadSeriesDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Picks the selected tank's weighing bit out of the relay block and feeds it to
                // MaterialWeighingSignalChange, whose setter acts only on a change.
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (string.IsNullOrEmpty(tbTankNo.Text))
                    {
                        return;
                    }

                    String sAdr = gRealTimeWeighing.listDevices.Where(d => d.Title == "Measurement").FirstOrDefault().IO_Address;
                    int y = int.Parse(tbTankNo.Text.Substring(tbTankNo.Text.Length - 2));

                    // The first character of the Measurement address is dropped and rebuilt as
                    // "M", and the number is offset by tank - 1 and padded to four digits. For a
                    // numeric part of 100, tank 03 gives "M0102".
                    sAdr = "M" + (int.Parse(sAdr.Substring(1)) + y - 1).ToString().PadLeft(4, '0');

                    if (pointValue.Keys.Contains(sAdr))
                    {
                        // "0" maps to false and anything else to true. A key missing from the
                        // reply leaves the signal unchanged.
                        MaterialWeighingSignalChange = pointValue[sAdr] == "0" ? false : true;
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        /// <summary>
        /// 原材料称值读取状态 第二种方式
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void fpReadMaterialWeighing_ReadMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // On the 24-tank machine each tank's bit is a separate device, found by its Title,
                // which must equal the tank number's last two characters, for example "05".
                this.Dispatcher.Invoke(new Action(() =>
                {
                    if (string.IsNullOrEmpty(tbTankNo.Text))
                    {
                        return;
                    }

                    String sAdr = "";
                    foreach (Device _device in RealTimeWeighing_Mesurement.listDevices)
                    {
                        // If no Title matches, sAdr stays empty, no reply key equals it, and the
                        // signal is left as it was.
                        if (_device.Title == tbTankNo.Text.Substring(tbTankNo.Text.Length - 2))
                        {
                            sAdr = _device.IO_Address;
                        }
                    }

                    for (int i = 0; i < pointValue.Count; i++)
                    {
                        if (pointValue.ElementAt(i).Key == sAdr)
                        {
                            MaterialWeighingSignalChange = pointValue.ElementAt(i).Value == "0" ? false : true;
                        }
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        /// <summary>
        /// Press-and-hold jog. Mouse down writes 1 and mouse up writes 0. The mouse is captured on
        /// down, so the up event arrives even when the button is released off the image.
        /// </summary>
        private void PlatformUpDown_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The writes go through the shared fp writer without acknowledgement. A lost write is
            // not resent, and the bit keeps whatever value the PLC last accepted.
            try
            {
                Mouse.Capture(sender as IInputElement);
                Device d = gg.listDevices.Where(p => p.Title == "PlatformUpDown").FirstOrDefault();
                fp.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "1" } });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        private void PlatformUpDown_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Mouse.Capture(null);
                Device d = gg.listDevices.Where(p => p.Title == "PlatformUpDown").FirstOrDefault();
                fp.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        private void ConveyorJog_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same press-and-hold pattern as the platform jog, on the ConveyorJog address: 1 on
            // press and 0 on release, with the mouse captured in between.
            try
            {
                Mouse.Capture(sender as IInputElement);
                Device d = gg.listDevices.Where(p => p.Title == "ConveyorJog").FirstOrDefault();
                fp.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "1" } });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        private void ConveyorJog_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                Mouse.Capture(null);
                Device d = gg.listDevices.Where(p => p.Title == "ConveyorJog").FirstOrDefault();
                fp.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.File4);
            }
        }

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape closes through the normal close path, so Window_Closing can still ask for
                // confirmation or cancel while weighing.
                if (e.Key.ToString().ToUpper() == "ESCAPE")
                    this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnChooseFormula_Click(object sender, RoutedEventArgs e)
        {
            // A new formula cannot be picked mid-weighing, because the chain reads the tank number
            // and parameter boxes while it runs.
            if (IsWeighing)
            {
                MessageBox.Show(Application.Current.FindResource("A0054").ToString());
                return;
            }

            // The dialog raises FormulaChoosed before it closes. The callback copies the formula
            // into fepm and the boxes, and clears the previous actual value.
            frm_ManualChooseFormula frm = new frm_ManualChooseFormula();
            frm.FormulaChoosed += delegate(FormulaEntryParamModel fe)
            {
                fepm = fe;
                tbFormulaCode.Text = fe.FormulaCode;
                tbTankNo.Text = fe.BucketNo;
                tbMaterialNo.Text = fe.MaterialNo;
                tbSettingValue.Text = string.Format("{0:N1}", fe.MaterialWeight);
                // The N1 format can add group separators, such as 1,234.5 in cultures that use
                // commas. They are stripped from the two speed boxes only.
                tbSpeed2.Text = string.Format("{0:N1}", fe.Speed2).Replace(",", "");
                tbSpeed3.Text = string.Format("{0:N1}", fe.Speed3).Replace(",", "");
                tbJog.Text = string.Format("{0:N1}", fe.Inching);
                tbFreeFall.Text = string.Format("{0:N1}", fe.DropDiff);
                tbTolerance.Text = string.Format("{0:N1}", fe.Tolerance);
                // Tag holds half the tank's last two digits, rounded up: tank 05 gives 3 and tank
                // 24 gives 12. An empty bucket number gives "0".
                tbTankNo.Tag = string.IsNullOrEmpty(fe.BucketNo) ? "0" : Math.Ceiling(decimal.Parse(fe.BucketNo.Substring(fe.BucketNo.Length - 2)) / 2).ToString();
                tbActualValue.Text = "";
            };
            frm.ShowDialog();

            // The check uses fepm after the dialog closes. Cancelling keeps the previous formula,
            // so buttons enabled earlier stay enabled.
            if (!string.IsNullOrEmpty(fepm.BucketNo))
            {
                btnSaveParameter.IsEnabled = true;
                btnStartWeighing.IsEnabled = true;
            }
        }

        private void btnSaveParameter_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Set before validation, so a Save with invalid input still makes a later
                // download-complete OFF take the non-weighing path until Start clears it.
                IsSave = true;
                Mtd mtd = new Mtd();

                // The five parameter boxes are checked in order. The first invalid one is selected
                // and focused, and nothing is saved. The setting value box is not checked here.
                if (!mtd.isFloat(tbSpeed2.Text.Trim()))
                {
                    tbSpeed2.SelectAll();
                    tbSpeed2.Focus();
                    return;
                }

                if (!mtd.isFloat(tbSpeed3.Text.Trim()))
                {
                    tbSpeed3.SelectAll();
                    tbSpeed3.Focus();
                    return;
                }

                if (!mtd.isFloat(tbJog.Text.Trim()))
                {
                    tbJog.SelectAll();
                    tbJog.Focus();
                    return;
                }

                if (!mtd.isFloat(tbFreeFall.Text.Trim()))
                {
                    tbFreeFall.SelectAll();
                    tbFreeFall.Focus();
                    return;
                }

                if (!mtd.isFloat(tbTolerance.Text.Trim()))
                {
                    tbTolerance.SelectAll();
                    tbTolerance.Focus();
                    return;
                }

                // Each box is rounded to one decimal and divided by 1000 before saving. For
                // example, 2500.04 becomes 2500.0 and is stored as 2.5.
                fepm.Speed2 = Math.Round(decimal.Parse(tbSpeed2.Text.Trim()), 1) / 1000;
                fepm.Speed3 = Math.Round(decimal.Parse(tbSpeed3.Text.Trim()), 1) / 1000;
                fepm.Inching = Math.Round(decimal.Parse(tbJog.Text.Trim()), 1) / 1000;
                fepm.DropDiff = Math.Round(decimal.Parse(tbFreeFall.Text.Trim()), 1) / 1000;
                fepm.Tolerance = Math.Round(decimal.Parse(tbTolerance.Text.Trim()), 1) / 1000;

                BLL.Forms.B_Formula bf = new B_Formula();
                bf.SaveFormulaParameterForManualMode(fepm);
                // While weighing, the edited parameters are also re-downloaded to the PLC. Because
                // IsSave is now true, the DownLoadComplete pulse that follows does not send
                // MeteringRun ON again.
                if (IsWeighing)
                {
                    WriteFormulaDetail();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void btnStartWeighing_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Cleared first, so this download's DownLoadComplete OFF goes through the writer
                // whose handler continues to MeteringRun ON.
                IsSave = false;
                Mtd mtd = new Mtd();

                // Guards run in a fixed order: scale check running, already weighing, platform not
                // up, scale value too low, then the five parameter boxes.
                if (IsScaleChecking)
                {
                    MessageBox.Show(Application.Current.FindResource("A0058").ToString());
                    return;
                }

                if (IsWeighing)
                {
                    MessageBox.Show(Application.Current.FindResource("A0054").ToString());
                    return;
                }

                if (!IsPlatformUp)
                {
                    MessageBox.Show(Application.Current.FindResource("A0053").ToString());
                    return;
                }

                // The check uses the displayed value, which is already divided by 10, so a
                // converted raw 9999 (shown as 999.9) is rejected. An empty box, meaning no tank,
                // is also rejected.
                if (string.IsNullOrEmpty(tbScaleValue.Text) || decimal.Parse(tbScaleValue.Text) < 1000)
                {
                    MessageBox.Show(Application.Current.FindResource("A0055").ToString());
                    return;
                }

                if (!mtd.isFloat(tbSpeed2.Text.Trim()))
                {
                    tbSpeed2.SelectAll();
                    tbSpeed2.Focus();
                    return;
                }

                if (!mtd.isFloat(tbSpeed3.Text.Trim()))
                {
                    tbSpeed3.SelectAll();
                    tbSpeed3.Focus();
                    return;
                }

                if (!mtd.isFloat(tbJog.Text.Trim()))
                {
                    tbJog.SelectAll();
                    tbJog.Focus();
                    return;
                }

                if (!mtd.isFloat(tbFreeFall.Text.Trim()))
                {
                    tbFreeFall.SelectAll();
                    tbFreeFall.Focus();
                    return;
                }

                if (!mtd.isFloat(tbTolerance.Text.Trim()))
                {
                    tbTolerance.SelectAll();
                    tbTolerance.Focus();
                    return;
                }

                tbActualValue.Text = "";
                // Flags and buttons switch before the chain starts. From here, only the
                // MeteringRun OFF handler or Stop turns IsWeighing back off.
                IsWeighing = true;
                IsStopClick = false;
                btnChooseFormula.IsEnabled = false;
                btnStartWeighing.IsEnabled = false;
                btnStopWeighing.IsEnabled = true;
                // The chain starts on the UI thread. The bucket-number wait loop holds this
                // handler until the reply flag is set, Stop is clicked, the window closes or 3
                // seconds pass.
                WriteFpDownLoadBucketNoComplete();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds the formula rows for the selected tank, registers one acknowledgement entry per
        /// write, and sends the six parameter groups. It then waits up to 3 seconds for all
        /// acknowledgements and reruns itself on a new worker if they have not all arrived. It is
        /// called from the bucket-number reply and from Save while weighing.
        /// </summary>
        private void WriteFormulaDetail()
        {
            if (IsStopClick)
            {
                return;
            }

            try
            {
                // Cleared before any write, so only acknowledgements for this round can set it
                // back.
                isFormula = false;
                listFormulaDetails.Clear();
                listFormulas.Clear();

                if (Mtd.FunctionType == 0 && Mtd.MachineType == 24)
                {
                    // The 24-tank machine always sends 24 rows, one per tank, with every row zero
                    // except the selected one.
                    for (int i = 0; i < 24; i++)
                    {
                        listFormulaDetails.Add(new FormulaEntryParamModel()
                        {
                            MaterialWeight = 0,
                            Speed2 = 0,
                            Speed3 = 0,
                            Inching = 0,
                            DropDiff = 0,
                            Tolerance = 0
                        });
                    }

                    int iTankNo = 1;
                    // This can run on a worker or protocol thread, so the text boxes are read
                    // through the dispatcher.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        iTankNo = int.Parse(tbTankNo.Text.Substring(tbTankNo.Text.Length - 2));
                        // Values go to the PLC in tenths, floored. For setting 500.0 and Speed2
                        // 20.0, the set value is 5000 and Speed2 is 5000 - 200 = 4800. Tolerance
                        // 1.5 gives 5000 + 15 = 5015.
                        decimal sSetValue = Math.Floor(decimal.Parse(tbSettingValue.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo - 1].BucketNo = tbTankNo.Text;
                        listFormulaDetails[iTankNo - 1].MaterialWeight = sSetValue;
                        listFormulaDetails[iTankNo - 1].Speed2 = sSetValue - Math.Floor(decimal.Parse(tbSpeed2.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo - 1].Speed3 = sSetValue - Math.Floor(decimal.Parse(tbSpeed3.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo - 1].Inching = sSetValue - Math.Floor(decimal.Parse(tbJog.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo - 1].DropDiff = sSetValue - Math.Floor(decimal.Parse(tbFreeFall.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo - 1].Tolerance = Math.Floor(decimal.Parse(tbTolerance.Text.Trim()) * 10) + sSetValue;
                    }));

                    listFormulas.Clear();
                    // Only one acknowledgement entry per group is tracked, the group's first
                    // address, and all six are added before any group is written. The
                    // mixed-complete handler matches it with Contains against the first reply key.
                    foreach (string name in new string[] { "Formula_SetValue", "Formula_Speed2", "Formula_Speed3", "Formula_Inch", "Formula_Drop", "Formula_Overproof" })
                    {
                        listFormulas.AddRange(ds.listGroups.Where(n => n.Name == name).FirstOrDefault().listDevices.Take(1).Select(d => new WeighingModel() { IO_Address = d.IO_Address, ISWeighing = false }));
                    }

                    string[,] Values = new string[24, 2];
                    var g = ds.listGroups.Where(n => n.Name == "Formula_SetValue").FirstOrDefault();
                    foreach (Device d in g.listDevices)
                    {
                        // Each device's Title is its tank number from 1 to 24 and picks its row in
                        // Values. Only the selected tank gets a real value, and the rest get "0".
                        // A Title outside 1 to 24 throws, which is caught and logged below.
                        string sValue = iTankNo == int.Parse(d.Title) ? listFormulaDetails[iTankNo - 1].MaterialWeight.ToString() : "0";
                        Values[int.Parse(d.Title) - 1, 0] = d.IO_Address;
                        Values[int.Parse(d.Title) - 1, 1] = Common.Function.GetIns().Convert10To16(int.Parse(sValue), 8);
                        ArrayList al = new ArrayList();
                        al.Add(StationName + " 手动模式 下载配方【设定值】 " + d.IO_Address + "  值" + sValue + "   Send");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                    }
                    // One mixed write per group, all 24 tank slots at once. Its reply goes to
                    // FpDownLoad_WriteMixedDataComplete.
                    FpDownLoadSetValue.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, Values);

                    Values = new string[24, 2];
                    g = ds.listGroups.Where(n => n.Name == "Formula_Speed2").FirstOrDefault();
                    foreach (Device d in g.listDevices)
                    {
                        string sValue = iTankNo == int.Parse(d.Title) ? listFormulaDetails[iTankNo - 1].Speed2.ToString() : "0";
                        Values[int.Parse(d.Title) - 1, 0] = d.IO_Address;
                        Values[int.Parse(d.Title) - 1, 1] = Common.Function.GetIns().Convert10To16(int.Parse(sValue), 8);
                        ArrayList al = new ArrayList();
                        al.Add(StationName + " 下载配方【二段速】 " + d.IO_Address + "  值" + sValue + "   Send");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                    }
                    FpDownLoadSpeed2.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, Values);

                    Values = new string[24, 2];
                    g = ds.listGroups.Where(n => n.Name == "Formula_Speed3").FirstOrDefault();
                    foreach (Device d in g.listDevices)
                    {
                        string sValue = iTankNo == int.Parse(d.Title) ? listFormulaDetails[iTankNo - 1].Speed3.ToString() : "0";
                        Values[int.Parse(d.Title) - 1, 0] = d.IO_Address;
                        Values[int.Parse(d.Title) - 1, 1] = Common.Function.GetIns().Convert10To16(int.Parse(sValue), 8);
                        ArrayList al = new ArrayList();
                        al.Add(StationName + " 下载配方【三段速】 " + d.IO_Address + "  值" + sValue + "   Send");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                    }
                    FpDownLoadSpeed3.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, Values);

                    Values = new string[24, 2];
                    g = ds.listGroups.Where(n => n.Name == "Formula_Inch").FirstOrDefault();
                    foreach (Device d in g.listDevices)
                    {
                        string sValue = iTankNo == int.Parse(d.Title) ? listFormulaDetails[iTankNo - 1].Inching.ToString() : "0";
                        Values[int.Parse(d.Title) - 1, 0] = d.IO_Address;
                        Values[int.Parse(d.Title) - 1, 1] = Common.Function.GetIns().Convert10To16(int.Parse(sValue), 8);
                        ArrayList al = new ArrayList();
                        al.Add(StationName + " 下载配方【寸动】 " + d.IO_Address + "  值" + sValue + "   Send");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                    }
                    FpDownLoadInch.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, Values);

                    Values = new string[24, 2];
                    g = ds.listGroups.Where(n => n.Name == "Formula_Drop").FirstOrDefault();
                    foreach (Device d in g.listDevices)
                    {
                        string sValue = iTankNo == int.Parse(d.Title) ? listFormulaDetails[iTankNo - 1].DropDiff.ToString() : "0";
                        Values[int.Parse(d.Title) - 1, 0] = d.IO_Address;
                        Values[int.Parse(d.Title) - 1, 1] = Common.Function.GetIns().Convert10To16(int.Parse(sValue), 8);
                        ArrayList al = new ArrayList();
                        al.Add(StationName + " 下载配方【落差】 " + d.IO_Address + "  值" + sValue + "   Send");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                    }
                    FpDownLoadDrop.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, Values);

                    Values = new string[24, 2];
                    g = ds.listGroups.Where(n => n.Name == "Formula_Overproof").FirstOrDefault();
                    foreach (Device d in g.listDevices)
                    {
                        string sValue = iTankNo == int.Parse(d.Title) ? listFormulaDetails[iTankNo - 1].Tolerance.ToString() : "0";
                        Values[int.Parse(d.Title) - 1, 0] = d.IO_Address;
                        Values[int.Parse(d.Title) - 1, 1] = Common.Function.GetIns().Convert10To16(int.Parse(sValue), 8);
                        ArrayList al = new ArrayList();
                        al.Add(StationName + " 下载配方【超差】 " + d.IO_Address + "  值" + sValue + "   Send");
                        Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                    }
                    FpDownLoadOverproof.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, Values);
                }
                else
                {
                    // Other machines keep all six parameters in one "Formula" group. The first
                    // device's Length sets how many tank rows are built.
                    Group gg = ds.listGroups.Where(n => n.Name == "Formula").FirstOrDefault();
                    Device d1 = gg.listDevices.FirstOrDefault();
                    // The selected tank's index must be within that Length, or the row assignment
                    // below throws and the round is only logged.
                    for (int i = 0; i < d1.Length; i++)
                    {
                        listFormulaDetails.Add(new FormulaEntryParamModel()
                        {
                            MaterialWeight = 0,
                            Speed2 = 0,
                            Speed3 = 0,
                            Inching = 0,
                            DropDiff = 0,
                            Tolerance = 0
                        });
                    }

                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        int iTankNo1 = int.Parse(tbTankNo.Text.Substring(tbTankNo.Text.Length - 2));
                        decimal sSetValue = Math.Floor(decimal.Parse(tbSettingValue.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo1 - 1].BucketNo = tbTankNo.Text;
                        listFormulaDetails[iTankNo1 - 1].MaterialWeight = sSetValue;
                        listFormulaDetails[iTankNo1 - 1].Speed2 = sSetValue - Math.Floor(decimal.Parse(tbSpeed2.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo1 - 1].Speed3 = sSetValue - Math.Floor(decimal.Parse(tbSpeed3.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo1 - 1].Inching = sSetValue - Math.Floor(decimal.Parse(tbJog.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo1 - 1].DropDiff = sSetValue - Math.Floor(decimal.Parse(tbFreeFall.Text.Trim()) * 10);
                        listFormulaDetails[iTankNo1 - 1].Tolerance = Math.Floor(decimal.Parse(tbTolerance.Text.Trim()) * 10) + sSetValue;
                    }));

                    // Each matched Title adds one entry to listFormulas before any group is
                    // written. The download counts as complete only when every entry has been
                    // acknowledged.
                    foreach (Device d in gg.listDevices)
                    {
                        // Only devices with these six Titles are tracked and written, so a group
                        // with a missing Title is never written and the round never completes.
                        if (new string[] { "SetValue", "Speed2", "Speed3", "Inch", "Drop", "Overproof" }.Contains(d.Title))
                        {
                            listFormulas.Add(new WeighingModel() { IO_Address = d.IO_Address, ISWeighing = false });
                        }
                    }

                    // Each parameter is one series write starting at its device address, carrying
                    // every row in tank order as words converted by Convert10To16.
                    foreach (Device d in gg.listDevices)
                    {
                        switch (d.Title)
                        {
                            case "SetValue":
                                string[] sSetValue = listFormulaDetails.Select(FM => FM.MaterialWeight.ToString()).ToArray();
                                FpDownLoadSetValue.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sSetValue.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                ArrayList al = new ArrayList();
                                al.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "    " + sSetValue.Length + "  值" + string.Join(",", sSetValue) + "   Send");
                                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                                break;
                            case "Speed2":
                                string[] sSpeed2 = listFormulaDetails.Select(FM => FM.Speed2.ToString()).ToArray();
                                FpDownLoadSpeed2.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sSpeed2.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                al = new ArrayList();
                                al.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "    " + sSpeed2.Length + "  值" + string.Join(",", sSpeed2) + "   Send");
                                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                                break;
                            case "Speed3":
                                string[] sSpeed3 = listFormulaDetails.Select(FM => FM.Speed3.ToString()).ToArray();
                                FpDownLoadSpeed3.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sSpeed3.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                al = new ArrayList();
                                al.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "    " + sSpeed3.Length + "  值" + string.Join(",", sSpeed3) + "   Send");
                                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                                break;
                            case "Inch":
                                string[] sInch = listFormulaDetails.Select(FM => FM.Inching.ToString()).ToArray();
                                FpDownLoadInch.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sInch.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                al = new ArrayList();
                                al.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "    " + sInch.Length + "  值" + string.Join(",", sInch) + "   Send");
                                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                                break;
                            case "Drop":
                                string[] sDrop = listFormulaDetails.Select(FM => FM.DropDiff.ToString()).ToArray();
                                FpDownLoadDrop.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sDrop.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                al = new ArrayList();
                                al.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "    " + sDrop.Length + "  值" + string.Join(",", sDrop) + "   Send");
                                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                                break;
                            case "Overproof":
                                string[] sOverproof = listFormulaDetails.Select(FM => FM.Tolerance.ToString()).ToArray();
                                FpDownLoadOverproof.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sOverproof.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 8)).ToArray());
                                al = new ArrayList();
                                al.Add(StationName + "  " + d.IO_Address + " 长度" + d.Length + "    " + sOverproof.Length + "  值" + string.Join(",", sOverproof) + "   Send");
                                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                                break;
                        }
                    }
                }

                // The wait loop runs 30 passes of 100 ms, about 3 seconds. It ends early once all
                // acknowledgements are in, Stop is clicked or the window closes. t.Wait blocks the
                // calling thread for that time.
                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isFormula || IsStopClick || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                // On a timeout the whole method runs again on a new worker. The lists are cleared
                // and all six groups are resent, not only the unacknowledged ones.
                if (!isFormula && !IsStopClick && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFormulaDetail(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 下载配方完成信号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteSeriesDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // Handles series-write replies for all six parameter writers. It marks the entry whose
            // address equals the reply's first key, and moves on once no entry is pending.
            try
            {
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " " + pointValue[key]);
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);

                // A reply whose first key matches no entry marks nothing, but the completion check
                // below still runs.
                WeighingModel g = listFormulas.Where(ia => ia.IO_Address == pointValue.Keys.First()).FirstOrDefault();
                if (g != null)
                {
                    g.ISWeighing = true;
                }

                // Count() is also zero when listFormulas is empty, so a reply arriving before
                // entries are registered also counts as completion.
                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    isFormula = true;
                    al.Add("手动模式配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                    // After Stop, the round can still complete, but the DownLoadComplete pulse is
                    // not sent.
                    if (!IsStopClick)
                    {
                        WriteFpDownLoadCompleteON();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 下载配方完成信号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoad_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // Mixed-write counterpart used by the 24-tank machine. It follows the same
            // acknowledge-and-complete steps as the series handler.
            try
            {
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " " + pointValue[key]);
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);

                WeighingModel g = listFormulas.Where(ia => pointValue.Keys.First().Contains(ia.IO_Address)).FirstOrDefault();
                if (g != null)
                {
                    g.ISWeighing = true;
                }

                if (listFormulas.Where(iw => iw.ISWeighing == false).Count() == 0)
                {
                    isFormula = true;
                    al.Add("手动模式配方下载完成 ");
                    Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                    if (!IsStopClick)
                    {
                        WriteFpDownLoadCompleteON();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入桶号完成信号
        /// </summary>
        private void WriteFpDownLoadBucketNoComplete()
        {
            // Writes the selected tank number to the BucketNo word, then waits and retries like
            // the other writers. The reply handler starts the formula download.
            try
            {
                isDownLoadBucketNoComplete = false;
                string sTankNo = "";
                this.Dispatcher.Invoke(new Action(() =>
                {
                    sTankNo = tbTankNo.Text.Substring(tbTankNo.Text.Length - 2);
                }));

                // int.Parse drops a leading zero, so tank "07" is written as the number 7,
                // converted by Convert10To16 at width 4.
                String[] sTankNos = new String[] { int.Parse(sTankNo).ToString() };

                Device d = gg.listDevices.Where(p => p.Title == "BucketNo").FirstOrDefault();
                FpDownLoadBucketNo.WriteSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.TimerWriteSerial, d.IO_Address, sTankNos.Select(v => Common.Function.GetIns().Convert10To16(int.Parse(v), 4)).ToArray());

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isDownLoadBucketNoComplete || IsStopClick || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                // Retries only while neither a reply, a Stop nor a window close has happened.
                if (!isDownLoadBucketNoComplete && !IsStopClick && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpDownLoadBucketNoComplete(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入桶号完成信号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoadBucketNoComplete_WriteSeriesDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The flag is set first, so the waiting loop in WriteFpDownLoadBucketNoComplete
                // can end before the formula download starts here.
                isDownLoadBucketNoComplete = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " 写入桶号值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式桶号写入完成 ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                if (!IsStopClick)
                {
                    WriteFormulaDetail();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入配方下载完成（ON）
        /// </summary>
        private void WriteFpDownLoadCompleteON()
        {
            // Raises DownLoadComplete after every formula group is acknowledged. The handler holds
            // it for 3 seconds and then writes it back to 0.
            try
            {
                isDownLoadCompleteON = false;
                Device d = gg.listDevices.Where(p => p.Title == "DownLoadComplete").FirstOrDefault();
                FpDownLoadCompleteON.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "1" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isDownLoadCompleteON || IsStopClick || !IsWindowOpened)
                        {
                            return;
                        }

                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                // After the window closes, the loop stops retrying.
                if (!isDownLoadCompleteON && !IsStopClick && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpDownLoadCompleteON(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入配方下载完成（ON）返回值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoadCompleteON_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // The 3-second sleep holds the reply thread and keeps DownLoadComplete at 1 for that
            // time before the OFF write.
            try
            {
                isDownLoadCompleteON = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式配方下载完成信号 ON ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                Thread.Sleep(3000);
                // The Start path (IsSave false) passes true and uses FpDownLoadCompleteOFF, whose
                // handler continues to MeteringRun ON. The Save path uses FpDownLoadCompleteOFF1,
                // which only logs.
                WriteFpDownLoadCompleteOFF(IsSave ? false : true);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入配方下载完成（OFF）
        /// </summary>
        private void WriteFpDownLoadCompleteOFF(bool Isweigh)
        {
            // Unlike the ON writer, the wait and retry ignore IsStopClick, so DownLoadComplete is
            // driven back to 0 even after Stop.
            try
            {
                isDownLoadCompleteOFF = false;
                Device d = gg.listDevices.Where(p => p.Title == "DownLoadComplete").FirstOrDefault();
                if (Isweigh)
                {
                    FpDownLoadCompleteOFF.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });
                }
                else
                {
                    FpDownLoadCompleteOFF1.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });
                }

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isDownLoadCompleteOFF || !IsWindowOpened)
                        {
                            return;
                        }

                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isDownLoadCompleteOFF && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        // Each retry passes the same Isweigh, so it keeps the path chosen by the
                        // ON handler.
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpDownLoadCompleteOFF(Isweigh); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入配方下载完成（OFF）返回值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoadCompleteOFF_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // The acknowledgement of the OFF write is the point where the chain moves on to
            // starting the metering run.
            try
            {
                isDownLoadCompleteOFF = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " OFF 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式配方下载完成信号 OFF ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                if (!IsStopClick)
                {
                    WriteFpWeighingON();
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入配方下载完成（OFF）返回值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpDownLoadCompleteOFF1_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // Save-path OFF reply. It only records the acknowledgement, so a parameter re-download
            // during weighing leaves MeteringRun as it is.
            try
            {
                isDownLoadCompleteOFF = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " OFF 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式配方下载完成信号 OFF ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入开始称重信号(ON)
        /// </summary>
        private void WriteFpWeighingON()
        {
            // Sets MeteringRun to 1. It stays there until the tank's weighing bit falls, which
            // triggers WriteFpWeighingOFF through the MaterialWeighingSignalChange setter, or
            // until Stop writes it to 0.
            try
            {
                isWeighingON = false;
                Device d = gg.listDevices.Where(p => p.Title == "MeteringRun").FirstOrDefault();
                FpWeighingON.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "1" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isWeighingON || IsStopClick || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isWeighingON && !IsStopClick && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpWeighingON(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入开始称重信号(ON)返回值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpWeighingON_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // Only records the acknowledgement. The next step comes from the weighing-bit poll,
            // not from this reply.
            try
            {
                isWeighingON = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式计量信号 ON ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入开始称重信号(OFF)
        /// </summary>
        private void WriteFpWeighingOFF()
        {
            // Sets MeteringRun to 0. The wait and retry ignore IsStopClick, because Stop uses this
            // writer.
            try
            {
                isWeighingOFF = false;
                Device d = gg.listDevices.Where(p => p.Title == "MeteringRun").FirstOrDefault();
                FpWeighingOFF.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isWeighingOFF || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isWeighingOFF && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpWeighingOFF(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 写入开始称重信号(OFF)返回值
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="pointValue"></param>
        private void FpWeighingOFF_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            // The acknowledged OFF is what ends a weighing. IsWeighing is cleared and the formula
            // and Start buttons come back.
            try
            {
                isWeighingOFF = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " OFF 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式计量信号 OFF ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
                IsWeighing = false;
                this.Dispatcher.Invoke(new Action(() =>
                {
                    btnChooseFormula.IsEnabled = true;
                    btnStartWeighing.IsEnabled = true;
                    btnStopWeighing.IsEnabled = false;
                }));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Reads the selected tank's weight word once, waiting up to 3 seconds and retrying on a
        /// new worker. It is reached from the setter, which runs inside the measurement handlers'
        /// Dispatcher.Invoke, so the first call runs on the UI thread.
        /// </summary>
        private void GetMaterialWeight()
        {
            try
            {
                isMaterialWeighed = false;
                string sTankNo = "";
                this.Dispatcher.Invoke(new Action(() =>
                {
                    sTankNo = tbTankNo.Text.Substring(tbTankNo.Text.Length - 2);
                }));

                // The device is found in the "GetWeighing" group by a Title equal to the tank's
                // last two characters, such as "05". If no device matches, t is null and the read
                // throws, which is logged.
                var t = ds.listGroups.Where(g => g.Name == "GetWeighing").Select(g => g.listDevices).FirstOrDefault().Where(d => d.Title == sTankNo).FirstOrDefault();
                fpReadMaterialWeightValue.ReadSeriesData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Data, t.IO_Address, 1);

                Task task = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isMaterialWeighed || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    task.Start();
                    task.Wait();
                }
                finally
                {
                    if (task != null)
                        task.Dispose();
                }

                if (!isMaterialWeighed && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { GetMaterialWeight(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Only a change of value acts. A change to false reads the weight, then writes MeteringRun
        /// OFF. A change to true is only stored.
        /// </summary>
        private bool MaterialWeighingSignalChange
        {
            get
            {
                return _MaterialWeighingSignalChange;
            }
            set
            {
                if (_MaterialWeighingSignalChange != value)
                {
                    _MaterialWeighingSignalChange = value;
                    if (!value)
                    {
                        // The read is issued and waited on before MeteringRun OFF is written, so
                        // the weight is requested while metering is still ON.
                        GetMaterialWeight();
                        WriteFpWeighingOFF();
                    }
                }
            }
        }

        private void fpReadMaterialWeightValue_ReadSeriesDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // The weight is taken from the reply's first value, divided by 10 for display,
                // then passed on to be recorded.
                isMaterialWeighed = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " 原料称重抓取值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式原料称重值 抓取完成 ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                // A converted 2345 gives 234.5, which is shown and passed to WeighingComplete.
                // Zero, negative or empty values give "0".
                string sMaterialValue = pointValue[pointValue.FirstOrDefault().Key];
                if (!string.IsNullOrEmpty(sMaterialValue) && Common.Function.GetIns().Convert16To10(sMaterialValue) > 0)
                {
                    sMaterialValue = Common.Function.GetIns().Convert16To10(sMaterialValue) / 10d + "";
                }
                else
                {
                    sMaterialValue = "0";
                }

                this.Dispatcher.Invoke(new Action(() =>
                {
                    tbActualValue.Text = sMaterialValue;
                }));

                WeighingComplete(decimal.Parse(sMaterialValue));
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Writes a manual weighing record with fixed WorkOrderNo and Batch, the chosen bucket and
        /// material, and the weight divided by 1000. For example, 234.5 is stored as 0.2345. It
        /// then raises manualRefresh.
        /// </summary>
        private void WeighingComplete(decimal WeighingValue)
        {
            try
            {
                #region 更新称重完成
                WeighingRecordModel wm = new WeighingRecordModel();

                wm.WorkOrderNo = "ManualWeighed";
                wm.Batch = 1;
                wm.ChannelNo = fepm.BucketNo;
                wm.MaterialNo = fepm.MaterialNo;
                wm.WeighingValue = WeighingValue / 1000;

                // Both record writes use the same model, and a failure in either is logged to
                // File2 without showing a message.
                bWeighingRecord.AddManualRealTimeWeighingRecord(wm);

                bWeighingRecord.AddManualWeighingRecord(wm);

                if (manualRefresh != null)
                {
                    manualRefresh(null);
                }

                #endregion
            }
            catch (Exception e)
            {
                Log.GetIns().WriteErrorLog(e, Log.LogType.File2);
            }
        }

        /// <summary>
        /// While weighing, closing needs confirmation. OK clears IsWindowOpened, which stops every
        /// loop within at most one sleep period. Cancel keeps the window and all its loops running.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (IsWeighing)
            {
                if (MessageBox.Show(Application.Current.FindResource("A0056").ToString(), Application.Current.FindResource("A0057").ToString(), MessageBoxButton.OKCancel) == MessageBoxResult.OK)
                {
                    IsWindowOpened = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                IsWindowOpened = false;
            }
        }

        /// <summary>
        /// Two stop paths depend on the weighing bit at the moment of the click. In both,
        /// IsWeighing is cleared and the buttons come back without waiting for any acknowledgement.
        /// </summary>
        private void btnStopWeighing_Click(object sender, RoutedEventArgs e)
        {
            if (!IsWeighing)
                return;

            // With the weighing bit low, IsStopClick abandons any step still pending, MeteringRun
            // is written 0, then StopWeighing is pulsed. Both writes wait on the UI thread for up
            // to 3 seconds each.
            if (!_MaterialWeighingSignalChange)
            {
                IsStopClick = true;
                btnStopWeighing.IsEnabled = false;
                WriteFpWeighingOFF();
                WriteFpStopWeighingON();
            }
            else
            {
                // With the weighing bit high, only StopWeighing is pulsed. IsStopClick stays
                // false, and MeteringRun OFF is left to the setter when the bit falls.
                btnStopWeighing.IsEnabled = false;
                WriteFpStopWeighingON();
            }

            btnChooseFormula.IsEnabled = true;
            btnStartWeighing.IsEnabled = true;

            IsWeighing = false;
        }

        /// <summary>
        /// Sets StopWeighing to 1, waits and retries until acknowledged or closed. The
        /// acknowledgement handler then writes it back to 0.
        /// </summary>
        private void WriteFpStopWeighingON()
        {
            try
            {
                isStopWeighingON = false;
                Device d = gg.listDevices.Where(p => p.Title == "StopWeighing").FirstOrDefault();
                FpStopWeighingON.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "1" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isStopWeighingON || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isStopWeighingON && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpStopWeighingON(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Writes the OFF straight after the ON is acknowledged, with no hold time, so StopWeighing
        /// is a short pulse.
        /// </summary>
        private void FpStopWeighingON_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isStopWeighingON = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式终止信号 ON ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
                WriteFpStopWeighingOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Clears StopWeighing. Its retry keeps trying until acknowledged or the window closes.
        /// </summary>
        private void WriteFpStopWeighingOFF()
        {
            try
            {
                isStopWeighingOFF = false;
                Device d = gg.listDevices.Where(p => p.Title == "StopWeighing").FirstOrDefault();
                FpStopWeighingOFF.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isStopWeighingOFF || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isStopWeighingOFF && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpStopWeighingOFF(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpStopWeighingOFF_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isStopWeighingOFF = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " OFF 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("手动模式终止信号 OFF ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Resolves the four handshake devices by Title and polls them once a second on a task
        /// until the window closes. Each reply is turned into property assignments by
        /// FpScaleCheckRealTimeValue_ReadMixedDataComplete.
        /// </summary>
        private void ScaleCheckRealTimeValue()
        {
            try
            {
                dHandshakeStart = gg.listDevices.Where(d => d.Title == "BucketWeightUploadStart").FirstOrDefault();
                dHandshakeRequest = gg.listDevices.Where(d => d.Title == "BucketWeightUploadRequest").FirstOrDefault();
                dHandshakeReceive = gg.listDevices.Where(d => d.Title == "BucketWeightUploadReceive").FirstOrDefault();
                dHandshakeComplete = gg.listDevices.Where(d => d.Title == "BucketWeightUploadComplete").FirstOrDefault();

                // If any handshake Title is missing from gg, its device is null and this line
                // throws. The poll then never starts, and the error is only logged.
                ltScaleCheckRealTimeRead.Add(dHandshakeStart.IO_Address);
                ltScaleCheckRealTimeRead.Add(dHandshakeRequest.IO_Address);
                ltScaleCheckRealTimeRead.Add(dHandshakeReceive.IO_Address);
                ltScaleCheckRealTimeRead.Add(dHandshakeComplete.IO_Address);

                Task t = new Task(() =>
                {
                    while (IsWindowOpened)
                    {
                        FpScaleCheckRealTimeValue.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Character, ltScaleCheckRealTimeRead.ToArray());
                        Thread.Sleep(1000);
                    }
                });
                t.Start();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Matches each reply address to a gg device and routes it by Title. Only the exact string
        /// "1" counts as true.
        /// </summary>
        private void FpScaleCheckRealTimeValue_ReadMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                foreach (var IO_Address in pointValue.Keys)
                {
                    Device d = gg.listDevices.Where(tt => tt.IO_Address == IO_Address).FirstOrDefault();
                    if (d != null)
                    {
                        switch (d.Title)
                        {
                            case "BucketWeightUploadStart":
                                BucketWeightUploadStartSignal = pointValue[IO_Address].ToString() == "1" ? true : false;
                                break;
                            case "BucketWeightUploadRequest":
                                BucketWeightUploadRequestSignal = pointValue[IO_Address].ToString() == "1" ? true : false;
                                break;
                            case "BucketWeightUploadReceive":
                                BucketWeightUploadReceiveSignal = pointValue[IO_Address].ToString() == "1" ? true : false;
                                break;
                            case "BucketWeightUploadComplete":
                                BucketWeightUploadCompleteSignal = pointValue[IO_Address].ToString() == "1" ? true : false;
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Start and Request must both be true. Whichever turns true second triggers one handshake
        /// ON write, which runs on the poll's reply thread.
        /// </summary>
        public Boolean BucketWeightUploadStartSignal
        {
            get
            {
                return _BucketWeightUploadStartSignal;
            }
            set
            {
                if (_BucketWeightUploadStartSignal != value)
                {
                    _BucketWeightUploadStartSignal = value;
                    // Together with the Request setter, this fires only on a rising edge. While
                    // both bits stay high, no second round starts.
                    if (value && _BucketWeightUploadRequestSignal) //端子台信号接收
                    {
                        ScaleCheckHandshakeONWrite();
                    }
                }
            }
        }

        public Boolean BucketWeightUploadRequestSignal
        {
            get
            {
                return _BucketWeightUploadRequestSignal;
            }
            set
            {
                if (_BucketWeightUploadRequestSignal != value)
                {
                    _BucketWeightUploadRequestSignal = value;
                    if (value && _BucketWeightUploadStartSignal) //端子台信号接收
                    {
                        ScaleCheckHandshakeONWrite();
                    }
                }
            }
        }

        /// <summary>
        /// Receive and Complete are polled and stored, but their setters start nothing.
        /// </summary>
        public Boolean BucketWeightUploadReceiveSignal
        {
            get
            {
                return _BucketWeightUploadReceiveSignal;
            }
            set
            {
                if (_BucketWeightUploadReceiveSignal != value)
                {
                    _BucketWeightUploadReceiveSignal = value;
                    if (value)
                    {
                    }
                }
            }
        }

        public Boolean BucketWeightUploadCompleteSignal
        {
            get
            {
                return _BucketWeightUploadCompleteSignal;
            }
            set
            {
                if (_BucketWeightUploadCompleteSignal != value)
                {
                    _BucketWeightUploadCompleteSignal = value;
                    if (value)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Checks the target weight and tolerance before the weighing check. It then resets the
        /// results, records the start time and pulses ScaleCheckRun. After that, each Start and
        /// Request pair from the PLC produces one result row.
        /// </summary>
        private void btnScaleCheckStart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!decimal.TryParse(tbBucketWeight.Text, out dBucketSetWeight))
                {
                    MessageBox.Show(Application.Current.FindResource("A0059").ToString());
                    tbBucketWeight.Focus();
                    tbBucketWeight.SelectAll();
                    return;
                }

                if (!decimal.TryParse(tbBucketTolerance.Text, out dBucketTolerance))
                {
                    MessageBox.Show(Application.Current.FindResource("A0060").ToString());
                    tbBucketTolerance.Focus();
                    tbBucketTolerance.SelectAll();
                    return;
                }

                if (IsWeighing)
                {
                    MessageBox.Show(Application.Current.FindResource("A0054").ToString());
                    return;
                }

                // A second click during a check is ignored without a message.
                if (IsScaleChecking) return;

                IsScaleChecking = true;
                btnScaleCheckStart.IsEnabled = false;
                ListScaleRealWeightNotify.Clear();

                ScaleCheckStartTime = DateTime.Now;

                tbCheckResult.Text = "";
                WriteFpScaleCheckON();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 读取秤位
        /// </summary>
        private void ReadScaleNo()
        {
            // Reads the ScaleNo word for this handshake round. The reply handler stores it and
            // starts the weight read.
            try
            {
                isReadScaleNo = false;
                dScaleNo = gg.listDevices.Where(d => d.Title == "ScaleNo").FirstOrDefault();
                FpReadScaleNo.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Character, new string[] { dScaleNo.IO_Address });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isReadScaleNo || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isReadScaleNo && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { ReadScaleNo(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpReadScaleNo_ReadMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isReadScaleNo = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("读取秤位成功");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                foreach (String key in pointValue.Keys)
                {
                    Device d = gg.listDevices.Where(tt => tt.IO_Address == key).FirstOrDefault();
                    if (d != null)
                    {
                        switch (d.Title)
                        {
                            case "ScaleNo":
                                // The converted word becomes CurrentScaleNum, which labels the
                                // result row and selects the weight address.
                                CurrentScaleNum = int.Parse(Common.Function.GetIns().Convert16To10(pointValue[key]).ToString());
                                break;
                        }
                    }
                }

                ReadScaleWeight();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// 读取桶位重量
        /// </summary>
        private void ReadScaleWeight()
        {
            // Reads the presented scale's weight word, using the same two-words-per-scale layout
            // as the live display.
            try
            {
                isReadScaleWeight = false;
                ScaleWeightAddress = gRealTimeWeighing.listDevices.Where(d => d.Title == "ScaleValue").FirstOrDefault().IO_Address;

                int x = CurrentScaleNum - 1;
                // For scale 3, the numeric part of the ScaleValue address is offset by 2 × (3 - 1)
                // = 4. CurrentScaleNum 0 would give an offset of -2.
                ScaleWeightAddress = ScaleWeightAddress.Substring(0, 3) + (int.Parse(ScaleWeightAddress.Substring(3)) + 2 * x).ToString();
                FpReadScaleWeight.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Character, new string[] { ScaleWeightAddress });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isReadScaleWeight || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isReadScaleWeight && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { ReadScaleWeight(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpReadScaleWeight_ReadMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // Looks up the reply under the exact ScaleWeightAddress worked out before the
                // read.
                isReadScaleWeight = true;
                ArrayList al = new ArrayList();

                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("读取桶重成功");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                String sRealWeight;
                if (pointValue.Keys.Contains(ScaleWeightAddress) && Common.Function.GetIns().Convert16To10(pointValue[ScaleWeightAddress]) > 0)
                {
                    // A converted 105 gives 10.5 as the real weight. Zero, a negative value, a
                    // missing key or a failed parse all record 0.
                    sRealWeight = Common.Function.GetIns().Convert16To10(pointValue[ScaleWeightAddress]) / 10d + "";
                    if (!decimal.TryParse(sRealWeight, out dBucketRealWeight))
                    {
                        dBucketRealWeight = 0;
                    }
                }
                else
                {
                    dBucketRealWeight = 0;
                }

                RecordData();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Judges one scale result, adds it to the list and saves it. It finishes the check when
        /// ScaleNum results are in, then releases the handshake bits. The catch path also releases
        /// them.
        /// </summary>
        private void RecordData()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                    {
                        bool isNG = false;

                        // Bounds are inclusive. With target 10 and tolerance 0.5, 10.5 passes and
                        // 10.6 is NG. An NG result immediately stores false through ConfigJudge.
                        if (dBucketRealWeight < dBucketSetWeight - dBucketTolerance || dBucketRealWeight > dBucketSetWeight + dBucketTolerance)
                        {
                            isNG = true;
                            tbCheckResult.Text = Application.Current.FindResource("ScaleCheckNG").ToString();
                            tbCheckResult.Foreground = new SolidColorBrush(Colors.Red);
                            ConfigJudge.SaveEmptyBucketCheckScaleMode(false);
                        }

                        ScaleCheckEndTime = DateTime.Now;
                        ScaleCheckModel scm = new ScaleCheckModel() { ScaleNo = CurrentScaleNum.ToString(), Tolerance = dBucketTolerance.ToString(), StandardValue = dBucketSetWeight.ToString(), RealValue = dBucketRealWeight.ToString(), StartTime = ScaleCheckStartTime, EndTime = ScaleCheckEndTime };
                        ListScaleRealWeightNotify.Add(new ScaleRealWeightNotify { ScaleNO = CurrentScaleNum.ToString(), RealWeight = dBucketRealWeight.ToString(), IsError = isNG });

                        // Only the result that brings the count to exactly ScaleNum ends the check
                        // and saves with the end-time update. OK is stored only if no row in the
                        // list is NG.
                        if (ListScaleRealWeightNotify.Count == ScaleNum)
                        {
                            IsScaleChecking = false;
                            btnScaleCheckStart.IsEnabled = true;
                            SaveScaleCheckDataToDB(scm, true);
                            if (ListScaleRealWeightNotify.Where(s => s.IsError == true).Count() == 0)
                            {
                                tbCheckResult.Text = Application.Current.FindResource("ScaleCheckOK").ToString();
                                tbCheckResult.Foreground = new SolidColorBrush(Colors.Blue);
                                ConfigJudge.SaveEmptyBucketCheckScaleMode(true);
                            }
                        }
                        else
                        {
                            SaveScaleCheckDataToDB(scm, false);
                        }
                    }));

                // Writing Receive and Complete back to 0 ends this round, so the next Start and
                // Request rising edge can start another.
                ScaleCheckHandshakeOFFWrite();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
                MessageBox.Show(ex.Message);
                ScaleCheckHandshakeOFFWrite();
            }
        }

        /// <summary>
        /// Save failures are logged and shown, but they do not stop the handshake OFF write that
        /// follows in RecordData.
        /// </summary>
        private void SaveScaleCheckDataToDB(ScaleCheckModel scm, bool IsUpdateEndTime)
        {
            try
            {
                bWeighingRecord.SaveScaleCheckDataToDB(scm, IsUpdateEndTime);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Sets Receive and Complete to 1 in one write. Its acknowledgement starts ReadScaleNo.
        /// </summary>
        private void ScaleCheckHandshakeONWrite()
        {
            try
            {
                isScaleCheckHandshakeON = false;
                FpScaleCheckHandshakeONWrite.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { dHandshakeReceive.IO_Address, "1" }, { dHandshakeComplete.IO_Address, "1" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isScaleCheckHandshakeON || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isScaleCheckHandshakeON && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { ScaleCheckHandshakeONWrite(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpScaleCheckHandshakeONWrite_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isScaleCheckHandshakeON = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("复秤 PC回应交握信号 ON ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);

                ReadScaleNo();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Clears Receive and Complete in one write. It waits and retries like the ON writer.
        /// </summary>
        private void ScaleCheckHandshakeOFFWrite()
        {
            try
            {
                isScaleCheckHandshakeOFF = false;
                FpScaleCheckHandshakeOFFWrite.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { dHandshakeReceive.IO_Address, "0" }, { dHandshakeComplete.IO_Address, "0" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isScaleCheckHandshakeOFF || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isScaleCheckHandshakeOFF && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { ScaleCheckHandshakeOFFWrite(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpScaleCheckHandshakeOFFWrite_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isScaleCheckHandshakeOFF = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " OFF 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("复秤 PC回应交握信号 OFF ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Sets ScaleCheckRun to 1. The acknowledgement handler holds it 2 seconds, then writes it
        /// back to 0.
        /// </summary>
        private void WriteFpScaleCheckON()
        {
            try
            {
                isScaleCheckON = false;
                Device d = gg.listDevices.Where(p => p.Title == "ScaleCheckRun").FirstOrDefault();
                FpScaleCheckON.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "1" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isScaleCheckON || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isScaleCheckON && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpScaleCheckON(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpScaleCheckON_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isScaleCheckON = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " ON 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("复秤启动信号 ON ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
                // The sleep runs on the reply thread and sets how long ScaleCheckRun stays at 1.
                System.Threading.Thread.Sleep(2000);

                WriteFpScaleCheckOFF();
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Clears ScaleCheckRun. It is called after the 2-second hold and once at window load.
        /// </summary>
        private void WriteFpScaleCheckOFF()
        {
            try
            {
                isScaleCheckOFF = false;
                Device d = gg.listDevices.Where(p => p.Title == "ScaleCheckRun").FirstOrDefault();
                FpScaleCheckOFF.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.LightRelay, new string[,] { { d.IO_Address, "0" } });

                Task t = new Task(() =>
                {
                    int i = 0;
                    while (i < 3000 / 100)
                    {
                        if (isScaleCheckOFF || !IsWindowOpened)
                        {
                            return;
                        }
                        Thread.Sleep(100);
                        i++;
                    }
                });

                try
                {
                    t.Start();
                    t.Wait();
                }
                finally
                {
                    if (t != null)
                        t.Dispose();
                }

                if (!isScaleCheckOFF && IsWindowOpened)
                {
                    BackgroundWorker b = new BackgroundWorker();
                    try
                    {
                        b.DoWork += delegate(object send, DoWorkEventArgs args) { WriteFpScaleCheckOFF(); };
                        b.RunWorkerCompleted += delegate(object send, RunWorkerCompletedEventArgs args)
                        {
                            b.Dispose();
                        };
                        b.RunWorkerAsync();
                    }
                    finally
                    {
                        if (b != null)
                            b.Dispose();
                    }
                }
                else
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        private void FpScaleCheckOFF_WriteMixedDataComplete(Object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                isScaleCheckOFF = true;
                ArrayList al = new ArrayList();
                foreach (String key in pointValue.Keys)
                {
                    al.Add(StationName + "  " + key + " OFF 返回值 " + Common.Function.GetIns().Convert16To10(pointValue[key]));
                }

                Log.GetIns().WriteReadmeLog(al, Log.LogType.Receive);
                al.Add("复秤启动信号 OFF ");
                Log.GetIns().WriteReadmeLog(al, Log.LogType.File5);
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex, Log.LogType.Code);
            }
        }

        /// <summary>
        /// Public reset of the scale-check display. It goes through the dispatcher, so it can be
        /// called from any thread. It does not touch IsScaleChecking or the Start button.
        /// </summary>
        public void PCRest()
        {
            try
            {
                this.Dispatcher.Invoke(new Action(() =>
                {
                    ListScaleRealWeightNotify.Clear();
                    tbCheckResult.Text = "";
                }));
            }

            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
