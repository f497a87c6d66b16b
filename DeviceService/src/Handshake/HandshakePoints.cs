/*
 * Reads and writes groups of handshake bits on one PLC station by client handle, using a single
 * protocol object guarded by a lock. Each call clears a result field, sends the request, and then
 * takes whatever answer the completion handler stored in that field. WriteLog sends a line tagged
 * with the group name to the handshake log.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DeviceService.Device;
using Log = NorteFen.Log;

namespace DeviceService.Handshake
{
    /// <summary>
    /// 握手点位: 一组 Device 按 ClientHandle 分 1 Start, 2 Request, 3 Receive, 4 Complete,
    /// 经 FatekProtocol 以混合读写(命令 48/49)存取, 一次一个请求
    /// </summary>
    internal class HandshakePoints
    {
        public Group Group;
        string Name, IP, StationNo;
        int Port;
        FatekProtocol fp = new FatekProtocol();
        Dictionary<string, string> dicRead, dicWrite;

        public HandshakePoints(Group Group, string Name, string IP, int Port, string StationNo)
        {
            this.Group = Group;
            this.Name = Name;
            this.IP = IP;
            this.Port = Port;
            this.StationNo = StationNo;
            // These handlers are the only writers of dicRead and dicWrite, and each reply replaces
            // the whole dictionary.
            fp.ReadMixedDataComplete += (sender, pointValue) => dicRead = pointValue;
            fp.WriteMixedDataComplete += (sender, pointValue) => dicWrite = pointValue;
        }

        string[] Points(int[] ClientHandles)
        {
            // First throws when a handle has no device in the group, so every handle passed in
            // must exist there.
            return ClientHandles.Select(h => Group.listDevices.First(d => d.ClientHandle == h).IO_Address).ToArray();
        }

        /// <summary>
        /// 读出各点是否 ON; PLC 没有回覆时 null
        /// </summary>
        public bool[] Read(params int[] ClientHandles)
        {
            string[] points = Points(ClientHandles);
            lock (fp)
            {
                dicRead = null;
                fp.ReadMixedData(IP, Port, StationNo, CommandCode.MixedReading, points);
                // The answer counts only if the completion handler ran before ReadMixedData
                // returned. A point is true only for "1", and a point missing from the reply
                // throws.
                return dicRead == null ? null : points.Select(p => dicRead[p] == "1").ToArray();
            }
        }

        /// <summary>
        /// 把各点写成 Value("1"/"0"), PLC 确认时返回 true
        /// </summary>
        public bool Write(string Value, params int[] ClientHandles)
        {
            string[] points = Points(ClientHandles);
            lock (fp)
            {
                dicWrite = null;
                fp.WriteMixedData(IP, Port, StationNo, CommandCode.WriteMixed, points, points.Select(p => Value).ToArray());
                return dicWrite != null && dicWrite.Values.First() == "0";
            }
        }

        public void WriteLog(string Message)
        {
            ArrayList arrLog = new ArrayList();
            arrLog.Add(Group.Name + "=>" + Message);
            Log.Log.GetIns().WriteReadmeLog(arrLog, Log.Log.LogType.Handshake, Name + Group.Name);
        }
    }
}
