/*
 * Checks the Log singleton's folder and file naming, the Function hex and ASCII conversions used
 * for PLC values, and the Mtd input validators, each against fixed inputs.
 */
using System;
using System.Collections;
using System.IO;
using Common;
using Xunit;

namespace AutoScale.Tests
{
    public class CommonTests
    {
        [Fact]
        public void LogAppendsDatedLinesToItsTypeFolder()
        {
            // The expected path is LogPath/type name/yyyyMM, and the file is
            // prefix_yyyy-MM-dd.log, both built from the local date at run time.
            string dir = Path.Combine(Log.LogPath, Log.LogType.ReadmeLOg.ToString(), DateTime.Now.ToString("yyyyMM"));
            string file = Path.Combine(dir, "T1_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");
            if (File.Exists(file)) File.Delete(file);
            Log.GetIns().WriteReadmeLog(new ArrayList { "first" }, Log.LogType.ReadmeLOg, "T1");
            Log.GetIns().WriteErrorLog(new InvalidOperationException("boom"), Log.LogType.ReadmeLOg, "T1");
            string text = File.ReadAllText(file);
            Assert.Contains("] first", text);
            Assert.Contains("boom", text);
        }

        [Fact]
        public void FunctionConvertsPlcValues()
        {
            Function f = Function.GetIns();
            // "1234" read as hex is 0x1234 = 4660.
            Assert.Equal(4660, f.Convert16To10("1234"));
            Assert.Equal("00FF", f.Convert10To16(255, 4));
            // -2 written in four hex digits comes out as its 16-bit two's complement, FFFE.
            Assert.Equal("FFFE", f.Convert10To16(-2, 4));
            // "AB" then "C" padded: two registers each, low byte first
            Assert.Equal(new[] { "4241", "0000", "0043", "0000" }, f.ConvertStringToASCII(new[] { "AB", "C" }, 4, 2));
        }

        [Fact]
        public void InputRulesAcceptOnlyTheirForms()
        {
            Mtd mtd = new Mtd();
            // Surrounding spaces are accepted, but a trailing dot and a minus sign are rejected.
            Assert.True(mtd.isFloat(" 5.25 "));
            Assert.False(mtd.isFloat("5."));
            Assert.False(mtd.isFloat("-1"));
            Assert.True(mtd.isPosNum("12"));
            // Only whole numbers above zero pass; "0" and "1.5" fail.
            Assert.False(mtd.isPosNum("0"));
            Assert.False(mtd.isPosNum("1.5"));
            Assert.True(mtd.isRegularWords("A1_b-2"));
            // Letters, digits, "_" and "-" are accepted inside a word, but a leading underscore
            // and an inner space are not.
            Assert.False(mtd.isRegularWords("_A1"));
            Assert.False(mtd.isRegularWords("A 1"));
        }
    }
}
