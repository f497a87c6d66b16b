/*
 * Tests label printing by capturing the printer command lines that each print writes, then
 * checking them line by line. Printed gives each print its own temporary output file through
 * TSCLIB_OUT, so a test sees only the commands from its own print. One test checks the completion
 * label's cut barcode and the command lines around it. Another checks which weighing records the
 * error label prints, and in what form. The third rewrites PrintSettings.xml, runs the private
 * loader through reflection, then restores the file and loads it again. The error test adds a
 * label to the static LoadDeviceXml.printBarcodes list and never removes it, and the settings test
 * reloads that same list, so both share state with every other user of it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using AutoScale.BarcodePrint;
using AutoScale.Business.Common.SystemClass;
using AutoScale.Model;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// Labels through AutoScale.BarcodePrint.Printer on the labels of PrintSettings.xml; the label
    /// printer is the stubs/printer stand-in, which writes the printer commands to TSCLIB_OUT.
    /// </summary>
    public class BarcodePrintTests
    {
        static BarcodePrintTests()
        {
            FormHost.BaseDirectoryWithSeparator();
        }

        /// <summary>
        /// Sets TSCLIB_OUT to a new temporary file before the action runs and reads that file back
        /// afterwards, so the lines returned come only from this one print.
        /// </summary>
        static string[] Printed(Action print)
        {
            string file = Path.GetTempFileName();
            Environment.SetEnvironmentVariable("TSCLIB_OUT", file);
            print();
            string[] lines = File.ReadAllLines(file);
            File.Delete(file);
            return lines;
        }

        [Fact]
        public void CompletionLabelCarriesTheOrderAndTheBatchBarcode()
        {
            Printer printer = new Printer("MMicroScale01");
            WorkOrderCompletionBarcodeModel model = new WorkOrderCompletionBarcodeModel() { WorkOrderNo = "WO2026121301X", Batch = 3 };
            // The label's one code part takes the work order, cut to its length of 10.
            model.Barcode = printer.GetBarcode("BU", model);
            // "WO2026121301X" has 13 characters, and its first 10 give "WO20261213".
            Assert.Equal("WO20261213", model.Barcode);

            string[] lines = Printed(() => printer.PrintBarcode(model.WorkOrderNo, "3", "P1", 1250.5, model.Barcode, model));

            Assert.Equal("OPEN TSC", lines[0]);
            // Each asserted line must match exactly, so any change to the coordinates, font or
            // barcode settings loaded for MMicroScale01 breaks these asserts.
            Assert.Contains("WINDOWSFONT 20,20,32,0,0,0,\"Arial\",\"WO:WO2026121301X\"", lines);
            Assert.Contains("BARCODE 20,120,\"128\",60,1,0,2,2,\"WO20261213\"", lines);
            Assert.Equal("PRINT 1,1", lines.Last());
        }

        [Fact]
        public void ErrorLabelListsOnlyRecordsFlaggedTwoInChannelOrder()
        {
            // The four text fields are keyed RowError, NO1, NO2 and NO3 and have empty text, so
            // any printed text has to come from the model.
            PrintBarcode error = new PrintBarcode() { PrintName = "TSC", StationName = "T9Error", PrintQty = 1, printCodes = new List<PrintBarcode.PrintCode>() };
            error.printWords = new[] { "RowError", "NO1", "NO2", "NO3" }.Select(k => new PrintBarcode.PrintWord() { Key = k, Text = "", FaceName = "Arial" }).ToList();
            LoadDeviceXml.printBarcodes.Add(error);
            WorkOrderCompletionBarcodeModel model = new WorkOrderCompletionBarcodeModel() { WorkOrderNo = "WO1", Batch = 2, AlarmStation = "S1:" };
            model.listWeighingRecordModels = new List<WeighingRecordModel>()
            {
                new WeighingRecordModel() { ChannelNo_Sort = 7, PrintError = 2, WeighingValue = 0.012m },
                new WeighingRecordModel() { ChannelNo_Sort = 2, PrintError = 0, WeighingValue = 0.5m },
                new WeighingRecordModel() { ChannelNo_Sort = 4, PrintError = 2, WeighingValue = 0.003m },
                new WeighingRecordModel() { ChannelNo_Sort = 5, PrintError = 1, WeighingValue = 0.02m },
            };

            string[] words = Printed(() => new Printer("T9").PrintErrorBarcode(model)).Where(l => l.StartsWith("WINDOWSFONT")).ToArray();

            // Splitting WINDOWSFONT ...,"Arial","text" on `,"` puts the text at index 2, with the
            // closing quote trimmed off. Traced: RowError gets "S1:" and the flag-1 record's 0.02
            // printed as 20 g. The flag-2 records follow in channel order, 4 (0.003 as 3 g) and
            // then 7 (0.012 as 12 g). The flag-0 channel 2 does not appear, and NO3 stays empty.
            Assert.Equal(new[] { "S1:20 g", "[4]3 g", "[7]12 g", "" }, words.Select(l => l.Split(new[] { ",\"" }, StringSplitOptions.None)[2].TrimEnd('"')).ToArray());
        }

        /// <summary>
        /// A comment between the labels of PrintSettings.xml (the second loader, GetPrinterSettings, skips
        /// comments): the labels after it are still loaded into LoadDeviceXml.printBarcodes.
        /// </summary>
        [Fact]
        public void LabelsAfterACommentInPrintSettingsAreLoaded()
        {
            string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PrintSettings.xml");
            // The file is kept byte for byte, so the finally block can put it back exactly and
            // reload printBarcodes from it.
            byte[] shipped = File.ReadAllBytes(file);
            // GetPrinterSetting is private and static, so reflection reaches it. Invoke(null,
            // null) runs it again against the file now on disk.
            MethodInfo load = typeof(LoadDeviceXml).GetMethod("GetPrinterSetting", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                File.WriteAllText(file, "<Project><PrintSetting>"
                    + "<Label PrintName=\"TSC\" StationName=\"C1\" PrintQty=\"1\" />"
                    + "<!-- the second station -->"
                    + "<Label PrintName=\"TSC\" StationName=\"C2\" PrintQty=\"2\" />"
                    + "</PrintSetting></Project>");
                load.Invoke(null, null);
                // Equal compares the whole list, so after the loader runs, printBarcodes must hold
                // only these two labels, in file order. Any earlier entries, such as the T9Error
                // label added by the error test, must be gone.
                Assert.Equal(new[] { "C1 1", "C2 2" }, LoadDeviceXml.printBarcodes.Select(p => p.StationName + " " + p.PrintQty).ToArray());
            }
            finally
            {
                File.WriteAllBytes(file, shipped);
                load.Invoke(null, null);
            }
        }
    }
}
