using System.Data;
using AutoScale.Forms;

namespace AutoScale.BarcodePrint
{
    /// <summary>
    /// Hands a report's rows to the print form (Frm_PrintSet_V2): TakeOver keeps the data and
    /// shows the form with the report's title lines; the form takes the data back with SendOut.
    /// </summary>
    public static class BarcodePrintMtd
    {
        private static DataSet printData;

        public static void TakeOver(DataSet data, string title, string title2, string title3)
        {
            printData = data;
            Frm_PrintSet_V2 frm = new Frm_PrintSet_V2();
            frm.title = title;
            frm.title2 = title2;
            frm.title3 = title3;
            frm.ShowDialog();
        }

        public static DataSet SendOut()
        {
            return printData;
        }
    }
}
