/*
 * Watches one device entry in Device.xml and raises DeviceChange when its IO_NewValue differs from
 * its IO_OldValue. The constructor starts an endless task that calls ReadXML every 500 ms. Under
 * the shared file lock, ReadXML reports the address and new value, copies the new value into the
 * old slot and saves, so each change is reported once.
 */
using Common;
using System;
using System.Xml;
using System.Threading.Tasks;
using System.Threading;
using System.Collections;

namespace AutoScale.Business.Common.Device
{
    public class ReadMonitor
    {
        /// <summary>
        /// 委托方法
        /// </summary>
        public delegate void DeviceChangeEventArgs(string PointAddress, string PointValue);

        /// <summary>
        /// Raised on the polling task with the device's IO_Address and IO_NewValue text. The
        /// handler runs while the file lock is held, so other users of that lock wait until it
        /// returns.
        /// </summary>
        public event DeviceChangeEventArgs DeviceChange;

        /// <summary>
        /// Replaced with a fresh load on every poll; it holds no state between calls.
        /// </summary>
        XmlDocument document;
        /// <summary>
        /// 设备服务名称，读写设备服务
        /// </summary>
        private string DeviceServiceName
        {
            get;
            set;
        }
        /// <summary>
        /// 当前设备名字
        /// </summary>
        private string DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// 初始化构造方法（只读取一条记录）
        /// </summary>
        /// <param name="DeviceServiceName">设备服务名</param>
        /// <param name="DeviceName">设备名称</param>
        public ReadMonitor(string DeviceServiceName, string DeviceName)
        {
            try
            {
                this.DeviceServiceName = DeviceServiceName;
                this.DeviceName = DeviceName;
                string xmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "Device.xml";
                // Polling begins before the caller can subscribe. A change seen while DeviceChange
                // is null stays pending rather than lost, because the old value is updated only
                // after a handler has run.
                Task t = new Task(() =>
                {
                    // ReadXML catches its own errors, so this loop keeps running after a failed
                    // read.
                    while (true)
                    {
                        ReadXML(xmlFilePath);

                        Thread.Sleep(500);
                    }

                });
                t.Start();
            }
            catch (Exception ex)
            {

                Log.GetIns().WriteErrorLog(ex);
            }
        }

        /// <summary>
        /// 读取xml触发事件
        /// </summary>
        /// <param name="xmlFilePath"></param>
        public void ReadXML(string xmlFilePath)
        {
            try
            {
                lock (SystemClass.lockClass.lockres)
                {
                    using (XmlReader XRead = XmlReader.Create(xmlFilePath))
                    {
                        document = new XmlDocument();
                        document.Load(XRead);
                        XRead.Close();
                        XmlElement root = null;
                        root = document.DocumentElement;
                        XmlNodeList listNodes = null;
                        string query = string.Format("/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_Address|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_OldValue|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_NewValue",
                            DeviceServiceName, DeviceName);
                        // Indexes 0, 1 and 2 are used as IO_Address, IO_OldValue and IO_NewValue
                        // in document order. Any other match count is ignored without logging.
                        listNodes = root.SelectNodes(query);
                        if (listNodes.Count == 3)
                        {
                            //IO_OldValue 不等于 IO_NewValue
                            if (listNodes[1].InnerText != listNodes[2].InnerText)
                            {
                                //指定的事件不为空
                                if (DeviceChange != null)
                                {

                                    ArrayList list = new ArrayList();
                                    list.Add(listNodes[0].InnerText + ":" + listNodes[2].InnerText + "信号有改变");
                                    Log.GetIns().WriteReadmeLog(list);
                                    // The old value is updated only after the handler returns. If
                                    // the handler throws, nothing is saved and the same change is
                                    // raised again on the next poll.
                                    DeviceChange(listNodes[0].InnerText, listNodes[2].InnerText);

                                    listNodes[1].InnerText = listNodes[2].InnerText;

                                    list = new ArrayList();
                                    list.Add("信号有改变,事件已触发");
                                    Log.GetIns().WriteReadmeLog(list);
                                    // The file is saved only when a change was reported, so quiet
                                    // polls cause no write.
                                    document.Save(AppDomain.CurrentDomain.BaseDirectory + "Device.xml");
                                    list = new ArrayList();
                                    list.Add("信号有改变,XML已保存");
                                    Log.GetIns().WriteReadmeLog(list);
                                }
                            }
                        }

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
