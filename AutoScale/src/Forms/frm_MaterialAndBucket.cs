/*
 * Lets the user edit two grids: a materials list (dgvPN) and a bucket-to-part assignment
 * (dgvBucket), each bound to a DataTable loaded through B_MaterialAndBucket. Every bind method
 * also keeps a copy of the freshly loaded table, so the save handlers can pass the before and
 * after tables to AddtOperationLog. On Load, the material grid, the part-number list for the
 * bucket combo column and the bucket grid are bound in that order. Right-click menus drive add,
 * delete and save; saving writes through the business layer and then rebinds, which resets the
 * copies.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AutoScale.BLL.Forms;
namespace AutoScale.Forms
{
    public partial class frm_MaterialAndBucket : frmTemplates.FrmTemp1
    {
        /// <summary>
        /// Live data source of dgvPN: grid edits and row removals land here, and tsmSave_Click
        /// passes it to SaveParts. bindDGV replaces it each time.
        /// </summary>
        DataTable dtPN = new DataTable();
        DataTable dtBucket = new DataTable();
        /// <summary>
        /// Snapshots of the tables as loaded, compared against the live tables in the operation
        /// log. They are retaken on every rebind, so each save logs only the changes made since the
        /// last load.
        /// </summary>
        DataTable OlddtPN = new DataTable();
        DataTable OlddtBucket = new DataTable();


        public frm_MaterialAndBucket()
        {
            InitializeComponent();
        }

        private void frm_MaterialAndBucket_Load(object sender, EventArgs e)
        {
            // The bucket tab is removed only when MachineType is 99, FunctionType is 3 and
            // MSBucket is false. Setting Parent to null detaches tabPage2 from tabControl1,
            // although the bucket grid is still bound below.
            if (Common.Mtd.MachineType == 99 && Common.Mtd.FunctionType == 3)
            {
                if (!Common.Mtd.MSBucket)
                {
                    tabPage2.Parent = null;
                }
            }
            bindDGV();
          
            // The part-number list for the combo column is filled before the bucket rows are
            // bound, so bound values have a list to match.
            bindMachine();
            BindTanksMaterial();
            SetLanguage();
        }

        private void bindDGV()
        {
            try
            {
                BLL.B_WordBank BWB = new BLL.B_WordBank();
                // The Units cell stores WordCode and shows WordName.
                Units.DisplayMember = "WordName";
                Units.ValueMember = "WordCode";
                Units.DataSource = BWB.GetWords("Units", 3,null);
                BLL.Forms.B_MaterialAndBucket MyB_MaterialAndBucket = new BLL.Forms.B_MaterialAndBucket();
                dtPN = MyB_MaterialAndBucket.GetMaterials();
                dgvPN.AutoGenerateColumns = false;
                dgvPN.DataSource = dtPN;
                // Copy is taken instead of keeping a reference, so later edits to dtPN do not
                // change the snapshot.
                OlddtPN = ((DataTable)dgvPN.DataSource).Copy();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
        private void bindMachine()
        {
            try
            {
                BLL.Forms.B_MaterialAndBucket MyB_MaterialAndBucket = new BLL.Forms.B_MaterialAndBucket();
                cbPartNo.DisplayMember = "PartName";
                // The stored value comes from the list's cbPartNo column, the same name as the
                // grid column's DataPropertyName, while PartName is shown.
                cbPartNo.ValueMember = "cbPartNo";
                cbPartNo.DataSource = MyB_MaterialAndBucket.GetPartNoList();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

        }
        /// <summary>
        /// 鼠标右键菜单
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvPN_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)//目标元素及鼠标右键
            {
                // Header clicks have index -1 and are ignored here. Selecting the clicked row and
                // making it current ensures that SelectedRows[0], used by tsmDelete_Click, is the
                // row under the mouse.
                if (e.RowIndex >= 0 && e.ColumnIndex >= 0)//判断鼠标点击是否在行和列上
                {
                    if (!dgvPN.Rows[e.RowIndex].Selected)//判断鼠标点击的行是不是被选中了
                    {
                        dgvPN.ClearSelection();//清除dataGridView中被选中的数据
                        dgvPN.Rows[e.RowIndex].Selected = true;//将鼠标点击的行，被选中
                    }
                    if (dgvPN.SelectedRows.Count == 1)//数据被选中的行数为0或大于1时做跳过
                    {
                        dgvPN.CurrentCell = dgvPN.Rows[e.RowIndex].Cells[e.ColumnIndex];//将鼠标点击的单元格做为CurrentCell
                    }

                    CMS_PN.Show(MousePosition.X, MousePosition.Y);//在鼠标的当前位置打开菜单CMS_PN
                }
            }
        }
        private void dgvPN_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)//目标为dataGridView且鼠标右键
            {
                CMS_PN.Show(MousePosition.X, MousePosition.Y);
            }
        }
        /// <summary>
        /// 菜单选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmAdd_Click(object sender, EventArgs e)
        {
            frm_Material_Add frm = new frm_Material_Add();
            // When the add dialog raises EndAddPart, all three bindings are reloaded so the new
            // part appears in both grids. ShowDialog blocks until the dialog closes.
            frm.EndAddPart += () =>
            {
                bindDGV();
                bindMachine();
                BindTanksMaterial();
            };
            frm.ShowDialog();
        }
        /// <summary>
        /// 菜单选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmDelete_Click(object sender, EventArgs e)
        {
            if (dgvPN.SelectedRows.Count > 0)
            {
                try
                {
                    BLL.Forms.B_MaterialAndBucket MyB_MaterialAndBucket = new BLL.Forms.B_MaterialAndBucket();
                    // The delete is refused when CanBeDelete returns false for the PartNo text.
                    // Otherwise the row is removed from the grid and its bound table only, and it
                    // stays unsaved until the Save item passes dtPN to SaveParts.
                    if (MyB_MaterialAndBucket.CanBeDelete(dgvPN.SelectedRows[0].Cells["PartNo"].Value.ToString()))
                        dgvPN.Rows.RemoveAt(dgvPN.SelectedRows[0].Index);
                    else
                    {
                        // Message text is looked up by key in dtLang, with the built-in text used
                        // when no row matches.
                        DataRow[] drs = dtLang.Select("ControlName='W0172'");
                        string msgS = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "执行失败!";
                        MessageBox.Show(msgS);
                        return;
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
            }
        }

        /// <summary>
        /// 菜单选择按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmSave_Click(object sender, EventArgs e)
        {
            try
            {
                BLL.Forms.B_MaterialAndBucket MyB_MaterialAndBucket = new BLL.Forms.B_MaterialAndBucket();
                // Validate commits the cell still being edited into the bound table; without it,
                // the last typed value could be missing from the save.
                this.Validate();
                MyB_MaterialAndBucket.SaveParts(dtPN, dgvPN);
                // Logging must run before bindDGV, which replaces both OlddtPN and dtPN.
                AddtOperationLog(OlddtPN, dtPN, dgvPN, "W0002", 1);//操作日志
                bindDGV();
                bindMachine();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        private void dgvPN_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

            MessageBox.Show(e.Exception.Message);

        }
        /// <summary>
        /// 原料绑定
        /// </summary>
        private void BindTanksMaterial()
        {
            try
            {
                BLL.Forms.B_MaterialAndBucket MyB_MaterialAndBucket = new BLL.Forms.B_MaterialAndBucket();
                // Only buckets of the current machine's MachineID are loaded.
                dtBucket = MyB_MaterialAndBucket.GetBuckets(Common.Mtd.MachineID); ;
                dgvBucket.AutoGenerateColumns = false;
                dgvBucket.DataSource = dtBucket;
                OlddtBucket = ((DataTable)dgvBucket.DataSource).Copy();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }
        private void dgvBucket_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)//目标为dataGridView且鼠标右键
            {
                CMS_Bucket.Show(MousePosition.X, MousePosition.Y);
            }
        }

        public delegate void ParamEventArgs();
        /// <summary>
        /// Raised after a successful bucket save. It stays null when no subscriber is attached,
        /// hence the check before the call.
        /// </summary>
        public event ParamEventArgs ModifyBucketConfig;
        private void tsmSaveBucket_Click(object sender, EventArgs e)
        {
            try
            {
                this.Validate();
                string msgS = string.Empty;

                //判断各料桶中料号是否重复
                List<string> listNo = new List<string>();
                foreach (DataGridViewRow dgvr in dgvBucket.Rows)
                {
                    // Find returns the matching text or null. Example: the rows hold A, B, A; at
                    // the third row Find returns "A", so the save stops before anything is
                    // written. An empty part number makes Find return "", which IsNullOrEmpty
                    // treats as no duplicate, so several empty cells pass.
                    if (!string.IsNullOrEmpty(listNo.Find(o => o == dgvr.Cells["cbPartNo"].Value.ToString())))
                    {
                        DataRow[] drs = dtLang.Select("ControlName='W0018'");
                        msgS = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "各料桶中有重复料号";
                        MessageBox.Show(msgS);
                        return;
                    }
                    listNo.Add(dgvr.Cells["cbPartNo"].Value.ToString());
                }

                B_MaterialAndBucket MyB_MaterialAndBucket = new BLL.Forms.B_MaterialAndBucket();
                DataTable dt=MyB_MaterialAndBucket.getBucketStocks();

                //如果有料号修改则判断是还有存量，存档将料桶存量修改为0
                string partNo = string.Empty, bucketNo = string.Empty;
                foreach(DataGridViewRow dgvr in dgvBucket.Rows)
                {
                    bucketNo = dgvr.Cells["BucketNo"].Value.ToString();
                    partNo = dgvr.Cells["cbPartNo"].Value.ToString();

                    // Selects stock rows for this bucket whose MaterialNo differs from the part
                    // now chosen in the grid. Example: the stock lists bucket B1 with M1 and the
                    // grid now has M2, so the message names B1 and M1. Only the first such bucket
                    // is reported, because of the break.
                    var q = from r in dt.AsEnumerable() where r.Field<string>("BucketNo").Equals(bucketNo) && !r.Field<string>("MaterialNo").Equals(partNo) select r;
                    if (q != null && q.ToList().Count > 0)
                    {
                        partNo = q.FirstOrDefault().Field<string>("MaterialNo");
                        DataRow[] drs = dtLang.Select("ControlName='W0674'");
                        msgS = drs.Length > 0 ? drs[0]["ControlText"].ToString() : "料桶[{0}]中料号[{1}]还有存量，若存档存量将被清零，确认存档？";
                        msgS = string.Format(msgS, bucketNo, partNo);
                        break;
                    }
                }

                // msgS is non-empty only when a changed bucket was found; answering No cancels the
                // whole save.
                if(!string.IsNullOrWhiteSpace(msgS))
                    if (MessageBox.Show(msgS, "Message", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                        return;

                MyB_MaterialAndBucket.SaveBuckets(dtBucket, dgvBucket);
                AddtOperationLog(OlddtBucket, dtBucket, dgvBucket, "W0011", 3);//操作日志

                // uptBucketStocks runs only when a changed bucket was found and the user
                // confirmed, after the assignments are saved and logged.
                if (!string.IsNullOrWhiteSpace(msgS)) MyB_MaterialAndBucket.uptBucketStocks(dtBucket);
                   
                if (this.ModifyBucketConfig != null)
                    this.ModifyBucketConfig();
                // The ModifyBucketConfig event, then DoDelegCommon, run before the rebind resets
                // dtBucket and OlddtBucket.
                DoDelegCommon();
                BindTanksMaterial();

              
                   
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }
        }

        private void dgvBucket_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Stamps the hidden EditTime cell with local time whenever an edit ends, even if the
            // value is unchanged.
            dgvBucket.Rows[e.RowIndex].Cells["EditTime"].Value = DateTime.Now;
        }
    }
}
