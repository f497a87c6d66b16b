/*
 * Reads barcodes from a serial scanner, checks each one through B_MainForm, and writes the
 * resulting state code plus a scan-complete flag to the "BucketsAndBarcode" group of the "SWS1"
 * device over the Fatek protocol. The constructor builds two protocol writers and resolves the
 * group, then scan() opens the port; each received string passes through nrs_DataReceived into
 * QueryBarcode, which raises alarms for states 91–94 and calls WriteScanData. When a write reply's
 * first value is "0", the completion handler waits up to about four seconds for another scan and
 * otherwise resets both points to zero. WaitingScan is the flag these handlers share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using AutoScale.BLL;

using DeviceService.NetWork.ReceiveEvent;
using DeviceService;
namespace AutoScale.UserControls
{
    public class BarcodeScanSWS
    {
        DeviceService.FatekProtocol fpBarcodeWrite11, fpBarcodeWrite12;
        NetRs232 nrs;
        /// <summary>
        /// Resolved when the field is initialized; if no "SWS1" device exists this is null, so the
        /// constructor fails at the group lookup, shows the message, and never opens the scanner.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds1 = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SWS1").FirstOrDefault();
        Group gg1;
        private int OpenedBucketQty = 0;

        private int OpenedBucketNo = 0;

        /// <summary>
        /// Set true while the completion handler waits; WriteScanData clears it, which ends that
        /// wait early and skips the reset write.
        /// </summary>
        private bool WaitingScan = true;

        public BarcodeScanSWS()
        {
            try
            {
                fpBarcodeWrite11 = new DeviceService.FatekProtocol();
                // Only the first writer has a handler, so replies to the reset writes sent through
                // fpBarcodeWrite12 never start another wait.
                fpBarcodeWrite11.WriteMixedDataComplete += fpBarcodeWrite11_WriteMixedDataComplete;  //有数据返回
                fpBarcodeWrite12 = new DeviceService.FatekProtocol();
                gg1 = ds1.listGroups.Where(d => d.Name == "BucketsAndBarcode").FirstOrDefault();
                this.scan();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
            }
        }

        private void scan()
        {
            try
            {
                // Expects at least five comma-separated parts: port name, baud rate, parity as an
                // integer, an integer, and stop bits as an integer, e.g. "COM3,9600,0,8,1" gives
                // Parity.None and StopBits.One; with fewer parts the port silently stays closed.
                string[] paramList = SysteSetting.ScanBarcodeCOM.Split(',');
                if (paramList.Count() < 5)
                    return;
                nrs = new NetRs232(paramList[0], int.Parse(paramList[1]), (System.IO.Ports.Parity)int.Parse(paramList[2]), int.Parse(paramList[3]), (System.IO.Ports.StopBits)int.Parse(paramList[4]));
                nrs.DataReceived += nrs_DataReceived;
                // The result of Open is not checked.
                bool o = nrs.Open();
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.Message);
                Common.Log.GetIns().WriteErrorLog(exp, Common.Log.LogType.BarcodeScaner);
            }
        }

        /// <summary>
        /// 接收二维码的返回信号
        /// </summary>
        /// <param name="data"></param>
        private void nrs_DataReceived(object sender, string data)
        {
            try
            {
                // Strips a leading "R/" only when more text follows, so "R/AB12" becomes "AB12"
                // while "R/" alone is passed on unchanged.
                if (data.Length > 2 && data.Substring(0, 2) == "R/")
                {
                    data = data.Substring(2);
                }
                // QueryBarcode rethrows its errors, so they are shown and logged here.
                QueryBarcode(data);
            }
            catch (Exception exp)
            {

                MessageBox.Show(exp.Message);
                Common.Log.GetIns().WriteErrorLog(exp, Common.Log.LogType.BarcodeScaner);

            }

        }

        private void QueryBarcode(string data)
        {
            AlarmModel alarmModel = new AlarmModel();
            alarmModel.AlarmNote = data;
            alarmModel.AlarmGroup = "E3";//扫描器报警Log中Group改为通过E3进行区分。
            try
            {
                B_MainForm bMainForm = new B_MainForm();

                int state = bMainForm.IsValidBarcodeOnlyPartNo(data);

                // For 91–94 the state is written to the device before the dialog;
                // Dispatcher.Invoke is synchronous and ShowDialog is modal, so this receive
                // handler blocks until the operator closes the alarm.
                switch (state)
                {
                    case 91:
                        WriteScanData(state);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox msgBox = new WMsgBox("ALARM", "91: " + System.Windows.Application.Current.FindResource("A0011").ToString(), true);
                            msgBox.ShowDialog();
                        }));
                        alarmModel.AlarmCode = "91"; alarmModel.AlarmMsg = "A0011";
                        break;
                    case 92:
                        WriteScanData(state);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox msgBox = new WMsgBox("ALARM", "92: " + System.Windows.Application.Current.FindResource("A0012").ToString(), true);
                            msgBox.ShowDialog();
                        }));
                        alarmModel.AlarmCode = "92"; alarmModel.AlarmMsg = "A0012";
                        break;
                    case 93:
                        WriteScanData(state);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox msgBox = new WMsgBox("ALARM", "93: " + System.Windows.Application.Current.FindResource("A0013").ToString(), true);
                            msgBox.ShowDialog();
                        }));
                        alarmModel.AlarmCode = "93"; alarmModel.AlarmMsg = "A0013";
                        break;
                    case 94:
                        WriteScanData(state);
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            WMsgBox msgBox = new WMsgBox("ALARM", "94: " + System.Windows.Application.Current.FindResource("A0014").ToString(), true);
                            msgBox.ShowDialog();
                        }));
                        alarmModel.AlarmCode = "94"; alarmModel.AlarmMsg = "A0014";
                        break;
                    // Any other state is written without a dialog or alarm record.
                    default:
                        WriteScanData(state);
                        break;
                }
                // AlarmCode is set only in cases 91–94, so only those states produce an alarm log
                // entry.
                if (!string.IsNullOrEmpty(alarmModel.AlarmCode)) bMainForm.AddAlarmLog(alarmModel);
            }
            catch
            {
                throw;
            }

        }
        private void WriteScanData(int i)
        {
            try
            {
                // If either title is missing the lookup yields null, the array build throws, the
                // error is logged, nothing is written and WaitingScan keeps its value.
                Device d1 = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                Device d2 = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();


                // Sets the scan-complete point to "1" and writes the state through Convert10To16
                // with width 4 to the bucket-number point, in one mixed write.
                string[,] w ={
                                {d1.IO_Address, "1"},
                                {d2.IO_Address, new Common.Function().Convert10To16(i,4)}
                            };
                fpBarcodeWrite11.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.ForceMutilCoil, w);
                // Cleared after the write is issued so a pending wait in the completion handler
                // stops and does not reset the points.
                WaitingScan = false;
            }
            catch (Exception exp)
            {
                Common.Log.GetIns().WriteErrorLog(exp, Common.Log.LogType.BarcodeScaner);
            }
        }

        void fpBarcodeWrite11_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            // Acts only when the first returned value is "0"; any other reply leaves the points as
            // written.
            if (pointValue[pointValue.Keys.First()] == "0")
            {
                WaitingScan = true;
                // The task is started and then waited on, so this handler's thread blocks for up
                // to four one-second sleeps, leaving the loop as soon as a new scan clears
                // WaitingScan.
                using (Task waitTask = new Task(() =>
                {
                    int i = 0;
                    while (i < 4 && WaitingScan)
                    {
                        System.Threading.Thread.Sleep(1000);
                        i++;
                    }
                }))
                {
                    waitTask.Start();
                    waitTask.Wait();
                }
                // Still true means no barcode arrived within the window, so the flag and bucket
                // number are both written back to zero.
                if (WaitingScan)
                {
                    Device d1 = gg1.listDevices.Where(p => p.Title == "BarcodeScanComplete").FirstOrDefault();
                    Device d2 = gg1.listDevices.Where(p => p.Title == "BucketOpenNo").FirstOrDefault();
                    string[,] w ={
                                {d1.IO_Address, "0"},
                                {d2.IO_Address, new Common.Function().Convert10To16(0,4)}
                            };
                    fpBarcodeWrite12.WriteMixedData(ds1.IP, int.Parse(ds1.Port), ds1.StationNo, CommandCode.ForceMutilCoil, w);
                }
            }
        }
    }

}
