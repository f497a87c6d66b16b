/*
 * Polls a PLC through FatekProtocol in the background and copies its readings into Device.xml.
 * Each constructor loads the file and takes the connection values (IP, port, station number) and
 * the I/O addresses to watch. It then starts an endless task that requests values every 500 ms.
 * The protocol object's completion event passes results to Write or WriteMixed. These reload the
 * file, move the stored current value into the slot before it, store the new reading and save.
 * Every load and save here happens under the shared SystemClass.lockClass.lockres lock, so these
 * steps never overlap with each other.
 */
using DeviceService;
using Common;
using System;
using System.Linq;
using System.Threading;
using System.Xml;
using System.Threading.Tasks;
using System.Collections.Generic;
using DeviceService.NetWork.ReceiveEvent;

namespace AutoScale.Business.Common.Device
{
    public class MasterMonitor
    {
        /// <summary>
        /// Scratch document that each method replaces with a fresh load, so no parsed content
        /// carries over from one call to the next.
        /// </summary>
        XmlDocument document;

        /// <summary>
        /// One protocol instance per monitor. Each constructor subscribes only the event matching
        /// its read mode, so an instance handles either single-device series reads or service-wide
        /// mixed reads.
        /// </summary>
        FatekProtocol fp;

        private string DeviceServiceName
        {
            get;
            set;
        }
        /// <summary>
        /// Set only by the two-argument constructor. The service-wide path through WriteMixed never
        /// reads it.
        /// </summary>
        private string DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// 開啟通訊
        /// </summary>
        /// <param name="DeviceServiceName">設備服務名稱</param>
        /// <param name="DeviceName">設備名字</param>
        public MasterMonitor(string DeviceServiceName, string DeviceName)
        {
            try
            {
                this.DeviceServiceName = DeviceServiceName;
                this.DeviceName = DeviceName;

                fp = new FatekProtocol();
                // Subscribed before the polling task starts, so the first completed read already
                // has a handler.
                fp.ReadSeriesDataComplete += fp_ReadSeriesDataComplete;

                // The shared lock keeps this load from overlapping a save made by a polling
                // callback or by the other monitor classes that use the same lock.
                lock (SystemClass.lockClass.lockres)
                {
                    XmlNodeList listNodes = null;
                    using (XmlReader XRead = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "Device.xml"))
                    {
                        document = new XmlDocument();
                        document.Load(XRead);
                        XRead.Close();

                        XmlElement root = null;
                        root = document.DocumentElement;
                        //搜索判断PLC状态的点位和写入的点位

                        string query = string.Format("/Project/DeviceService[@Name='{0}']//@IP|/Project/DeviceService[@Name='{0}']//@Port|/Project/DeviceService[@Name='{0}']//@StationNo|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_Address", DeviceServiceName, DeviceName);

                        // The union returns every IP, Port and StationNo attribute anywhere under
                        // the named service, plus the named device's IO_Address, in document
                        // order. Indexes 0 to 3 are then used as IP, port, station and address, so
                        // the file must yield them in that order.
                        listNodes = root.SelectNodes(query);

                        // Clearing the field does not affect listNodes: each node still belongs to
                        // its own loaded document, and the polling task goes on reading their
                        // text.
                        document = null;

                        // Anything other than exactly four matches ends construction quietly with
                        // no polling. That covers a missing device, or a second IP, Port or
                        // StationNo attribute anywhere under the service.
                        if (listNodes.Count != 4)
                        {
                            return;
                        }
                        else
                        {
                            //main IP port stationNo add
                            Task t = new Task(() => {

                                // The loop has no exit or cancellation, so each monitor built this
                                // way keeps one background task running for the life of the
                                // process.
                                while (true)
                                {
                                    // An empty port falls back to 500. A port that is not a number
                                    // throws inside the task, which is logged and the loop goes on.
                                    try
                                    {
                                        // Asks for the device's IO_Address with command code RC.
                                        // Nothing is returned here; readings are handled in
                                        // fp_ReadSeriesDataComplete.
                                        fp.ReadSeriesData(listNodes[0].InnerText, listNodes[1].InnerText == "" ? 500 : int.Parse(listNodes[1].InnerText), listNodes[2].InnerText, DeviceService.CommandCode.RC, listNodes[3].InnerText, 1);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.GetIns().WriteErrorLog(ex);
                                    }

                                    // The pause also follows a caught exception, so a failure that
                                    // keeps repeating writes one error log entry every half
                                    // second.
                                    Thread.Sleep(500);
                                }
                            });

                            // The task is started but not stored, so the constructor returns at
                            // once while polling continues.
                            t.Start();

                        }
                    }
                }

            }
            catch (Exception ex) 
            {
                // A failure while loading or querying the file is logged and swallowed, leaving an
                // object that never polls.
                Log.GetIns().WriteErrorLog(ex);
            }

         }

        /// <summary>
        /// 读值的触发事件
        /// </summary>
        void fp_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // An empty result is ignored. Otherwise only the value under the first enumerated
                // key is written, and any further entries are dropped.
                if (pointValue.Count > 0)
                {
                    //正常返回
                    Write(pointValue[pointValue.Keys.First()]);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
        
        /// <summary>
        /// 写值到XML中
        /// </summary>
        void Write(string strValue)
        {
            try
            {
                // The file is reloaded on every reading instead of cached, so values saved in the
                // meantime by other holders of the lock are kept.
                lock (SystemClass.lockClass.lockres)
                {
                    using (XmlReader XRead = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "Device.xml"))
                    {
                        document = new XmlDocument();
                        document.Load(XRead);
                        XRead.Close();

                        XmlElement root = null;
                        root = document.DocumentElement;

                        XmlNodeList listNodes = null;

                        //搜索判断PLC状态的点位和写入的点位

                        string query = string.Format("/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_OldValue|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_NewValue|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_Value", DeviceServiceName, DeviceName);

                       
                        // Matches IO_OldValue, IO_NewValue and IO_Value of this device in document
                        // order. Index 1 gets the previous current value and index 2 the new
                        // reading, so the elements must appear in that order.
                        listNodes = root.SelectNodes(query);

                        // Without exactly three matches the reading is dropped and nothing is
                        // saved.
                        if (listNodes.Count != 3)
                        {
                            return;
                        }
                        else
                        {
                            //将最新值赋给旧值
                            listNodes[1].InnerText = listNodes[2].InnerText;

                            //写入最新的值
                            listNodes[2].InnerText = strValue;

                            // Example: with IO_NewValue 0 and IO_Value 1, a reading of 1 leaves
                            // both at 1, while a reading of 0 gives 1 and 0. The file is saved on
                            // every reading, even when nothing changed.
                            document.Save(AppDomain.CurrentDomain.BaseDirectory + "Device.xml");
                            document = null;

                        }
                    }
                }


            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// Service-wide variant: watches the IO_Address of every device under the service in one
        /// mixed read per cycle, with results stored by WriteMixed.
        /// </summary>
        public MasterMonitor(string DeviceServiceName)
        {
            try
            {
                this.DeviceServiceName = DeviceServiceName;

                fp = new FatekProtocol();
                fp.ReadMixedDataComplete += new PLCRespondHandler(fp_ReadMixedDataComplete);

                lock (SystemClass.lockClass.lockres)
                {
                    XmlNodeList listNodes = null;
                    using (XmlReader XRead = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "Device.xml"))
                    {
                        document = new XmlDocument();
                        document.Load(XRead);
                        XRead.Close();

                        XmlElement root = null;
                        root = document.DocumentElement;
                        //搜索判断PLC状态的点位和写入的点位

                        string query = string.Format("/Project/DeviceService[@Name='{0}']//@IP|/Project/DeviceService[@Name='{0}']//@Port|/Project/DeviceService[@Name='{0}']//@StationNo|/Project/DeviceService[@Name='{0}']/Device/IO_Address", DeviceServiceName);

                        // Same connection-attribute union as the single-device constructor, but it
                        // takes IO_Address from every Device child. Matches 0 to 2 are the
                        // connection values and the rest are addresses.
                        listNodes = root.SelectNodes(query);

                        document = null;

                        // At least one address must follow the three connection values. With fewer
                        // matches, construction returns with no polling.
                        if (listNodes.Count < 4)
                        {
                            return;
                        }
                        else
                        {
                            // Example: seven matches give an array of four addresses, copied from
                            // indexes 3 to 6.
                            string[] strMonitorPoint = new string[listNodes.Count - 3];
                            for (int index = 3; index < listNodes.Count; index++)
                            {
                                strMonitorPoint[index - 3] = listNodes[index].InnerText;
                            }

                            //main IP port stationNo add
                            Task t = new Task(() =>
                            {

                                while (true)
                                {
                                    try
                                    {
                                        // All addresses are read with command code FC in one call
                                        // per cycle. The address array is built once, so devices
                                        // added to the file later are not polled.
                                        fp.ReadMixedData(listNodes[0].InnerText, listNodes[1].InnerText == "" ? 500 : int.Parse(listNodes[1].InnerText), listNodes[2].InnerText, DeviceService.CommandCode.FC, strMonitorPoint);
                                    }
                                    catch (Exception ex)
                                    {
                                        Log.GetIns().WriteErrorLog(ex);
                                    }

                                    Thread.Sleep(500);
                                }
                            });

                            t.Start();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }

        }

        /// <summary>
        /// 读值的触发事件
        /// </summary>
        void fp_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                // A cycle that returns no data leaves the file untouched. Otherwise every returned
                // pair goes to WriteMixed.
                if (pointValue.Count > 0)
                {
                    //正常返回
                    WriteMixed(pointValue);
                }

            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 写值到XML中
        /// </summary>
        void WriteMixed(Dictionary<string, string> pointValue)
        {
            try
            {
                lock (SystemClass.lockClass.lockres)
                {
                    using (XmlReader XRead = XmlReader.Create(AppDomain.CurrentDomain.BaseDirectory + "Device.xml"))
                    {
                        document = new XmlDocument();
                        document.Load(XRead);
                        XRead.Close();

                        XmlElement root = null;
                        root = document.DocumentElement;

                        XmlNodeList listNodes = null;

                        //搜索判断PLC状态的点位和写入的点位
                        foreach (string rcKey in pointValue.Keys)
                        {
                            // Each returned key is looked up as an IO_Address value under the
                            // service, whatever the device's name is.
                            string query = string.Format("/Project/DeviceService[@Name='{0}']/Device[IO_Address='{1}']/IO_NewValue|/Project/DeviceService[@Name='{0}']/Device[IO_Address='{1}']/IO_Value", DeviceServiceName, rcKey);

                            listNodes = root.SelectNodes(query);

                            // Exactly two matches are required. A key found on no device, or
                            // shared by two devices (four matches), is skipped, while the
                            // remaining keys are still written.
                            if (listNodes.Count != 2)
                            {
                                continue;
                            }
                            else
                            {
                                //将最新值赋给旧值
                                listNodes[0].InnerText = listNodes[1].InnerText;
                                //写入最新的值
                                listNodes[1].InnerText = pointValue[rcKey];
                            }
                        }

                        root = null;

                        // Saved once after all keys, even if every key was skipped, so each
                        // reading cycle costs one file write.
                        document.Save(AppDomain.CurrentDomain.BaseDirectory + "Device.xml");
                        document = null;
                    }
                }
            }
            catch (Exception ex)
            {
                Log.GetIns().WriteErrorLog(ex);
            }
        }
    }
}
