/*
 * Exercises the program's file-backed helpers against real files: CSV export and import through
 * CSVFileHelper, XML parameter storage read back by ManualWeightingParameter, INI writes read by
 * InertiaSetting and INIHelper, and the empty-bucket check flag kept by ConfigJudge. Each test
 * writes its file, reads it back through the program's own reader, and then deletes or restores
 * it. Two of the tests edit files that sit in the application's base directory.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Business.CustomModel;
using Common;
using Xunit;

namespace AutoScale.Tests
{
    public class CommonHelperTests
    {
        [Fact]
        public void CsvRoundTripKeepsQuotedValuesAndCaptions()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("No");
            // Only the second column gets a caption. The read-back expects "名称" as that column's
            // name, so the header row carries the caption rather than "Name".
            dt.Columns.Add("Name").Caption = "名称";
            // The value holds a comma, embedded quotes and a CRLF, so it survives the round trip
            // only if quoting and escaping work in both directions.
            dt.Rows.Add("1", "a,b \"q\"\r\nline2");
            dt.Rows.Add("2", "张三");
            // The GUID folder and its Export subfolder do not exist yet, so SaveCSV has to create
            // the path before it writes.
            string file = Path.Combine(Path.GetTempPath(), "T_csv" + Guid.NewGuid().ToString("N"), "Export", "t.csv");
            CSVFileHelper csv = new CSVFileHelper();
            csv.SaveCSV(dt, file);
            DataTable back = csv.OpenCSV(file);
            Assert.Equal("名称", back.Columns[1].ColumnName);
            Assert.Equal(2, back.Rows.Count);
            Assert.Equal("a,b \"q\"\r\nline2", back.Rows[0][1]);
            Assert.Equal("张三", back.Rows[1]["名称"]);
            // Goes two levels up from the file to the GUID folder, so the Export folder is removed
            // along with it.
            Directory.Delete(Path.GetDirectoryName(Path.GetDirectoryName(file)), true);
        }

        [Fact]
        public void ManualScaleParamsSavedToXmlAreReadBack()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "XML", "ManualScaleParam.xml");
            // Starting with no file shows that GetXmlToDataTable gives null for a missing file
            // rather than an empty table.
            if (File.Exists(file)) File.Delete(file);
            Assert.Null(XMLHelper.GetXmlToDataTable("ManualScaleParam"));
            Dictionary<string, string> p = new Dictionary<string, string>();
            p.Add("ZeroUpperlimit", "0.5");
            p.Add("ZeroLowerlimit", "-0.5");
            p.Add("ZeroStableTimes", "3");
            p.Add("WeightStableTimes", "4");
            p.Add("IsManualTare", "N");
            p.Add("BucketAutoCloseTime", "10");
            XMLHelper.SaveXMLNodesValue("ManualScaleParam", p);
            // The second save changes two values, and the read-back expects the new ones ("Y",
            // 12), so a repeated save replaces the earlier node values.
            p["IsManualTare"] = "Y";
            p["BucketAutoCloseTime"] = "12";
            XMLHelper.SaveXMLNodesValue("ManualScaleParam", p);
            ManualWeightingParameter m = new ManualWeightingParameter();
            // GetMSWeightParams turns the stored strings into typed properties: "-0.5" becomes
            // -0.5m, "Y" becomes true and "12" becomes 12m.
            m.GetMSWeightParams();
            Assert.Equal(-0.5m, m.ZeroLowerlimit);
            Assert.True(m.IsManualTare);
            Assert.Equal(12m, m.BucketAutoCloseTime);
            File.Delete(file);
        }

        [Fact]
        public void InertiaSettingReadsIniWrittenByHelper()
        {
            string ini = AppDomain.CurrentDomain.BaseDirectory + "Inertia.ini";
            // Keeps the shipped Inertia.ini bytes so the file can be restored at the end.
            byte[] shipped = File.ReadAllBytes(ini);
            // The section "flow" and key "FirstAngle" differ in case from the later writes and
            // have spaces around "=". The expected 35 therefore shows that the write matched the
            // existing key case-insensitively.
            File.WriteAllText(ini, "; inertia\r\n[flow]\r\nFirstAngle = 30\r\n\r\n[Manual]\r\nA01=1.5\r\nA02=2\r\n");
            INIHelper.Write("Flow", "firstangle", "35", ini);
            INIHelper.Write("Flow", "SecondAngle", "45", ini);
            INIHelper.Write("Flow", "ThirdAngle", "60", ini);
            INIHelper.Write("Flow", "BeltValve", "2", ini);
            // Writing null for A01 makes the later read of it give "", while A02 in the same
            // section is still read as "2".
            INIHelper.Write("Manual", "A01", null, ini);
            Assert.Equal(35m, InertiaSetting.FirstAngle);
            Assert.Equal(45m, InertiaSetting.SecondAngle);
            Assert.Equal(2m, InertiaSetting.BeltValve);
            Assert.Equal("", INIHelper.Read("Manual", "A01", ini));
            Assert.Equal("2", INIHelper.Read("manual", "A02", ini));
            File.Delete(ini);
            // With the file deleted, Read gives an empty string rather than throwing.
            Assert.Equal("", INIHelper.Read("Manual", "A02", ini));
            File.WriteAllBytes(ini, shipped);
        }

        [Fact]
        public void EmptyBucketCheckBlocksStartUntilSavedOK()
        {
            try
            {
                // the shipped XML\EmptyBucketCheckScaleMode.xml holds no passed check
                Assert.True(ConfigJudge.GetEmptyBucketCheckScaleMode("1"));
                ConfigJudge.SaveEmptyBucketCheckScaleMode(true);
                Assert.False(ConfigJudge.GetEmptyBucketCheckScaleMode("1"));
                ConfigJudge.SaveEmptyBucketCheckScaleMode(false);
                Assert.True(ConfigJudge.GetEmptyBucketCheckScaleMode("1"));
                Assert.False(ConfigJudge.GetEmptyBucketCheckScaleMode("0"));
            }
            finally
            {
                // Resets the flag to false even when an assertion fails, leaving the shipped file
                // as the test found it.
                ConfigJudge.SaveEmptyBucketCheckScaleMode(false);
            }
        }
    }
}
