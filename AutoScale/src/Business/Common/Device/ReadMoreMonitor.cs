/*
 * Watches several devices of one service in Device.xml. Whenever any device's IO_NewValue differs
 * from its IO_OldValue, it raises DeviceChange with the current values of all of them. The
 * constructor starts an endless task that calls ReadXML every 500 ms. Each call loads the file
 * under the shared lock and then the class-wide lockbool. It collects each device's value keyed by
 * name and address and copies new values into old slots. It saves only after a handler has been
 * called.
 */
using Common;
using System;
using System.Xml;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Collections;

namespace AutoScale.Business.Common.Device
{
    public class ReadMoreMonitor
    {
        /// <summary>
        /// 委托方法
        /// </summary>
        public delegate void DeviceChangeEventArgs(Dictionary<string, string> DeviceValue);

        /// <summary>
        /// Receives every matched device's current value, not only the changed ones. It runs on the
        /// polling task while both locks are held.
        /// </summary>
        public event DeviceChangeEventArgs DeviceChange;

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
        /// 当前设备名字数组
        /// </summary>
        private string[] DeviceName
        {
            get;
            set;
        }

        /// <summary>
        /// 初始化构造方法（读取多条记录）
        /// </summary>
        /// <param name="DeviceServiceName">设备服务名</param>
        /// <param name="DeviceName">多个设备名</param>
        public ReadMoreMonitor(string DeviceServiceName, string[] DeviceName)
        {
            try
            {
                this.DeviceServiceName = DeviceServiceName;
                // The array is stored as given and read on every poll, so changing its contents
                // later changes which devices are checked.
                this.DeviceName = DeviceName;
                string xmlFilePath = AppDomain.CurrentDomain.BaseDirectory + "Device.xml";
                // Polling begins at once. Changes found before a handler is attached stay pending,
                // because the in-memory updates are discarded unless the event is raised.
                Task t = new Task(() =>
                {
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
        /// Static, so it is shared by every ReadMoreMonitor. In this class it is always taken
        /// inside SystemClass.lockClass.lockres, never the other way round.
        /// </summary>
        public static object lockbool = new object();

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
                        lock (lockbool)
                        {
                            document = new XmlDocument();
                            document.Load(XRead);
                            XRead.Close();
                            XmlElement root = null;
                            root = document.DocumentElement;
                            XmlNodeList listNodes = null;

                            // The key is device name, a dash and the address. For example, device
                            // A at address X10 with new value 5 gives the entry A-X10 = 5.
                            Dictionary<string, string> DeviceValue = new Dictionary<string, string>();
                            // One changed device is enough to report the whole set. Address text
                            // does not take part in the comparison.
                            bool isChange = false; //所有数据是否改变不包括addres

                            //查询设备
                            foreach (string device in DeviceName)
                            {
                                //构建
                                System.Text.StringBuilder queryStr = new System.Text.StringBuilder();
                                queryStr.Append("/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_Address");
                                queryStr.Append("|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_OldValue");
                                queryStr.Append("|/Project/DeviceService[@Name='{0}']/Device[@Name='{1}']/IO_NewValue");

                                string query = string.Format(queryStr.ToString(),
                                    DeviceServiceName, device);
                                listNodes = root.SelectNodes(query);
                                // Devices without exactly three matches are left out of the
                                // dictionary and never mark a change. A name listed twice makes
                                // Add throw, which is logged and leaves the file unsaved.
                                if (listNodes.Count == 3)
                                {
                                    // The copy into IO_OldValue happens in memory only. It reaches
                                    // the file only through the save below.
                                    if (listNodes[1].InnerText != listNodes[2].InnerText)
                                    {
                                        isChange = true;
                                        //xml/{0}Name/{1}OldValue
                                        listNodes[1].InnerText = listNodes[2].InnerText;
                                    }
                                    //key 对应io_address value 对应inner
                                    DeviceValue.Add(device + "-" + listNodes[0].InnerText, listNodes[2].InnerText);
                                }
                                queryStr.Clear();
                            }

                            root = null;
                            listNodes = null;

                            //xml 有数据改变
                            if (isChange)
                            {
                                //指定的事件不为空
                                if (DeviceChange != null)
                                {
                                    ArrayList list = new ArrayList();
                                    list.Add(string.Join(",", DeviceValue.Keys) + ":"
                                        + string.Join(",", DeviceValue.Values) + "信号有改变");
                                    Log.GetIns().WriteReadmeLog(list);
                                    // If the handler throws, the updated old values are not saved,
                                    // so the same change is reported again on the next poll.
                                    DeviceChange(DeviceValue);

                                    list = new ArrayList();
                                    list.Add("信号有改变,事件已触发");
                                    Log.GetIns().WriteReadmeLog(list);

                                    //更新状态
                                    document.Save(AppDomain.CurrentDomain.BaseDirectory + "Device.xml");
                                    list = new ArrayList();
                                    list.Add("信号有改变,XML已保存");
                                    Log.GetIns().WriteReadmeLog(list);
                                }
                            }
                            // Clearing the field here leaves the next poll to start from a fresh
                            // load.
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
    }
}
