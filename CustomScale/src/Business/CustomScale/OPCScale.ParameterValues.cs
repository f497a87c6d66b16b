/*
 * Moves scale settings between the application and OPC groups, with one group for each setting
 * type. Save methods copy the caller's values into the group items whose ClientHandle matches.
 * Doubles are first scaled to whole numbers by each item's DecimalDigit. Each save then writes the
 * group's whole item list asynchronously, while GetParameter starts an asynchronous read of a
 * whole group. Results arrive later through per-group completion handlers, which log the outcome
 * and raise SaveParameterComplete or GetDoubleParameterComplete with the setting type. The groups
 * are created on background workers by the InitLoad methods, so a group must exist before it is
 * saved or read; until then, any access throws inside a try and is only logged.
 */
using CustomScale.Business.Common.SystemManage;
using CustomScale.Business.Common.SystemManage.SystemEnum;
using DeviceServiceEx;
using DeviceServiceEx.Device;
using DeviceServiceEx.NetWork;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace CustomScale.Business.CustomScale
{
	public partial class OPCScale
	{
		/// <summary>
		/// Writes on/off settings for MachineType, BucketType or EmptyMachine; any other setting
		/// type falls through the switch and does nothing. Keys of dicValue are ClientHandles, and
		/// a key that matches no item is ignored silently. A group item missing from dicValue keeps
		/// the Value it already held but is still sent, because the whole ListItems is written. A
		/// null dictionary or an uncreated group throws inside the try and is only logged, so the
		/// caller gets no return signal.
		/// </summary>
		public void SaveBoolenParameter(global::CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, bool> dicValue)
		{
			try
			{
				int clientHandle;
				Item var;
				switch (systemSettingType)
				{
					case SystemSettingTypeEnum.MachineType:
						// Each key triggers a linear scan of the group's items, so the cost is
						// keys times items.
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupMachineType.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									// True becomes the string "1" and false becomes "0"; for
									// example, {5: true, 7: false} sets item 5 to "1" and item 7
									// to "0". The break stops at the first match, so if two items
									// shared a ClientHandle only the first would change.
									var.Value = dicValue[clientHandle] ? "1" : "0";
									break;
								}
							}
						}

						// A fresh ArrayList is built for each message because arrLog is a field
						// that every other log call in this class also reassigns.
						arrLog = new ArrayList();
						arrLog.Add("写入机台类型开始");
						// The log target is the channel Name concatenated with its LineNo as one
						// string.
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						// Every item of the group is sent, not only the changed ones, and the call
						// returns before the device answers. The end marker logged next therefore
						// records when the request was issued, not when it finished.
						this.IOPCGroupMachineType.AsyncWrite(this.IOPCGroupMachineType.DeviceGroup.ListItems.ToArray(), this.IOPCGroupMachineType.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入机台类型结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
					// The BucketType setting maps to the IOPCGroupBlankingWay group; the matching
					// and "1"/"0" encoding are the same as for MachineType.
					case SystemSettingTypeEnum.BucketType:
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupBlankingWay.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									var.Value = dicValue[clientHandle] ? "1" : "0";
									break;
								}
							}
						}

						arrLog = new ArrayList();
						arrLog.Add("写入桶下料方式开始");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						this.IOPCGroupBlankingWay.AsyncWrite(this.IOPCGroupBlankingWay.DeviceGroup.ListItems.ToArray(), this.IOPCGroupBlankingWay.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入桶下料方式结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
					// The matching and encoding are the same as above, on the EmptyMachine group.
					case SystemSettingTypeEnum.EmptyMachine:
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupEmptyMachine.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									var.Value = dicValue[clientHandle] ? "1" : "0";
									break;
								}
							}
						}

						arrLog = new ArrayList();
						arrLog.Add("写入空桶试机开始");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						this.IOPCGroupEmptyMachine.AsyncWrite(this.IOPCGroupEmptyMachine.DeviceGroup.ListItems.ToArray(), this.IOPCGroupEmptyMachine.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入空桶试机结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
				}
			}
			catch (Exception EE)
			{
				// If the failure happens after some items were updated, those new Values stay in
				// the group's items without being sent. A later save of the same type then sends
				// them along with its own changes.
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Writes numeric settings for VibrationOpen, VibrationClose, MeasuringTimeout or
		/// OtherSystemParameter; any other setting type does nothing. Keys are ClientHandles and
		/// are matched as in SaveBoolenParameter, and the whole group is written afterwards.
		/// </summary>
		public void SaveDoubleParameter(global::CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum systemSettingType, Dictionary<int, double> dicValue)
		{
			try
			{
				int clientHandle;
				Item var;
				switch (systemSettingType)
				{
					case SystemSettingTypeEnum.VibrationOpen:
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupVibrationOpen.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									var.Value = dicValue[clientHandle];
									// The value is scaled by 10^DecimalDigit and floored in
									// decimal, so it is stored as a whole number. For example,
									// 1.257 with DecimalDigit 2 becomes 125.7 and then 125, so
									// digits are truncated rather than rounded. A negative value
									// such as -1.25 with DecimalDigit 1 becomes -12.5 and then
									// -13, because Floor rounds toward negative infinity. Using
									// decimal matters for inputs like 0.29: in double, 0.29 * 100
									// is 28.999999999999996, which would floor to 28, while
									// decimal yields exactly 29.
									var.Value = (double)Math.Floor((decimal)dicValue[clientHandle] * (decimal)Math.Pow(10, var.DecimalDigit));
									break;
								}
							}
						}

						arrLog = new ArrayList();
						arrLog.Add("写入气锤振动开时间开始");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						// NaN, infinity or a value outside the decimal range makes the casts above
						// throw OverflowException. The catch below then skips this write entirely.
						this.IOPCGroupVibrationOpen.AsyncWrite(this.IOPCGroupVibrationOpen.DeviceGroup.ListItems.ToArray(), this.IOPCGroupVibrationOpen.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入气锤振动开时间结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
					// Same scaling and whole-group write as VibrationOpen, on the VibrationClose
					// group.
					case SystemSettingTypeEnum.VibrationClose:
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupVibrationClose.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									var.Value = dicValue[clientHandle];
									var.Value = (double)Math.Floor((decimal)dicValue[clientHandle] * (decimal)Math.Pow(10, var.DecimalDigit));
									break;
								}
							}
						}

						arrLog = new ArrayList();
						arrLog.Add("写入气锤振动关时间开始");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						this.IOPCGroupVibrationClose.AsyncWrite(this.IOPCGroupVibrationClose.DeviceGroup.ListItems.ToArray(), this.IOPCGroupVibrationClose.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入气锤振动关时间结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
					// Same scaling and whole-group write, on the MeasuringTimeout group.
					case SystemSettingTypeEnum.MeasuringTimeout:
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupMeasuringTimeout.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									var.Value = dicValue[clientHandle];
									var.Value = (double)Math.Floor((decimal)dicValue[clientHandle] * (decimal)Math.Pow(10, var.DecimalDigit));
									break;
								}
							}
						}

						arrLog = new ArrayList();
						arrLog.Add("写入桶计量超时时间开始");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						this.IOPCGroupMeasuringTimeout.AsyncWrite(this.IOPCGroupMeasuringTimeout.DeviceGroup.ListItems.ToArray(), this.IOPCGroupMeasuringTimeout.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入桶计量超时时间结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
					// Same scaling and whole-group write, on the OtherSystemParameter group.
					case SystemSettingTypeEnum.OtherSystemParameter:
						foreach (int iKey in dicValue.Keys)
						{
							clientHandle = iKey;
							foreach (Item VarItem in this.IOPCGroupOtherSystemParameter.DeviceGroup.ListItems)
							{
								var = VarItem;
								if (clientHandle == var.ClientHandle)
								{
									var.Value = dicValue[clientHandle];
									var.Value = (double)Math.Floor((decimal)dicValue[clientHandle] * (decimal)Math.Pow(10, var.DecimalDigit));
									break;
								}
							}
						}

						arrLog = new ArrayList();
						arrLog.Add("写入其他参数开始");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						this.IOPCGroupOtherSystemParameter.AsyncWrite(this.IOPCGroupOtherSystemParameter.DeviceGroup.ListItems.ToArray(), this.IOPCGroupOtherSystemParameter.DeviceGroup.TransactionID);
						arrLog = new ArrayList();
						arrLog.Add("写入其他参数结束");
						global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
						break;
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Requests a fresh read of the group selected by systemSettingType. Passing null as the
		/// item list, rather than a specific subset, requests the group's whole item set. Results
		/// come back through the group's AsyncReadComplete handler, which reports to GetDoubleParameterComplete. Nothing
		/// is returned from this method.
		/// </summary>
		public void GetParameter(global::CustomScale.Business.Common.SystemManage.SystemEnum.SystemSettingTypeEnum systemSettingType)
		{
			try
			{
				switch (systemSettingType)
				{
					// Both the defualt member and any type not listed here fall through without a
					// read, and nothing is logged.
					case SystemSettingTypeEnum.defualt:
						break;
					case SystemSettingTypeEnum.VibrationOpen:
						this.IOPCGroupVibrationOpen.AsyncRead(null, this.IOPCGroupVibrationOpen.DeviceGroup.TransactionID);
						break;
					case SystemSettingTypeEnum.VibrationClose:
						this.IOPCGroupVibrationClose.AsyncRead(null, this.IOPCGroupVibrationClose.DeviceGroup.TransactionID);
						break;
					case SystemSettingTypeEnum.MeasuringTimeout:
						this.IOPCGroupMeasuringTimeout.AsyncRead(null, this.IOPCGroupMeasuringTimeout.DeviceGroup.TransactionID);
						break;
					case SystemSettingTypeEnum.OtherSystemParameter:
						this.IOPCGroupOtherSystemParameter.AsyncRead(null, this.IOPCGroupOtherSystemParameter.DeviceGroup.TransactionID);
						break;
					// The on/off groups are read the same way; the BucketType setting maps to
					// IOPCGroupBlankingWay, matching the save path.
					case SystemSettingTypeEnum.MachineType:
						this.IOPCGroupMachineType.AsyncRead(null, this.IOPCGroupMachineType.DeviceGroup.TransactionID);
						break;
					case SystemSettingTypeEnum.BucketType:
						this.IOPCGroupBlankingWay.AsyncRead(null, this.IOPCGroupBlankingWay.DeviceGroup.TransactionID);
						break;
					case SystemSettingTypeEnum.EmptyMachine:
						this.IOPCGroupEmptyMachine.AsyncRead(null, this.IOPCGroupEmptyMachine.DeviceGroup.TransactionID);
						break;
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Creates the VibrationOpen group on a BackgroundWorker and then attaches its write- and
		/// read-complete handlers. The method returns before DoWork runs, so IOPCGroupVibrationOpen
		/// keeps its previous value until the worker finishes. Saving or reading this type before
		/// then throws and is only logged.
		/// </summary>
		private void InitLoadVibrationOpen()
		{
			try
			{
				using (BackgroundWorker bw_ImageSetting = new BackgroundWorker())
				{
					bw_ImageSetting.DoWork += delegate(object send, DoWorkEventArgs args)
					{
						try
						{
							// If CreateGroup throws, the field is not assigned and neither handler
							// is attached. The error is logged here and never reaches the caller
							// of InitLoadVibrationOpen.
							this.IOPCGroupVibrationOpen = this.IOPCServer.CreateGroup(this.IDeviceChannel, "VibrationOpen", null);
							// The handlers are attached to the group object just created, so a
							// later CreateGroup call that replaces the field would need its own
							// subscriptions.
							this.IOPCGroupVibrationOpen.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(this.IOPCGroupVibrationOpen_AsyncWriteComplete);
							this.IOPCGroupVibrationOpen.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(this.IOPCGroupVibrationOpen_AsyncReadComplete);
						}
						catch (Exception EE)
						{
							global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
						}
					};

					bw_ImageSetting.RunWorkerCompleted += delegate
					{
					};

					// RunWorkerAsync queues DoWork on a thread-pool thread and returns at once.
					// The using block then disposes the worker object while the queued work still
					// goes ahead.
					bw_ImageSetting.RunWorkerAsync();
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Turns a completed read into engineering values keyed by ClientHandle and passes them to
		/// GetDoubleParameterComplete, together with the setting type.
		/// </summary>
		private void IOPCGroupVibrationOpen_AsyncReadComplete(Item[] ItemValues, object requestHandle)
		{
			try
			{
				// A single item with ResultID false, or with Quality "bad" in any letter case,
				// fails the whole batch, and then nothing is raised. Quality is checked only for
				// items whose ResultID is true. A null array takes the failure branch, while an
				// empty array passes and raises an empty dictionary.
				if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
				{
					arrLog = new ArrayList();
					arrLog.Add("获取气锤振动开时间成功");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
					Dictionary<int, double> dicValue = new Dictionary<int, double>();
					foreach (Item ivvValue in ItemValues)
					{
						// When two items share a ClientHandle, the first item's value is kept and
						// later ones are dropped, so Add never throws on duplicates.
						if (!dicValue.ContainsKey(ivvValue.ClientHandle))
						{
							// This reverses the save scaling: DecimalValue 125 with DecimalDigit 2
							// becomes 125 / 100 = 1.25.
							dicValue.Add(ivvValue.ClientHandle, ivvValue.DecimalValue / Math.Pow(10, ivvValue.DecimalDigit));
						}
					}
					// An exception thrown by a subscriber is caught below and written as an error,
					// not logged as a failed read.
					if (this.GetDoubleParameterComplete != null)
					{
						this.GetDoubleParameterComplete(SystemSettingTypeEnum.VibrationOpen, dicValue);
					}
				}
				else
				{
					arrLog = new ArrayList();
					arrLog.Add("获取气锤振动开时间失败");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Confirms a completed write. Success and failure are both logged, but only success is
		/// reported to SaveParameterComplete.
		/// </summary>
		private void IOPCGroupVibrationOpen_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
		{
			try
			{
				// The write counts as successful only when no item reports ResultID false, and
				// only then is the save reported back through SaveParameterComplete. An empty array also counts as
				// success.
				if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
				{
					arrLog = new ArrayList();
					arrLog.Add("保存气锤振动开时间 成功");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
					if (this.SaveParameterComplete != null)
					{
						this.SaveParameterComplete(SystemSettingTypeEnum.VibrationOpen);
					}
				}
				else
				{
					arrLog = new ArrayList();
					arrLog.Add("保存气锤振动开时间 失败");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Same setup as InitLoadVibrationOpen, for the VibrationClose group and its two handlers.
		/// The field stays unset until the worker has run.
		/// </summary>
		private void InitLoadVibrationClose()
		{
			try
			{
				using (BackgroundWorker bw_ImageSetting = new BackgroundWorker())
				{
					bw_ImageSetting.DoWork += delegate(object send, DoWorkEventArgs args)
					{
						try
						{
							this.IOPCGroupVibrationClose = this.IOPCServer.CreateGroup(this.IDeviceChannel, "VibrationClose", null);
							this.IOPCGroupVibrationClose.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(this.IOPCGroupVibrationClose_AsyncWriteComplete);
							this.IOPCGroupVibrationClose.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(this.IOPCGroupVibrationClose_AsyncReadComplete);
						}
						catch (Exception EE)
						{
							global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
						}
					};

					bw_ImageSetting.RunWorkerCompleted += delegate
					{
					};

					bw_ImageSetting.RunWorkerAsync();
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Applies the same all-or-nothing quality check and DecimalDigit division as the
		/// VibrationOpen read handler, and reports the result as VibrationClose.
		/// </summary>
		private void IOPCGroupVibrationClose_AsyncReadComplete(Item[] ItemValues, object requestHandle)
		{
			try
			{
				if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
				{
					arrLog = new ArrayList();
					arrLog.Add("获取气锤振动关时间成功");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
					Dictionary<int, double> dicValue = new Dictionary<int, double>();
					foreach (Item ivvValue in ItemValues)
					{
						if (!dicValue.ContainsKey(ivvValue.ClientHandle))
						{
							dicValue.Add(ivvValue.ClientHandle, ivvValue.DecimalValue / Math.Pow(10, ivvValue.DecimalDigit));
						}
					}
					if (this.GetDoubleParameterComplete != null)
					{
						this.GetDoubleParameterComplete(SystemSettingTypeEnum.VibrationClose, dicValue);
					}
				}
				else
				{
					arrLog = new ArrayList();
					arrLog.Add("获取气锤振动关时间失败");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// As with VibrationOpen, any ResultID false fails the save, and only success raises
		/// SaveParameterComplete, here with VibrationClose.
		/// </summary>
		private void IOPCGroupVibrationClose_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
		{
			try
			{
				if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
				{
					arrLog = new ArrayList();
					arrLog.Add("保存气锤振动关时间 成功");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
					if (this.SaveParameterComplete != null)
					{
						this.SaveParameterComplete(SystemSettingTypeEnum.VibrationClose);
					}
				}
				else
				{
					arrLog = new ArrayList();
					arrLog.Add("保存气锤振动关时间 失败");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Same background creation and handler wiring, for the MeasuringTimeout group.
		/// </summary>
		private void InitLoadMeasuringTimeout()
		{
			try
			{
				using (BackgroundWorker bw_ImageSetting = new BackgroundWorker())
				{
					bw_ImageSetting.DoWork += delegate(object send, DoWorkEventArgs args)
					{
						try
						{
							this.IOPCGroupMeasuringTimeout = this.IOPCServer.CreateGroup(this.IDeviceChannel, "MeasuringTimeout", null);
							this.IOPCGroupMeasuringTimeout.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(this.IOPCGroupMeasuringTimeout_AsyncWriteComplete);
							this.IOPCGroupMeasuringTimeout.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(this.IOPCGroupMeasuringTimeout_AsyncReadComplete);
						}
						catch (Exception EE)
						{
							global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
						}
					};

					bw_ImageSetting.RunWorkerCompleted += delegate
					{
					};

					bw_ImageSetting.RunWorkerAsync();
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Applies the same quality check and scaling back by DecimalDigit, and reports the result
		/// as MeasuringTimeout.
		/// </summary>
		private void IOPCGroupMeasuringTimeout_AsyncReadComplete(Item[] ItemValues, object requestHandle)
		{
			try
			{
				if (ItemValues != null && ItemValues.Where(v => v.ResultID == false || v.Quality.ToLower() == "bad").Count() == 0)
				{
					arrLog = new ArrayList();
					arrLog.Add("获取计量超时时间成功");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
					Dictionary<int, double> dicValue = new Dictionary<int, double>();
					foreach (Item ivvValue in ItemValues)
					{
						if (!dicValue.ContainsKey(ivvValue.ClientHandle))
						{
							dicValue.Add(ivvValue.ClientHandle, ivvValue.DecimalValue / Math.Pow(10, ivvValue.DecimalDigit));

						}
					}
					if (this.GetDoubleParameterComplete != null)
					{
						this.GetDoubleParameterComplete(SystemSettingTypeEnum.MeasuringTimeout, dicValue);
					}
				}
				else
				{
					arrLog = new ArrayList();
					arrLog.Add("获取计量超时时间失败");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Only a write with no ResultID false raises SaveParameterComplete for MeasuringTimeout; a
		/// failure is only logged.
		/// </summary>
		private void IOPCGroupMeasuringTimeout_AsyncWriteComplete(Item[] ItemValues, object requestHandle)
		{
			try
			{
				if (ItemValues != null && ItemValues.Where(v => v.ResultID == false).Count() == 0)
				{
					arrLog = new ArrayList();
					arrLog.Add("保存计量超时时间 成功");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
					if (this.SaveParameterComplete != null)
					{
						this.SaveParameterComplete(SystemSettingTypeEnum.MeasuringTimeout);
					}
				}
				else
				{
					arrLog = new ArrayList();
					arrLog.Add("保存计量超时时间 失败");
					global::Common.Log.GetIns().WriteReadmeLog(arrLog, global::Common.Log.LogType.Intf, IDeviceChannel.Name + IDeviceChannel.LineNo);
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}

		/// <summary>
		/// Same background creation and handler wiring, for the OtherSystemParameter group. Until
		/// this worker runs, saving or reading OtherSystemParameter throws inside its try and is
		/// only logged.
		/// </summary>
		private void InitLoadOtherSystemParameter()
		{
			try
			{
				using (BackgroundWorker bw_ImageSetting = new BackgroundWorker())
				{
					bw_ImageSetting.DoWork += delegate(object send, DoWorkEventArgs args)
					{
						try
						{
							this.IOPCGroupOtherSystemParameter = this.IOPCServer.CreateGroup(this.IDeviceChannel, "OtherSystemParameter", null);
							this.IOPCGroupOtherSystemParameter.AsyncWriteComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncWriteCompleteEventHandler(this.IOPCGroupOtherSystemParameter_AsyncWriteComplete);
							this.IOPCGroupOtherSystemParameter.AsyncReadComplete += new DeviceServiceEx.NetWork.ReceiveEvent.AsyncReadCompleteEventHandler(this.IOPCGroupOtherSystemParameter_AsyncReadComplete);
						}
						catch (Exception EE)
						{
							global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
						}
					};

					bw_ImageSetting.RunWorkerCompleted += delegate
					{
					};

					bw_ImageSetting.RunWorkerAsync();
				}
			}
			catch (Exception EE)
			{
				global::Common.Log.GetIns().WriteErrorLog(EE, global::Common.Log.LogType.Error);
			}
		}
	}
}
