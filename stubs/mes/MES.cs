// Stand-in for the MES web-service proxies (MEGAMESAPI, WebService): the plant's MES server is an outside
// program no part holds. It answers from a local store, a DataSet XML file (appSettings "MesStore", else
// MES.xml beside the program), never from a network address: table Sch holds the host computer's work
// orders (ID, BOM, PN, Number, AutoStatus, UpdateTime, MachinePro, Customer), table List their formula
// lines (SchID, ID, PN, Qty), and uploaded weighing records are appended to table Upload.
using System;
using System.Configuration;
using System.Data;
using System.IO;

namespace MEGAMESAPI
{
    public static class MES
    {
        public static string StorePath
        {
            get { return ConfigurationManager.AppSettings["MesStore"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MES.xml"); }
        }

        static DataSet Load()
        {
            DataSet ds = new DataSet("MES");
            if (File.Exists(StorePath)) ds.ReadXml(StorePath, XmlReadMode.ReadSchema);
            return ds;
        }

        /// <summary>the host computer's work orders</summary>
        public static DataTable getSch()
        {
            DataSet ds = Load();
            if (!ds.Tables.Contains("Sch")) throw new InvalidOperationException("MES store holds no work orders: " + StorePath);
            return ds.Tables["Sch"].Copy();
        }

        /// <summary>the formula lines of the host computer's work order id</summary>
        public static DataTable getList(long id)
        {
            DataTable list = Load().Tables["List"];
            if (list == null) throw new InvalidOperationException("MES store holds no formula lines: " + StorePath);
            DataTable dt = list.Clone();
            foreach (DataRow dr in list.Rows)
                if (Convert.ToInt64(dr["SchID"]) == id) dt.ImportRow(dr);
            return dt;
        }

        /// <summary>appends the weighing records of a finished batch to the store's Upload table</summary>
        public static void uploadRecord(DataTable records)
        {
            DataSet ds = Load();
            DataTable upload = ds.Tables["Upload"];
            if (upload == null) { upload = records.Clone(); upload.TableName = "Upload"; ds.Tables.Add(upload); }
            foreach (DataRow dr in records.Rows) upload.ImportRow(dr);
            ds.WriteXml(StorePath, XmlWriteMode.WriteSchema);
        }
    }
}
