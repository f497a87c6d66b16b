/*
 * Holds the shared state and the outward events for one part of the partial Scale class. The
 * fields are device-channel subscriptions (ISubGroup), PC and PLC handshake objects, Dountdown
 * instances, two System.Timers.Timer instances and two formula lists. The events are the class's
 * outward notifications: real-time values, completed measurements, and finished handshake or
 * control steps. No members here assign the fields or raise the events, so a maintainer has to
 * find where they are set before relying on them.
 */
using DriverServiceEx;
using DriverServiceEx.Device;
using DriverServiceEx.Handshake;
using Melvirix.MicroScale.Business.CustomModel;
using System.Collections.Generic;
using SystemSetting = ElmeRen.MicroScale.Business.Common.SystemManage.SystemClass.SystemSetting;
using FormulaDetailModel = ElmeRen.MicroScale.Business.CustomModel.FormulaDetailModel;
using FormulaSetCompleteModel = ElmeRen.MicroScale.Business.CustomModel.FormulaSetCompleteModel;
namespace Melvirix.MicroScale.Business.CustomScale
{
	internal partial class Scale
	{
		/// <summary>
		/// The field has the same name as its type, ISubServer. Inside the class, that name can
		/// therefore refer to either the field or the type.
		/// </summary>
		private ISubServer ISubServer;

		private Channel<Group<Item>> IDeviceChannel;

		private Group<Item> GroupState;

		private ISubGroup ISubGroupState;

		private IPCRequestHandshake IPCRequestHandshakeSystemRun;

		/// <summary>
		/// This handshake is public, unlike the PC handshakes, so code outside the class can read
		/// or replace it.
		/// </summary>
		public IPLCRepuestHandshake IPLCRepuestHandshakeFormula;

		private List<FormulaSetCompleteModel> listSetFormula;

		private Group<Item> FormulaGroup;

		private Dountdown DountdownFormula;

		private ISubGroup ISubGroupFormula;

		public IPLCRepuestHandshake IPLCRepuestHandshakeDataUpload;

		private Dountdown DountdownBucketWeighing;

		private ISubGroup ISubGroupBucketWeighing;

		private Dountdown DountdownNextMeasuringFlag;

		private ISubGroup ISubGroupNextMeasuringFlag;

		/// <summary>
		/// An array rather than a single subscription, so it holds any number of groups. It stays
		/// null until it is assigned.
		/// </summary>
		private ISubGroup[] ISubGroupConduitWeighing;

		private IPCRequestHandshake IPCRequestHandshakeSystemReset;

		private Dountdown DountdownPCControlReset;

		private ISubGroup ISubGroupPCControlReset;

		private ISubGroup ISubGroupPause;

		private ISubGroup ISubGroupAuto_Manual;

		private ISubGroup ISubGroupVibrationOpen;

		private ISubGroup ISubGroupVibrationClose;

		private ISubGroup ISubGroupMeasuringTimeout;

		private ISubGroup ISubGroupOtherSystemParameter;

		private ISubGroup ISubGroupMachineType;

		private ISubGroup ISubGroupBlankingWay;

		private Dountdown DountdownBlankingWay;

		private ISubGroup ISubGroupEmptyMachine;

		private ISubGroup ISubGroupPCAlarm;

		private ISubGroup ISubGroupAlarm;

		private ISubGroup ISubGroupControlPoint;

		private ISubGroup ISubGroupScaleRealValue;

		private ISubGroup ISubGroupMeasuringFlag;

		private ISubGroup ISubGroupMeasuringSpeed;

		private ISubGroup ISubGroupInchPE;

		private ISubGroup ISubGroupBarcodeCodeScanning;

		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread unless SynchronizingObject is
		/// set. Handlers must therefore not assume they run on the thread that started the timer.
		/// </summary>
		private System.Timers.Timer ScanBarcodeOKTimer;

		private System.Timers.Timer BucketNOTimer;

		private ISubGroup ISubGroupManualMeasuringSignal;

		private ISubGroup ISubGroupManualMeasuringFlow;

		private IPLCRepuestHandshake IPLCRepuestHandshakeEmptyBucketCheckScale;

		private Dountdown DountdownEmptyBucketCheckScale;

		private Dountdown DountdownEmptyBucketCheckScaleNo;

		private ISubGroup ISubGroupEmptyBucketScaleNo;

		private ISubGroup ISubGroupAutoCheckScale;

		private IPLCRepuestHandshake IPLCRepuestHandshakeAutoCheckScale;

		private Dountdown DountdownAutoCheckScale;

		private Dountdown DountdownAutoCheckScaleNo;

		/// <summary>
		/// Protected, so types derived from Scale can read or replace the settings.
		/// </summary>
		protected SystemSetting systemSetting;

		/// <summary>
		/// A field-like event is null while nothing is subscribed, so any code raising it must
		/// check for null first.
		/// </summary>
		public event RealTimeValueEventArgs EConnectionRealTime;

		public event RealTimeValueEventArgs EMeasuringSignalsRealTime;

		public event RealTimeValueEventArgs EAlarmRealTime;

		public event DicDoubleEventArgs ETankMeasuringComplete;

		public event DicBucketDoubleEventArgs ETankInchComplete;

		public event DicDoubleEventArgs EScaleRealValue;

		public event DicDoubleEventArgs ESpeedRealValue;

		public event RealTimeValueEventArgs EControlRealValue;

		public event DeviceActionEventArgs ESystemRunCompete;

		public event DeviceActionEventArgs EControlResetCompete;

		public event DeviceActionEventArgs ESystemRestartCompete;

		public event DeviceActionEventArgs EWriteNextFlagCompete;

		public event DeviceActionEventArgs EPCFormulaHandShakeOnComplete;

		public event DeviceActionParamEventArgs EPCFormulaWriteComplete;

		public event DeviceActionEventArgs EPCFormulaHandShakeOffComplete;

		public event DeviceActionEventArgs EPCDataUploadHandShakeOnComplete;

		public event DicDoubleEventArgs EPCDataUploadComplete;

		public event DeviceActionEventArgs EPCDataUploadHandShakeOffComplete;

		public event DeviceActionEventArgs EPCCheckScaleHandShakeOnComplete;

		private List<FormulaDetailModel> listBucketFormulas;

	}
}
