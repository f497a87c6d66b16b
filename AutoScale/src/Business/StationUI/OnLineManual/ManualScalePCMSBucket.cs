/*
 * Closes a bucket-fed scale's discharge covers and records when the controller confirms the close.
 * The station-name constructor creates the protocol object and subscribes to its write-complete
 * event. WriteDischargeCoverClose sends one bool write that holds every device in the group, and
 * the handler then clears the open flag and logs the close. The parameterless constructor leaves
 * the protocol null, so a close on that instance returns without writing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using AutoScale.Business.Common.SystemClass;
using DeviceService;

namespace AutoScale.Business.StationUI.OnLineManual
{
    /// <summary>
    /// 在线手工磅(料桶投料): the online manual scale when the machine feeds from buckets
    /// (ManualScaleConfig MSBucket), created by the start windows; as in ManualScalePCBucket,
    /// closing the discharge covers writes "0" to
    /// every point of the station's "DischargeCoverOutput" group; the PLC's reply clears
    /// DischargeCoverIsOpen.
    /// </summary>
    public class ManualScalePCMSBucket : ManualScalePCMS
    {
        private FatekProtocol fpDischargeCoverClose;

        public ManualScalePCMSBucket()
            : base()
        {
        }

        public ManualScalePCMSBucket(string stationName)
            : base(stationName)
        {
            fpDischargeCoverClose = new FatekProtocol();
            fpDischargeCoverClose.WriteMixedDataComplete += fpDischargeCoverClose_WriteMixedDataComplete;
        }

        /// <summary>
        /// 料桶出料盖关锁
        /// </summary>
        public override void WriteDischargeCoverClose()
        {
            try
            {
                Group g = ds == null ? null : ds.listGroups.Where(d => d.Name == "DischargeCoverOutput").FirstOrDefault();
                if (g == null || g.listDevices.Count == 0 || fpDischargeCoverClose == null) return;
                // Row i holds device i's IO address in column 0 and its value in column 1, so a
                // group of three devices gives a 3-by-2 array.
                string[,] arrValue = new string[g.listDevices.Count, 2];
                for (int i = 0; i < g.listDevices.Count; i++)
                {
                    arrValue[i, 0] = g.listDevices[i].IO_Address;
                    arrValue[i, 1] = "0";
                }
                ((FatekProtocolYH)fpDischargeCoverClose).WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.Write_Bool, arrValue);
            }
            catch (Exception ex)
            {
                // Failures such as a non-numeric Port in int.Parse are only logged, and
                // DischargeCoverIsOpen stays unchanged.
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        private void fpDischargeCoverClose_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Only the value under the first enumerated key is checked, so one "0" counts as a
            // completed close for the whole group. An empty reply changes nothing.
            if (pointValue.Count > 0 && pointValue[pointValue.Keys.First()] == "0")
            {
                DischargeCoverIsOpen = false;
                arrLog.Clear();
                arrLog.Add("料桶出料盖关锁完成");
                Log.GetIns().WriteReadmeLog(arrLog, Log.LogType.Manual, StationName);
            }
        }
    }
}
