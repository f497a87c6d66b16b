/*
 * Reads parameter values from a PLC over the Fatek protocol into four editable grids, writes one
 * grid back at a time, and edits manual-scale settings kept in XML. On load, the form picks the
 * device service `ds` from the Mtd flags and fills four DataTables with address rows through
 * bindDgv. It then starts one read per table, and each completion handler passes the returned
 * address-to-value map to bindPLCValues, which scales the values and binds the table to its grid.
 * A right-click stores a group name in cms1.Tag, and Save copies that name into the shared IOGroup
 * field before writing. After a successful write, the write-complete handler uses IOGroup to
 * choose which table to read back. GetManualParam and SaveManualParam move the manual-scale fields
 * to and from the ManualScaleParam XML node.
 */
using AutoScale.Business.Common.SystemClass;
using AutoScale.Forms.frmTemplates;
using Common;
using DeviceService;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace AutoScale.Forms
{
    public partial class frm_SystemConfig : FrmTemp1
    {
        /// <summary>
        /// fpLoad serves the read-back after a write, fpWrite serves writes, and fp serves the
        /// bucket command. Each operation replaces the field with a new instance and subscribes its
        /// handler afresh.
        /// </summary>
        FatekProtocol fpLoad;
        FatekProtocol fpWrite;
        FatekProtocol fp;

        /// <summary>
        /// One table per tab, each with at least the columns IOAddress and IOValue. bindDgv
        /// replaces these tables wholesale, and bindPLCValues fills IOValue and sets the table as
        /// its grid's DataSource.
        /// </summary>
        DataTable dtInchOn = new DataTable();
        DataTable dtInchOff = new DataTable();
        DataTable dtSOT = new DataTable();
        DataTable dtOther = new DataTable();
        /// <summary>
        /// This initial choice is overwritten in the Load handler. FirstOrDefault yields null when
        /// no service has the name; every later use of ds.IP then throws, and the surrounding catch
        /// shows the message.
        /// </summary>
        AutoScale.Business.Common.SystemClass.DeviceService ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();
        /// <summary>
        /// Shared group selector with the values InchOn, InchOff, SOT, Other or ALL. Load sets it
        /// to ALL, Save sets it to the right-clicked group, and both read-completion and
        /// write-completion handlers branch on it.
        /// </summary>
        string IOGroup = string.Empty;     // 项目参数设置点位分组绑定

        /// <summary>
        /// A separate protocol instance per group lets the four startup reads each report to their
        /// own handler, which binds a fixed group regardless of IOGroup.
        /// </summary>
        FatekProtocol fpLoad_InchOn = null;
        FatekProtocol fpLoad_InchOff = null;
        FatekProtocol fpLoad_SOT = null;
        FatekProtocol fpLoad_Other = null;

        public frm_SystemConfig()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order below is required: ds must be chosen and the tables loaded before any read is
        /// issued, because every read takes its addresses from the tables and its connection from
        /// ds.
        /// </summary>
        private void frm_SystemConfig_Load(object sender, EventArgs e)
        {
            try
            {
                // Below type 2 the fifth tab (index 4, tabOnLineScale in the designer order) is
                // removed. Reordering the tabs would make this remove a different page.
                if (Mtd.OnLineManualScaleType < 2)
                {
                    tabControl1.TabPages.RemoveAt(4);
                }
                else
                {
                    // Hides the bucket close-time label, its text box and its "(s)" unit label2
                    // together. GetManualParam still fills the hidden box.
                    if (!Mtd.MSBucket) { lbBucketAutoCloseTime.Visible = false; tbBucketAutoCloseTime.Visible = false; label2.Visible = false; }
                    
                    GetManualParam();
                }

                // FunctionType 1 selects SMicroScale01. FunctionType 0 together with MachineType
                // 24 selects MMicroScale2412. Every other combination selects MMicroScale01.
                if (Mtd.FunctionType == 1)
                {
                    ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "SMicroScale01").FirstOrDefault();
                }
                else if (Mtd.FunctionType == 0 && Mtd.MachineType == 24)
                {
                    ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale2412").FirstOrDefault();
                }
                else
                {
                    ds = LoadDeviceXml.listDeviceServices.Where(g => g.Name == "MMicroScale01").FirstOrDefault();
                }

                SetLanguage();

                List<string> ltIO_InchOn = new List<string>();
                // ALL makes bindDgv fetch all four tables in one call.
                IOGroup = "ALL";
                bindDgv();

                // The grids receive no DataSource until each read completes, so they stay empty if
                // a read never reports back.
                foreach (DataRow dr in dtInchOn.Rows)
                {
                    ltIO_InchOn.Add(dr["IOAddress"].ToString());
                }
                // LoadPLCValue_* rethrow any exception, for example from int.Parse on a
                // non-numeric port, so it lands in the catch below. In that case the later groups
                // are not read.
                LoadPLCValue_InchOn(ltIO_InchOn);

                List<string> ltIO_InchOff = new List<string>();
                foreach (DataRow dr in dtInchOff.Rows)
                {
                    ltIO_InchOff.Add(dr["IOAddress"].ToString());
                }
                LoadPLCValue_InchOff(ltIO_InchOff);

                List<string> ltIO_SOT = new List<string>();
                foreach (DataRow dr in dtSOT.Rows)
                {
                    ltIO_SOT.Add(dr["IOAddress"].ToString());
                }
                LoadPLCValue_SOT(ltIO_SOT);

                List<string> ltIO_Other = new List<string>();
                foreach (DataRow dr in dtOther.Rows)
                {
                    ltIO_Other.Add(dr["IOAddress"].ToString());
                }
                LoadPLCValue_Other(ltIO_Other);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Loads the address rows for the group in IOGroup through GetIO_Config, using INCH_ON_T,
        /// INCH_OFF_T, S_OV_T or OTHER. ALL loads all four; any other name leaves every table as it
        /// was. On an error the message is shown and the tables keep their previous contents.
        /// </summary>
        private void bindDgv()
        {
            try
            {
                AutoScale.BLL.Forms.B_SystemConfig BSysCfg = new AutoScale.BLL.Forms.B_SystemConfig();
                switch (IOGroup)
                {
                    case "InchOn":
                        dtInchOn = BSysCfg.GetIO_Config("1", "INCH_ON_T");
                        break;
                    case "InchOff":
                        dtInchOff = BSysCfg.GetIO_Config("1", "INCH_OFF_T");

                        break;
                    case "SOT":
                        dtSOT = BSysCfg.GetIO_Config("1", "S_OV_T");

                        break;
                    case "Other":
                        dtOther = BSysCfg.GetIO_Config("1", "OTHER");
                        break;
                    case "ALL":
                        dtInchOn = BSysCfg.GetIO_Config("1", "INCH_ON_T");
                        dtInchOff = BSysCfg.GetIO_Config("1", "INCH_OFF_T");
                        dtSOT = BSysCfg.GetIO_Config("1", "S_OV_T");
                        dtOther = BSysCfg.GetIO_Config("1", "OTHER");
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Read-back after a write, called from fpWrite_WriteMixedDataComplete. Its completion goes
        /// to fpLoad_ReadMixedDataComplete, which relies on IOGroup still naming the group that was
        /// written.
        /// </summary>
        private void LoadPLCValue(List<string> ltIO)
        {
            try
            {
                string[] addresses = ltIO.ToArray();

                // A new instance per call gives each read-back a single subscription to the
                // handler.
                fpLoad = new FatekProtocol();
                fpLoad.ReadMixedDataComplete += fpLoad_ReadMixedDataComplete;
                fpLoad.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadContinuousData, addresses);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// With a single group it rebinds only that table. With ALL the same dictionary is applied
        /// to all four tables, and rows whose address is absent get 0.
        /// </summary>
        private void fpLoad_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (IOGroup != "ALL")
                {
                    bindPLCValues(pointValue, IOGroup);
                }
                else
                {
                    bindPLCValues(pointValue, "InchOn");
                    bindPLCValues(pointValue, "InchOff");
                    bindPLCValues(pointValue, "SOT");
                    bindPLCValues(pointValue, "Other");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Writes a value into every row of the chosen table and then binds that table to its grid.
        /// A row whose address is in the dictionary gets the Convert16To10 result divided by 10;
        /// any other row gets 0. For example, a result of 125 shows as 12.5. An unknown group name
        /// does nothing.
        /// </summary>
        private void bindPLCValues(Dictionary<string, string> IOValues, string strGroup)
        {
            try
            {
                switch (strGroup)
                {
                    case "InchOn":
                        foreach (DataRow drInchOn in dtInchOn.Rows)
                        {
                            if (IOValues.Keys.Contains(drInchOn["IOAddress"].ToString()))
                            {
                                // Dividing by 10 turns the stored whole number into the
                                // one-decimal value shown. WriteIOValue multiplies by 10 again
                                // before writing.
                                drInchOn["IOValue"] = Convert.ToDecimal(new Function().Convert16To10(IOValues[drInchOn["IOAddress"].ToString()])) / 10;
                            }
                            else
                            {
                                drInchOn["IOValue"] = 0;
                            }
                        }
                        // Invoke runs the binding on the grid's own thread, whichever thread
                        // raised the completion. With AutoGenerateColumns off, only the designer's
                        // id, IOName and IOValue columns appear, matched by DataPropertyName.
                        dgvInchOn.Invoke(new Action(() =>
                    {
                        dgvInchOn.AutoGenerateColumns = false;
                        dgvInchOn.DataSource = dtInchOn;
                    }));
                        break;
                    case "InchOff":
                        foreach (DataRow drInchOff in dtInchOff.Rows)
                        {
                            if (IOValues.Keys.Contains(drInchOff["IOAddress"].ToString()))
                            {
                                drInchOff["IOValue"] = Convert.ToDecimal(new Function().Convert16To10(IOValues[drInchOff["IOAddress"].ToString()])) / 10;
                            }
                            else
                            {
                                drInchOff["IOValue"] = 0;
                            }
                        }
                        dgvInchOff.Invoke(new Action(() =>
                    {
                        dgvInchOff.AutoGenerateColumns = false;
                        dgvInchOff.DataSource = dtInchOff;
                    }));
                        break;
                    case "SOT":
                        foreach (DataRow drSOT in dtSOT.Rows)
                        {
                            if (IOValues.Keys.Contains(drSOT["IOAddress"].ToString()))
                            {
                                drSOT["IOValue"] = Convert.ToDecimal(new Function().Convert16To10(IOValues[drSOT["IOAddress"].ToString()])) / 10;
                            }
                            else
                            {
                                drSOT["IOValue"] = 0;
                            }
                        }
                        dgvSOT.Invoke(new Action(() =>
                    {
                        dgvSOT.AutoGenerateColumns = false;
                        dgvSOT.DataSource = dtSOT;
                    }));
                        break;
                    case "Other":
                        foreach (DataRow drOther in dtOther.Rows)
                        {
                            if (IOValues.Keys.Contains(drOther["IOAddress"].ToString()))
                            {
                                drOther["IOValue"] = Convert.ToDecimal(new Function().Convert16To10(IOValues[drOther["IOAddress"].ToString()])) / 10;
                                // This one address is divided by 10 a second time, so a raw 1234
                                // shows as 12.34. WriteIOValue applies the matching extra
                                // multiplication.
                                if (drOther["IOAddress"].ToString() == "D02725")
                                    drOther["IOValue"] = decimal.Parse(drOther["IOValue"].ToString()) / 10;
                            }
                            else
                            {
                                drOther["IOValue"] = 0;
                            }
                        }
                        dgvOther.Invoke(new Action(() =>
                    {
                        dgvOther.AutoGenerateColumns = false;
                        dgvOther.DataSource = dtOther;
                    }));
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same read as LoadPLCValue, but the completion always binds InchOn, independent of
        /// IOGroup.
        /// </summary>
        private void LoadPLCValue_InchOn(List<string> ltIO)
        {
            try
            {
                string[] addresses = ltIO.ToArray();

                fpLoad_InchOn = new FatekProtocol();
                fpLoad_InchOn.ReadMixedDataComplete += fpLoadInchOn_ReadMixedDataComplete;
                fpLoad_InchOn.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadContinuousData, addresses);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Startup read for the InchOff table; its completion always binds InchOff.
        /// </summary>
        private void LoadPLCValue_InchOff(List<string> ltIO)
        {
            try
            {
                string[] addresses = ltIO.ToArray();

                fpLoad_InchOff = new FatekProtocol();
                fpLoad_InchOff.ReadMixedDataComplete += fpLoadInchOff_ReadMixedDataComplete;
                fpLoad_InchOff.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadContinuousData, addresses);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Startup read for the SOT table; its completion always binds SOT.
        /// </summary>
        private void LoadPLCValue_SOT(List<string> ltIO)
        {
            try
            {
                string[] addresses = ltIO.ToArray();

                fpLoad_SOT = new FatekProtocol();
                fpLoad_SOT.ReadMixedDataComplete += fpLoadSOT_ReadMixedDataComplete;
                fpLoad_SOT.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadContinuousData, addresses);
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Startup read for the Other table; its completion always binds Other.
        /// </summary>
        private void LoadPLCValue_Other(List<string> ltIO)
        {
            try
            {
                string[] addresses = ltIO.ToArray();

                fpLoad_Other = new FatekProtocol();
                fpLoad_Other.ReadMixedDataComplete += fpLoadOther_ReadMixedDataComplete;
                fpLoad_Other.ReadMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.ReadContinuousData, addresses);
            }
            catch
            {
                throw;
            }
        }
        /// <summary>
        /// Each of these four handlers fixes its group name so that concurrent startup reads cannot
        /// bind into the wrong table. Errors are shown rather than passed back to the protocol
        /// object.
        /// </summary>
        private void fpLoadInchOn_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                bindPLCValues(pointValue, "InchOn");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void fpLoadInchOff_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                bindPLCValues(pointValue, "InchOff");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void fpLoadSOT_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                bindPLCValues(pointValue, "SOT");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void fpLoadOther_ReadMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                bindPLCValues(pointValue, "Other");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Writes the grid that was last right-clicked, as recorded in cms1.Tag by the MouseDown
        /// handlers.
        /// </summary>
        private void tsmiSave_Click(object sender, EventArgs e)
        {
            try
            {
                // Validate commits a cell still being edited, since the grids edit on enter.
                // Without it the value being typed would not yet be in the DataTable that is
                // written.
                this.Validate();
                AutoScale.BLL.Forms.B_SystemConfig BSysCfg = new AutoScale.BLL.Forms.B_SystemConfig();
                // IOGroup is set before the write so that the write-complete handler re-reads the
                // same group.
                IOGroup = cms1.Tag.ToString();
                switch (cms1.Tag.ToString())
                {
                    case "InchOn":
                        WriteIOValue(dtInchOn);
                        break;
                    case "InchOff":
                        WriteIOValue(dtInchOff);
                        break;
                    case "SOT":
                        WriteIOValue(dtSOT);
                        break;
                    case "Other":
                        WriteIOValue(dtOther);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Builds an n-by-2 array of address and encoded value from the rows in table order and
        /// sends it in one write. Any exception while building, such as a non-numeric cell, shows a
        /// message and nothing is written.
        /// </summary>
        private void WriteIOValue(DataTable dt)
        {
            try
            {
                string[,] addressValue = new string[dt.Rows.Count, 2];
                int len = 4;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    addressValue[i, 0] = dt.Rows[i]["IOAddress"].ToString();
                    // Width passed to Convert10To16: 8 for a 7-character address, 4 for any other
                    // length. It is recomputed per row, so the initial 4 never survives the loop.
                    len = addressValue[i, 0].Length == 7 ? 8 : 4;
                    // A DBNull or empty cell becomes "0", because DBNull.ToString() returns an
                    // empty string.
                    string value = dt.Rows[i]["IOValue"] != null && !string.IsNullOrEmpty(dt.Rows[i]["IOValue"].ToString()) ? dt.Rows[i]["IOValue"].ToString() : "0";
                    // Matches the extra division on read for this address: 1.25 becomes 12.5 here
                    // and 125 after the next step.
                    if (dt.Rows[i]["IOAddress"].ToString() == "D02725") value = (decimal.Parse(value) * 10).ToString();
                    // The value is scaled to tenths and cast to int, which truncates toward zero:
                    // 12.5 becomes 125, and 12.34 becomes 123. decimal.Parse follows the current
                    // culture, and a result outside the int range throws OverflowException.
                    addressValue[i, 1] = new Function().Convert10To16((int)(decimal.Parse(value) * 10), len);
                }
                fpWrite = new FatekProtocol();
                fpWrite.WriteMixedDataComplete += fpWrite_WriteMixedDataComplete;
                fpWrite.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.WriteContinuousData, addressValue);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Treats "0" under the first key of the reply as success. An empty reply makes First()
        /// throw, and the catch shows the exception text.
        /// </summary>
        private void fpWrite_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
            try
            {
                if (pointValue[pointValue.Keys.First()] == "0")
                {
                    List<string> ltIO = new List<string>();
                    // Gathers the written group's addresses in table order so the re-read returns
                    // what the PLC now holds. An unmatched IOGroup produces an empty list.
                    switch (IOGroup)
                    {
                        case "InchOn":
                            foreach (DataRow dr in dtInchOn.Rows)
                            {
                                ltIO.Add(dr["IOAddress"].ToString());
                            }
                            break;
                        case "InchOff":
                            foreach (DataRow dr in dtInchOff.Rows)
                            {
                                ltIO.Add(dr["IOAddress"].ToString());
                            }
                            break;
                        case "SOT":
                            foreach (DataRow dr in dtSOT.Rows)
                            {
                                ltIO.Add(dr["IOAddress"].ToString());
                            }
                            break;
                        case "Other":
                            foreach (DataRow dr in dtOther.Rows)
                            {
                                ltIO.Add(dr["IOAddress"].ToString());
                            }
                            break;
                        default:
                            break;
                    }

                    LoadPLCValue(ltIO);
                    // The message texts come from the dtLang table by key. A built-in text is used
                    // when no row matches.
                    DataRow[] drs = dtLang.Select(string.Format("ControlName='{0}'", "W0140"));
                    string strMessage = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "执行成功";
                    MessageBox.Show(strMessage);
                }
                else
                {
                    DataRow[] drs = dtLang.Select(string.Format("ControlName='{0}'", "W0172"));
                    string strMessage = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "执行失败";
                    MessageBox.Show(strMessage);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each right-click handler records its group name in cms1.Tag for tsmiSave_Click, then
        /// opens the menu at the cursor's screen position.
        /// </summary>
        private void dgvInchOn_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Tag = "InchOn";
                cms1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void dgvInchOff_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Tag = "InchOff";
                cms1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void dgvSOT_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Tag = "SOT";
                cms1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void dgvOther_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Tag = "Other";
                cms1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        private void dgvManualScale_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Tag = "ManualScale";
                cms1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        /// <summary>
        /// Wired to the tabOnLineScale page.
        /// </summary>
        private void tabPage5_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                cms1.Tag = "ManualScale";
                cms1.Show(Control.MousePosition.X, Control.MousePosition.Y);
            }
        }

        /// <summary>
        /// Attaching a handler replaces the grid's default error dialog with the bare exception
        /// message whenever a cell value cannot be committed or formatted. The same holds for the
        /// handlers below.
        /// </summary>
        private void dgvInchOn_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void dgvInchOff_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void dgvSOT_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void dgvOther_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void dgvManualScale_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            MessageBox.Show(e.Exception.Message);
        }

        private void dgvOther_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                dgvOther.Rows[e.RowIndex].Cells["UpdateTime4"].Value = DateTime.Now;
        }

        private void dgvSOT_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                dgvSOT.Rows[e.RowIndex].Cells["UpdateTime3"].Value = DateTime.Now;
        }

        private void dgvInchOff_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0)
                dgvInchOff.Rows[e.RowIndex].Cells["UpdateTime2"].Value = DateTime.Now;
        }

        private void dgvInchOn_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex != dgvInchOn.Columns["UpdateTime"].Index)
                dgvInchOn.Rows[e.RowIndex].Cells["UpdateTime"].Value = DateTime.Now;
        }

        //读空桶值
        private void btnGetEmptyBucketWt_Click(object sender, EventArgs e)
        {
            // Looks up the NextMeasurementFlag device in the OtherParametersSetting group and
            // writes Convert10To16(10, 4) to its address. If either lookup finds nothing, a
            // NullReferenceException is caught and shown.
            try
            {
                fp = new FatekProtocol();
                fp.ReadSeriesDataComplete += fp_ReadSeriesDataComplete;
                fp.WriteMixedDataComplete += fp_WriteMixedDataComplete;
                Group group = ds.listGroups.Where(d => d.Name == "OtherParametersSetting").FirstOrDefault();
                Device device = group.listDevices.Where(p => p.Title == "NextMeasurementFlag").FirstOrDefault();
                string[,] addressValue = new string[1, 2];
                addressValue[0, 0] = device.IO_Address;
                addressValue[0, 1] = new Function().Convert10To16(10, 4);

                fp.WriteMixedData(ds.IP, int.Parse(ds.Port), ds.StationNo, CommandCode.WriteContinuousData, addressValue);
                
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void fp_WriteMixedDataComplete(object sender, Dictionary<string, string> pointValue)
        {
        }

        void fp_ReadSeriesDataComplete(object sender, Dictionary<string, string> pointValue)
        {
        }

        /// <summary>
        /// Raised by SaveManualParam after the XML is saved, so subscribers can reload the
        /// settings.
        /// </summary>
        public delegate void delModifyFactoryConfig();
        public event delModifyFactoryConfig ModifySystemConfig;

        /// <summary>
        /// Fills the manual-scale fields from the first row of the ManualScaleParam node. A null or
        /// empty result leaves the fields unchanged. A missing column throws, and fields after it
        /// stay unfilled. Only "Y" checks the tare box.
        /// </summary>
        private void GetManualParam()
        {
            try
            {
                DataTable dt = XMLHelper.GetXmlToDataTable("ManualScaleParam");
                if (dt != null && dt.Rows.Count > 0)
                {
                    this.tbZeroUpperlimit.Text = dt.Rows[0]["ZeroUpperlimit"].ToString();
                    this.tbZeroLowerlimit.Text = dt.Rows[0]["ZeroLowerlimit"].ToString();
                    this.tbZeroStableTimes.Text = dt.Rows[0]["ZeroStableTimes"].ToString();
                    this.tbWeightStableTimes.Text = dt.Rows[0]["WeightStableTimes"].ToString();
                    this.ManualTareCheckBox.Checked = dt.Rows[0]["IsManualTare"].ToString() == "Y";
                    this.tbBucketAutoCloseTime.Text = dt.Rows[0]["BucketAutoCloseTime"].ToString();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Checks the five fields in screen order and stops at the first that is blank or not a
        /// decimal. It then shows the template message with that field's label, trailing ASCII or
        /// full-width colon removed, and selects the field's text. The bucket time is checked even
        /// when hidden, so it must still hold a number.
        /// </summary>
        private void SaveManualParam()
        {
            try
            {
                decimal numZeroUpperlimit = 0;
                decimal numZeroLowerlimit = 0;
                decimal numZeroStableTimes = 0;
                decimal numWeightStableTimes = 0;
                decimal numBucketAutoCloseTime = 0;
                DataRow[] drs = dtLang.Select(string.Format("ControlName='{0}'", "A0027"));
                // The template's {0} receives the label text, for example the zero-upper label
                // without its colon.
                string sMsg = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "{0}必须为数字格式！";
                if (string.IsNullOrWhiteSpace(this.tbZeroUpperlimit.Text) || !decimal.TryParse(this.tbZeroUpperlimit.Text, out numZeroUpperlimit))
                {
                    sMsg = string.Format(sMsg, lbZeroUpper.Text.Replace(":", "").Replace("：", ""));
                    MessageBox.Show(sMsg);
                    this.tbZeroUpperlimit.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.tbZeroLowerlimit.Text) || !decimal.TryParse(this.tbZeroLowerlimit.Text, out numZeroLowerlimit))
                {
                    sMsg = string.Format(sMsg, lbZeroLower.Text.Replace(":", "").Replace("：", ""));
                    MessageBox.Show(sMsg);
                    this.tbZeroLowerlimit.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.tbZeroStableTimes.Text) || !decimal.TryParse(this.tbZeroStableTimes.Text, out numZeroStableTimes))
                {
                    sMsg = string.Format(sMsg, lbZeroStableTimes.Text.Replace(":", "").Replace("：", ""));
                    MessageBox.Show(sMsg);
                    this.tbZeroStableTimes.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.tbWeightStableTimes.Text) || !decimal.TryParse(this.tbWeightStableTimes.Text, out numWeightStableTimes))
                {
                    sMsg = string.Format(sMsg, lbWeightStableTimes.Text.Replace(":", "").Replace("：", ""));
                    MessageBox.Show(sMsg);
                    this.tbWeightStableTimes.SelectAll();
                    return;
                }
                if (string.IsNullOrWhiteSpace(this.tbBucketAutoCloseTime.Text) || !decimal.TryParse(this.tbBucketAutoCloseTime.Text, out numBucketAutoCloseTime))
                {
                    sMsg = string.Format(sMsg, lbBucketAutoCloseTime.Text.Replace(":", "").Replace("：", ""));
                    MessageBox.Show(sMsg);
                    this.tbBucketAutoCloseTime.SelectAll();
                    return;
                }
                // Stores the parsed decimals, not the raw text, so input such as " 5 " is saved as
                // "5". Y/N for the tare flag matches what GetManualParam reads.
                Dictionary<string, string> paramList = new Dictionary<string, string>();
                paramList.Add("ZeroUpperlimit", numZeroUpperlimit.ToString());
                paramList.Add("ZeroLowerlimit", numZeroLowerlimit.ToString());
                paramList.Add("ZeroStableTimes", numZeroStableTimes.ToString());
                paramList.Add("WeightStableTimes", numWeightStableTimes.ToString());
                paramList.Add("IsManualTare", this.ManualTareCheckBox.Checked ? "Y" : "N");
                paramList.Add("BucketAutoCloseTime", numBucketAutoCloseTime.ToString());
                XMLHelper.SaveXMLNodesValue("ManualScaleParam", paramList);
                // Subscribers are notified only after the XML write succeeds; a failed save raises
                // the catch instead.
                if (ModifySystemConfig != null) ModifySystemConfig();
                DoDelegCommon(null);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
