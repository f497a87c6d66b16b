using ElmeRen.MicroScale.Business.Common.SystemManage;
using Common;
using DeviceService;
using DeviceService.Device;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using SystemEnum = ElmeRen.MicroScale.Business.Common.SystemManage.SystemEnum;

namespace ElmeRen.MicroScale.Business.CustomScale
{
    /// <summary>
    /// Members the Scale pieces use and no piece declares: the inch-weighing signal injection
    /// (Scale.Weighing), the PC-alarm and scan-register numbers (Scale.Settings) and the tank vibrator of the
    /// 客戶磅 variant (Scale.CustomerScale). Addresses come from the device XML (ElmeRenDeviceSettings.xml).
    /// </summary>
    internal partial class Scale
    {
        private Function function = Function.GetIns();

        #region 寸动重量 (Scale.Weighing MInchWeighingRead)
        /// <summary>寸动重量读取中为 false</summary>
        private bool IsBucketWeighingInch = true;
        /// <summary>读回的寸动重量(读前归零)</summary>
        private double DataInchPE = 0;
        /// <summary>每桶寸动重量读取的次数</summary>
        private Dictionary<SystemEnum.BucketNoEnum, int> dicInchWeighingHits = new Dictionary<SystemEnum.BucketNoEnum, int>();
        private FatekProtocol FpIntegratedMeasuring = new FatekProtocol();

        /// <summary>每几次寸动重量读取注入一次计量信号(appSettings InchCancelSignalsFlagCount, 0 = 不注入)</summary>
        private int InchCancelSignalsFlagCount
        {
            get { return int.Parse(Configs.InchCancelSignalsFlagCount); }
        }

        /// <summary>
        /// Counts one inch-weighing read of the bucket; true on every FlagCount-th read (the count
        /// then restarts), never when FlagCount is 0 or less.
        /// </summary>
        private bool dicDicHitInchWeighingSignals(SystemEnum.BucketNoEnum BucketNo, int FlagCount)
        {
            lock (dicInchWeighingHits)
            {
                int hits;
                dicInchWeighingHits.TryGetValue(BucketNo, out hits);
                hits++;
                bool hit = FlagCount > 0 && hits >= FlagCount;
                dicInchWeighingHits[BucketNo] = hit ? 0 : hits;
                return hit;
            }
        }

        /// <summary>
        /// 注入计量信号: writes 1 to the Interaction point "IntegratedMeasuring" whose ClientHandle
        /// is the bucket number.
        /// </summary>
        private void MIntegratedMeasuringFlagWrite(SystemEnum.BucketNoEnum BucketNo)
        {
            Device device = InteractionGroup.listDevices.Where(d => d.Title == "IntegratedMeasuring" && d.ClientHandle == (int)BucketNo).FirstOrDefault();
            FpIntegratedMeasuring.WriteSeriesData(deviceService.IP, deviceService.Port, deviceService.StationNo, CommandCode.P01, device.IO_Address, new string[] { "1" });
        }
        #endregion

        #region PC 报警与扫描寄存器 (Scale.Settings)
        /// <summary>
        /// PC 报警点的编号: the digits of the Interaction points "PCAlarm" (the D register handed to
        /// ConnectPLC), "PCAlarm_ON" and "PCAlarm_OFF" (the M relays set for ON / OFF).
        /// </summary>
        private class PCAlarmPoints
        {
            public int PCAlarm;
            public int PCAlarm_ON;
            public int PCAlarm_OFF;
        }

        private PCAlarmPoints FpPCAlarm_DeviceTypeEnum
        {
            get
            {
                Func<string, int> number = t => int.Parse(new string(InteractionGroup.listDevices.First(d => d.Title == t).IO_Address.Where(char.IsDigit).ToArray()));
                return new PCAlarmPoints { PCAlarm = number("PCAlarm"), PCAlarm_ON = number("PCAlarm_ON"), PCAlarm_OFF = number("PCAlarm_OFF") };
            }
        }

        private PCAlarmPoints FpPCAlarm_BitAddressEnum
        {
            get { return FpPCAlarm_DeviceTypeEnum; }
        }

        /// <summary>扫描完成写入的 D 寄存器: DM25 旗标/桶号, DM26 清零</summary>
        private enum FpBarcodeCodeScanning_DeviceTypeEnum
        {
            DM25 = 25,
            DM26 = 26
        }
        #endregion

        #region 振动器 (Scale.CustomerScale TankVibrate)
        /// <summary>
        /// 一桶振动器的设定: from the device XML group "TankVibrate", one point per tank with
        /// ClientHandle = tank and Type = "SelectVibrator,SelectTank,SelectManualAssignRock,SelectTime".
        /// </summary>
        internal class TankVibrateSetting
        {
            public int TankNo;
            public int SelectVibrator;
            public int SelectTank;
            public int SelectManualAssignRock;
            public int SelectTime;
        }

        private bool isTankVibrate = true;
        private FatekProtocol FpTankVibrate = new FatekProtocol();
        private List<TankVibrateSetting> tankVibrateSettings;

        private List<TankVibrateSetting> TankVibrateLsit
        {
            get
            {
                if (tankVibrateSettings == null)
                {
                    Group group = deviceService.listGroups.Where(g => g.Name == "TankVibrate").FirstOrDefault();
                    tankVibrateSettings = group == null ? new List<TankVibrateSetting>() : group.listDevices.Select(d =>
                    {
                        int[] v = d.Type.Split(',').Select(int.Parse).ToArray();
                        return new TankVibrateSetting { TankNo = d.ClientHandle, SelectVibrator = v[0], SelectTank = v[1], SelectManualAssignRock = v[2], SelectTime = v[3] };
                    }).ToList();
                }
                return tankVibrateSettings;
            }
        }
        #endregion
    }

    /// <summary>
    /// 010 Scale 的程序设定(App.config appSettings); a key that is absent takes the default shown.
    /// </summary>
    internal static class Configs
    {
        /// <summary>寸动重量读取前的等待毫秒数(默认 3000, 即 "3秒后获取称量记录值")</summary>
        public static string InchPeWeighingDelayTime
        {
            get { return ConfigurationManager.AppSettings["InchPeWeighingDelayTime"] ?? "3000"; }
        }

        /// <summary>每几次寸动重量读取注入一次计量信号(默认 0, 不注入)</summary>
        public static string InchCancelSignalsFlagCount
        {
            get { return ConfigurationManager.AppSettings["InchCancelSignalsFlagCount"] ?? "0"; }
        }
    }
}
