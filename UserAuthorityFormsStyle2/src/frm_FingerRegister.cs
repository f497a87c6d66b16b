/*
 * Lets an operator enroll a fingerprint for one user through the fingerprint ActiveX control, then
 * store it in the database and in the control's in-memory cache. On Load, and again from the
 * connect button, InitLoadSensor starts the engine, wires its events and reloads every stored
 * template into a fresh cache whose handle lives in fpcHandle. The register button starts an
 * enrollment, and the control reports images and quality through OnImageReceived and OnFeatureInfo
 * and the outcome through OnEnroll. OnEnroll checks the new template against the cache before
 * saving. Messages come from the inherited dtLang table, with built-in text when a key is missing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using UserAuthority.Common;
using UserAuthority.Model;
using UserAuthority.BLL;

namespace UserAuthority.FormsStyle2
{
    public partial class frm_FingerRegister : frm_template
    {
        /// <summary>
        /// Leaves txtUserNo.Tag unset; OnEnroll reads the user number from that Tag when it saves a
        /// template.
        /// </summary>
        public frm_FingerRegister()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The text box shows number and name joined by a dash, e.g. "U01-Admin" for UserNo "U01"
        /// and UserName "Admin", while Tag keeps only "U01" for saving.
        /// </summary>
        public frm_FingerRegister(string UserNo, string UserName)
        {
            InitializeComponent();
            txtUserNo.Text = UserNo + "-" + UserName;
            txtUserNo.Tag = UserNo;
        }
        /// <summary>
        /// Raised with no arguments, and only after a new template has been saved to both the
        /// database and the cache.
        /// </summary>
        public delegate void delAddUserFinger();
        public event delAddUserFinger EAddUserFinger;
        /// <summary>
        /// Filled by GetRegedFingerTemp; its FingerFPID and FingerTemplate columns become the
        /// entries of dicRegedFingerTemp.
        /// </summary>
        DataTable dtRegedFingerTemp;
        /// <summary>
        /// Shared result of every dtLang lookup in this form; each lookup overwrites it.
        /// </summary>
        DataRow[] dr = null;

        B_User bUser = new B_User();
        /// <summary>
        /// Maps fingerprint ID to stored template string; rebuilt from scratch on each successful
        /// connect.
        /// </summary>
        Dictionary<int, string> dicRegedFingerTemp = new Dictionary<int, string>();
        /// <summary>
        /// Handle of the control's fingerprint cache, set during connect, replaced when all
        /// templates are reloaded, and passed to every cache call.
        /// </summary>
        int fpcHandle;
        #region 页面加载
        /// <summary>
        /// AfterLoad from the base form was attached in the base constructor, before this handler,
        /// so dtLang is already filled when the sensor connect starts.
        /// </summary>
        private void frm_FingerRegister_Load(object sender, EventArgs e)
        {
            try
            {
                // OnImageReceived returns without drawing while this flag is false.
                Mtd.IsFingerRegister = true;
                InitLoadSensor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 页面关闭
        /// <summary>
        /// Stops the fingerprint engine started by FingerSensorConnect when the form closes.
        /// </summary>
        private void frm_FingerRegister_FormClosed(object sender, FormClosedEventArgs e)
        {
            this.axZKFPEngX1.EndEngine();
        }
        #endregion

        #region 连接设备
        /// <summary>
        /// Retries the whole connect-and-reload sequence; InitLoadSensor disables this button again
        /// once a connect succeeds.
        /// </summary>
        private void btnConnectSensor_Click(object sender, EventArgs e)
        {
            try
            {
                InitLoadSensor();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 指纹登记
        private void btnRegister_Click(object sender, EventArgs e)
        {
            try
            {
                // An enrollment already in progress is cancelled so BeginEnroll starts a fresh
                // count.
                if (axZKFPEngX1.IsRegister)
                {
                    axZKFPEngX1.CancelEnroll();
                }
                // The number of presses comes from Mtd.EnrollCount; with 3, the {0} in the message
                // below becomes 3.
                axZKFPEngX1.EnrollCount = Mtd.EnrollCount;
                axZKFPEngX1.BeginEnroll();
                dr = dtLang.Select("ControlName='W1182'");
                string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "指纹登记开始,请按压{0}次指纹";
                this.lblMsg.Text = string.Format(txt, Mtd.EnrollCount);
                // Stays disabled until OnEnroll re-enables it, so a second enrollment cannot be
                // started on top of the running one.
                this.btnRegister.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 获取指纹图像(axZKFPEngX1事件)
        private void axZKFPEngX1_OnImageReceived(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnImageReceivedEvent e)
        {
            try
            {
                if (!Mtd.IsFingerRegister) return;//如果窗体不再打开,则直接返回
                // Draws straight onto the picture box through a temporary device context; the HDC
                // has to be released before the Graphics is disposed.
                System.Drawing.Graphics graphics = pictureBox1.CreateGraphics();
                System.IntPtr hDC = graphics.GetHdc();
                // PrintImageAt takes the device context as an int, hence the conversion of the
                // handle.
                int hDCInt = hDC.ToInt32();
                this.axZKFPEngX1.PrintImageAt(hDCInt, 0, 0, this.axZKFPEngX1.ImageWidth, this.axZKFPEngX1.ImageHeight);
                graphics.ReleaseHdc(hDC);
                graphics.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 指纹登记特征值(axZKFPEngX1事件)
        private void axZKFPEngX1_OnFeatureInfo(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnFeatureInfoEvent e)
        {
            try
            {
                if (!axZKFPEngX1.IsRegister) return;//窗体重新打开,之前打开的窗体指纹特征值返回也进这个方法,这里要过滤一下

                this.lblMsg.Text = "";
                String strShow = String.Empty;
                // The minimum quality is pushed to the control on each feature event, taken from
                // Mtd.LowestQuality.
                axZKFPEngX1.LowestQuality = Mtd.LowestQuality;
                int nFakeStatus = axZKFPEngX1.LastQuality;
                // A quality value of zero selects the progress message; any other value selects
                // the rejection message.
                if (e.aQuality == 0)
                {
                    dr = dtLang.Select("ControlName='W1183'");
                    string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "已登记{1}次,需再按指纹{2}次";
                    // {0} is EnrollCount, {1} is EnrollCount − (EnrollIndex − 1) and {2} is
                    // EnrollIndex − 1; with EnrollCount 3 and EnrollIndex 2 that gives 3, 2 and
                    // "1".
                    strShow = string.Format(txt, axZKFPEngX1.EnrollCount, axZKFPEngX1.EnrollCount - (axZKFPEngX1.EnrollIndex - 1), (axZKFPEngX1.EnrollIndex - 1).ToString());
                }
                else
                {
                    dr = dtLang.Select("ControlName='W1176'");
                    strShow = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "当前指纹质量不合格";
                }
                this.lblMsg.Text = strShow;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 指纹登记结果(axZKFPEngX1事件)
        private void axZKFPEngX1_OnEnroll(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnEnrollEvent e)
        {
            try
            {
                this.lblMsg.Text = "";
                // A false result means the control did not accept the enrollment; the message
                // reports the configured press count.
                if (!e.actionResult)
                {
                    dr = dtLang.Select("ControlName='W1184'");
                    string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "登记失败,{0}次登记的指纹不一致";
                    MessageBox.Show(string.Format(txt, Mtd.EnrollCount));
                }
                else
                {
                    // "10" matches the FPEngineVersion set in FingerSensorConnect; an empty string
                    // goes to the empty-template branch.
                    string strRegTemp = axZKFPEngX1.GetTemplateAsStringEx("10");
                    if (strRegTemp.Length > 0)
                    {
                        // Matching against every cached template rejects a finger already enrolled
                        // for any user; -1 means no match, and any other value is taken as the ID
                        // of the existing finger.
                        int fingerFPID = IdentificationInFPCacheDB(fpcHandle, strRegTemp);
                        if (fingerFPID == -1)
                        {
                            UserFingerModel ufm = new UserFingerModel();
                            ufm.UserNo = txtUserNo.Tag.ToString();
                            ufm.FingerTemplate = strRegTemp;
                            ufm.Notes = this.txtNotes.Text.Trim();

                            Int32 nFPID = 0;
                            // The database assigns the new fingerprint ID through nFPID, which
                            // becomes the cache key, so later duplicate checks report that same
                            // ID.
                            bool bAddToDB = bUser.AddUserFinger(ufm, out nFPID);
                            // Runs whatever the database result was; the template string is added
                            // without decoding, and success needs both adds to return true.
                            bool bAddToFPCacheDB = AddRegTemplateStrToFPCacheDB(fpcHandle, nFPID, strRegTemp);
                            if (bAddToDB && bAddToFPCacheDB)
                            {
                                this.txtNotes.Text = "";
                                // Notes are cleared only on success, so a failed save keeps the
                                // operator's text.
                                if (EAddUserFinger != null) EAddUserFinger();

                                dr = dtLang.Select("ControlName='W1185'");
                                string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "登记成功";
                                MessageBox.Show(txt);
                            }
                            else
                            {
                                dr = dtLang.Select("ControlName='W1186'");
                                string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "登记失败";
                                MessageBox.Show(txt);
                            }
                        }
                        else
                        {
                            // Looks up which user owns the matched ID so the message can name
                            // them.
                            string userNo = bUser.GetUserByFingerFPID(fingerFPID);
                            dr = dtLang.Select("ControlName='W1187'");
                            string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "当前指纹已登记,用户编号[{0}],指纹编号[{1}]";
                            MessageBox.Show(string.Format(txt, userNo, fingerFPID));
                        }
                    }
                    else
                    {
                        dr = dtLang.Select("ControlName='W1188'");
                        string txt = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "登记失败,指纹模板为空";
                        MessageBox.Show(txt);
                    }
                }
                // Reached on every path that does not throw: success, mismatch, duplicate, failed
                // save or empty template.
                this.btnRegister.Enabled = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 初始化加载指纹仪及指纹模板
        /// <summary>
        /// Connect, UI update and template reload run in that order within one BackgroundWorker
        /// cycle; the reload needs the engine started by the connect.
        /// </summary>
        private void InitLoadSensor()
        {
            try
            {
                bool isSensorConnect = false;
                this.lblMsg.Text = "";
                // The connect is started from a worker thread and run on the UI thread that owns
                // the control.
                var b = new System.ComponentModel.BackgroundWorker();
                b.DoWork += (send, args) =>
                {
                    // Invoke blocks the worker until FingerSensorConnect returns, and its result
                    // goes into the captured local that RunWorkerCompleted reads.
                    isSensorConnect = (bool)this.Invoke(new Func<bool>(FingerSensorConnect));
                };
                b.RunWorkerCompleted += (send, args) =>
                {
                    // IsHandleCreated is false once the form's window is gone, so a form closed
                    // during the connect gets no updates.
                    if (this != null && this.IsHandleCreated)
                    {
                        //注意:进入匿名方法的临时变量必需在外面定义,不然就会引起一些不想要的结果
                        this.Invoke(new Action(() =>
                        {
                            #region 更新控件
                            //更新控件
                            if (!isSensorConnect)
                            {
                                dr = dtLang.Select("ControlName='W1174'");
                                this.lblMsg.Text = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "指纹设备连接失败";
                                this.btnConnectSensor.Enabled = true;
                                // On failure the connect button is re-enabled for a retry and
                                // registration is blocked; success below does the reverse.
                                this.btnRegister.Enabled = false;
                            }
                            else
                            {
                                dr = dtLang.Select("ControlName='W1173'");
                                this.lblMsg.Text = dr.Length > 0 ? dr[0]["ControlText"].ToString() : "指纹设备连接成功";
                                this.btnConnectSensor.Enabled = false;
                                this.btnRegister.Enabled = true;
                            }
                            #endregion
                        }));
                        // Templates are reloaded only after a successful connect, which created
                        // the engine and cache they go into.
                        if (!isSensorConnect) return;

                        try
                        {
                            GetRegedFingerTemp();
                            // Replaces the cache created during connect with a fresh one holding
                            // every stored template.
                            AddAllRegTemplateToFPCacheDB(dicRegedFingerTemp);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message);
                        }
                    }
                    b.Dispose();
                };

                b.RunWorkerAsync();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        #endregion

        #region 获取已注册的指纹模板
        private void GetRegedFingerTemp()
        {
            try
            {
                // A new dictionary on each call, so templates no longer in the database are absent
                // from the next reload.
                dicRegedFingerTemp = new Dictionary<int, string>();
                dtRegedFingerTemp = bUser.GetUserFingers("");
                if (dtRegedFingerTemp.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtRegedFingerTemp.Rows)
                    {
                        // Dictionary.Add throws on a repeated FingerFPID and Convert.ToInt32 on a
                        // non-numeric one; either exception reaches the catch in InitLoadSensor.
                        dicRegedFingerTemp.Add(Convert.ToInt32(dr["FingerFPID"].ToString()), dr["FingerTemplate"].ToString());
                    }
                }
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region 连接指纹仪

        private bool FingerSensorConnect()
        {
            bool isConn = false;
            try
            {
                // Ending the engine first lets a repeated connect start from a stopped engine.
                this.axZKFPEngX1.EndEngine();
                this.axZKFPEngX1.FakeFunOn = 1;
                if (this.axZKFPEngX1.InitEngine() == 0)//没有返回错误即可
                {
                    axZKFPEngX1.FPEngineVersion = "10";
                    // The cache handle is created only when InitEngine succeeds and is kept for
                    // the enrollment checks.
                    fpcHandle = this.axZKFPEngX1.CreateFPCacheDB();

                    // The three event handlers are attached here rather than in the designer, so
                    // they are wired only after the engine has started.
                    this.axZKFPEngX1.OnImageReceived += new AxZKFPEngXControl.IZKFPEngXEvents_OnImageReceivedEventHandler(this.axZKFPEngX1_OnImageReceived);
                    this.axZKFPEngX1.OnFeatureInfo += new AxZKFPEngXControl.IZKFPEngXEvents_OnFeatureInfoEventHandler(this.axZKFPEngX1_OnFeatureInfo);
                    this.axZKFPEngX1.OnEnroll += new AxZKFPEngXControl.IZKFPEngXEvents_OnEnrollEventHandler(this.axZKFPEngX1_OnEnroll);
                    isConn = true;
                }
                else
                {
                    this.axZKFPEngX1.EndEngine();
                    isConn = false;
                }
            }
            catch
            {
                // Any exception from the control counts as a failed connect instead of reaching
                // the caller.
                isConn = false;
            }
            return isConn;
        }
        #endregion

        #region 添加所有已注册的指纹模板到指纹仪缓存(API事件)
        /// <summary>
        /// 将用户指纹增加到指纹内存缓存数据库
        /// </summary>
        /// <param name="dicFingerTemp">从数据库中获取的用户指纹模板</param>
        private bool AddAllRegTemplateToFPCacheDB(Dictionary<int, string> dicFingerTemp)
        {
            bool isSucc = false;
            try
            {
                // Freeing the old cache before creating a new one keeps a reload from adding the
                // same templates twice.
                axZKFPEngX1.FreeFPCacheDB(fpcHandle);
                fpcHandle = axZKFPEngX1.CreateFPCacheDB();
                // Stops at the first template the control rejects and returns false; an empty
                // dictionary also returns false because isSucc starts false.
                foreach (int fingerFPID in dicFingerTemp.Keys)
                {
                    string strRegTemp = dicFingerTemp[fingerFPID];
                    isSucc = AddRegTemplateToFPCacheDB(fpcHandle, fingerFPID, strRegTemp);
                    if (!isSucc)
                    {
                        break;
                    }
                }
            }
            catch
            {
                return isSucc;
            }
            return isSucc;
        }
        #endregion

        #region 添加注册模板到指纹仪缓存(API事件)
        /// <summary>
        /// 添加注册模板到指纹仪缓存
        /// </summary>
        /// <param name="fpcHandle">Indicate the handle to the fingerprint cache to be set.</param>
        private bool AddRegTemplateToFPCacheDB(int fpcHandle, int FPID, string sRegTemplate)
        {
            bool isSucc = false;
            try
            {
                // Stored templates are decoded with DecodeTemplate1 before adding; only a return
                // of 1 counts as success, and any exception yields false.
                isSucc = this.axZKFPEngX1.AddRegTemplateToFPCacheDB(fpcHandle, FPID, this.axZKFPEngX1.DecodeTemplate1(sRegTemplate)) == 1 ? true : false;
            }
            catch
            {
                return isSucc;
            }
            return isSucc;
        }
        private bool AddRegTemplateStrToFPCacheDB(int fpcHandle, int FPID, string sRegTemplate)
        {
            bool isSucc = false;
            try
            {
                // Takes the template string as it is, which is how OnEnroll adds a freshly
                // captured template; only a return of 1 counts as success.
                isSucc = this.axZKFPEngX1.AddRegTemplateStrToFPCacheDB(fpcHandle, FPID, sRegTemplate) == 1 ? true : false;
            }
            catch
            {
                return isSucc;
            }
            return isSucc;
        }
        #endregion

        #region 删除注册模板从指纹仪缓存(API事件)
        /// <summary>
        /// 删除注册模板从指纹仪缓存(API事件)
        /// </summary>
        /// <param name="fpcHandle">指纹仪缓存句柄</param>
        /// <param name="FPID">指纹ID</param>
        private bool RemoveRegTemplateFromFPCacheDB(int fpcHandle, int FPID)
        {
            try
            {
                // Only a return value of 1 is success; exceptions from the control propagate to
                // the caller.
                return this.axZKFPEngX1.RemoveRegTemplateFromFPCacheDB(fpcHandle, FPID) == 1 ? true : false;
            }
            catch
            {
                throw;
            }
        }
        #endregion

        #region  指定指定指纹是否在指纹仪缓存中(API评价)

        /// <summary>
        /// 指定指定指纹是否在指纹仪缓存中
        /// </summary>
        /// <param name="fpcHandle">指纹仪缓存句柄</param>
        /// <returns>-1 表示没有匹配,若匹配则返回FPID,指纹ID或编号</returns>
        private int IdentificationInFPCacheDB(int fpcHandle, string sTemplate)
        {
            try
            {
                int nScore = 1;
                int nFPID = 8;
                // The control's return value is passed back unchanged; OnEnroll treats -1 as no
                // match and any other value as a fingerprint ID, while the by-reference nFPID and
                // nScore are not read afterwards.
                int result = this.axZKFPEngX1.IdentificationInFPCacheDB(fpcHandle, this.axZKFPEngX1.DecodeTemplate1(sTemplate), ref nFPID, ref nScore);
                return result;
            }
            catch
            {
                throw;
            }
        }
        #endregion
    }
}
