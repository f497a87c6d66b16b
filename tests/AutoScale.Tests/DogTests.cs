/*
 * Exercises the licence dongle code with no dongle present: the DogUpgradeTool form's buttons,
 * AutoScaleEncrypt's checks and events, and the per-language status texts from EncryptDogMessage.
 * Form tests run on their own STA thread with a chosen culture, reach private handlers and fields
 * through reflection, and read the form's status text boxes afterwards. The outcomes are either
 * the Hasp_NOT_FOUND status or its message, or empty texts when the message file is empty.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AutoScaleEncryptDogMtd;
using WinSoftEncrypt;
using Xunit;

namespace AutoScale.Tests
{
    /// <summary>
    /// The licence dongle jobs with the stand-in in stubs/dongle, which never finds a dongle.
    /// </summary>
    public class DogTests
    {
        private const string NoDogEn = "No dongle found, please insert the dongle";

        /// <summary>
        /// Runs the body on its own UI thread with the given culture (the dongle texts follow it).
        /// </summary>
        private static void InCulture(string culture, Action body)
        {
            // An exception on the worker thread would not reach xunit, so it is captured and
            // rethrown on the test thread with the original as the inner exception.
            Exception error = null;
            Thread t = new Thread(() =>
            {
                try
                {
                    // Culture is set only on this worker thread, so other tests keep theirs.
                    Thread.CurrentThread.CurrentCulture = new CultureInfo(culture);
                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
                    body();
                }
                catch (Exception ex)
                {
                    error = ex;
                }
            });
            // WinForms forms and dialogs need a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            // The 60 s limit turns a dialog that never closes into a failed test instead of a hung
            // run.
            Assert.True(t.Join(60000), "UI thread timed out");
            if (error != null)
                throw new Exception(error.Message, error);
        }

        private static object Field(object o, string name)
        {
            // Reads a private instance field by name; a name that does not match gives a null
            // FieldInfo, and the call then throws.
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        private static void Click(object form, string handler)
        {
            // Calls a private click handler directly, with a null sender and empty EventArgs.
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        [Fact]
        public void UpgradeRequestButtonEndsInNoDongleStatus()
        {
            InCulture("en-US", () =>
            {
                using (DogUpgradeTool.DogUpgradeTool form = new DogUpgradeTool.DogUpgradeTool())
                {
                    Click(form, "btnUpgradeRequest_Click");
                    // No request is read, so no save dialog opens: only the status text is shown.
                    Assert.Equal(NoDogEn, ((TextBox)Field(form, "txtUpgradeRequestMsg")).Text);
                }
            });
        }

        [Fact]
        public void ApplyLicenceButtonEndsInNoDongleStatus()
        {
            string v2c = Path.Combine(Path.GetTempPath(), "DogTests_licence.v2c");
            // The licence file is written as UTF-8 with a byte order mark and non-ASCII content.
            File.WriteAllText(v2c, "<v2c>许可</v2c>", new UTF8Encoding(true));
            InCulture("en-US", () =>
            {
                using (DogUpgradeTool.DogUpgradeTool form = new DogUpgradeTool.DogUpgradeTool())
                {
                    // Shown so that it appears in Application.OpenForms and the timer can tell it
                    // apart from the dialog.
                    form.Show();
                    // Answers the open-file dialog the handler shows: type the file name, press Open.
                    System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
                    answer.Interval = 300;
                    // The handler's dialog is modal, so these ticks run inside its loop every 300
                    // ms. The first open form other than the tool is taken as the dialog; the
                    // timer stops, the first empty combo box gets the path and the "Open" button
                    // is clicked.
                    answer.Tick += (s, e) =>
                    {
                        foreach (Form dlg in Application.OpenForms)
                        {
                            if (dlg == form)
                                continue;
                            answer.Stop();
                            foreach (Control c in dlg.Controls)
                            {
                                if (c is ComboBox && c.Text == "")
                                {
                                    c.Text = v2c;
                                    break;
                                }
                            }
                            foreach (Control c in dlg.Controls)
                            {
                                if (c is Button && c.Text == "Open")
                                    ((Button)c).PerformClick();
                            }
                            return;
                        }
                    };
                    answer.Start();
                    Click(form, "btnUpgrade_Click");
                    answer.Dispose();

                    string[] lines = ((TextBox)Field(form, "txtUpgradeMsg")).Text.Split(new string[] { "\r\n" }, StringSplitOptions.None);
                    Assert.Equal(5, lines.Length);
                    Assert.Equal("Apply licence upgrade file  " + v2c, lines[1]);
                    Assert.Equal("Licence upgrade failed: ", lines[2]);
                    Assert.Equal(NoDogEn, lines[4]);
                }
            });
            File.Delete(v2c);
        }

        [Fact]
        public void ProgramDongleCheckRefusesWithoutDongle()
        {
            AutoScaleEncrypt encrypt = new AutoScaleEncrypt(30);
            string events = "";
            encrypt.DogLoginFailEvent += o => events += "LoginFail:" + o + ";";
            encrypt.FactoryTestEvent += o => events += "FactoryTest;";
            encrypt.ExpDateCheckFailEvent += o => events += "ExpDateCheckFail;";
            encrypt.ExpDataPastEvent += o => events += "ExpDataPast;";
            encrypt.DogCheckPassEvent += o => events += "Pass;";

            // Start-up check and work-order check both stop at the login.
            encrypt.AutoScaleEncryptDogCheck(true);
            // Both the true and the false call raise only DogLoginFailEvent with Hasp_NOT_FOUND,
            // and no pass, factory or expiry event, so the string holds exactly two LoginFail
            // entries.
            encrypt.AutoScaleEncryptDogCheck(false);

            Assert.Equal("LoginFail:Hasp_NOT_FOUND;LoginFail:Hasp_NOT_FOUND;", events);
        }

        /// <summary>
        /// The program's licence allow-list (EncryptDogMtd.NBCodes) is matched against FingerPrint.GetUUID; off
        /// Windows it gives no UUID (no file a user can set), so no entry matches and the dongle check stays.
        /// </summary>
        [Fact]
        public void NoMachineUuidOffWindows()
        {
            // An empty string, not null, is expected.
            Assert.Equal("", global::Common.FingerPrint.GetUUID());
        }

        [Fact]
        public void NoDongleGivesNoExpiryDateNoFactoryTestAndLeavesDaysUnchanged()
        {
            AutoScaleEncrypt encrypt = new AutoScaleEncrypt();
            // "-1" stands for no readable expiry date.
            Assert.Equal("-1", encrypt.GetExpiryDate());
            Assert.False(encrypt.CheckFactoryTest());
            int days = 7;
            // The status is returned, and the ref argument is left untouched on failure: days
            // stays 7.
            Assert.Equal(EncryptDogStatus.Hasp_NOT_FOUND, AutoScaleEncrypt.GetExpDateDays(2, ref days));
            Assert.Equal(7, days);
        }

        [Fact]
        public void UpgradeToolLicenceCheckBlocksWithStatusText()
        {
            InCulture("zh-CN", () =>
            {
                string msg = string.Empty;
                Assert.False(DogUpgradeTool.EncryptDogMtd.EncryptDogCheck(true, ref msg));
                // Under zh-CN the ref message gets the zh-CN text for Hasp_NOT_FOUND.
                Assert.Equal("未找到加密狗，请插入加密狗", msg);
            });
        }

        [Fact]
        public void StatusTextIsLookedUpPerLanguageWithoutFallback()
        {
            // An EncryptDogAPI is constructed and discarded before the lookups, which run after
            // its constructor.
            new EncryptDogAPI();
            Assert.Equal("未找到加密狗，请插入加密狗", EncryptDogMessage.GetLanguageMessageText("Hasp_NOT_FOUND", "zh-CN"));
            Assert.Equal(NoDogEn, EncryptDogMessage.GetLanguageMessageText("Hasp_NOT_FOUND", "en-US"));
            Assert.Equal("系统已过期，请与我司售服联系处理", EncryptDogMessage.GetLanguageMessageText("Hasp_EXPIRED", "zh-CN"));
            // There is no fallback: an unknown culture and an unknown status both give "".
            Assert.Equal("", EncryptDogMessage.GetLanguageMessageText("Hasp_NOT_FOUND", "de-DE"));
            Assert.Equal("", EncryptDogMessage.GetLanguageMessageText("NoSuchStatus", "en-US"));
        }

        [Fact]
        public void MissingMessageFileIsCreatedEmptyAndGivesNoText()
        {
            // Keeps the shipped path so the finally block can put it back.
            string shipped = Mtd.filePathMessage;
            string dir = Path.Combine(Path.GetTempPath(), "DogTests_" + Guid.NewGuid().ToString("N"));
            try
            {
                // Clearing the cached document and pointing the path into a folder that does not
                // exist makes the EncryptDogHelper constructor load again. The assertions expect
                // it to create that file with an empty Root element.
                Mtd.xmlDocMessage = null;
                Mtd.filePathMessage = Path.Combine(dir, "EncryptDogMessage.xml");
                new EncryptDogHelper();
                Assert.Equal("Root", Mtd.xmlDocMessage.DocumentElement.Name);
                Assert.True(File.Exists(Mtd.filePathMessage));
                Assert.Equal("", EncryptDogMessage.GetLanguageMessageText("Hasp_NOT_FOUND", "en-US"));
            }
            finally
            {
                // Restores the path, clears the cache and constructs again, so later tests read
                // the shipped messages.
                Mtd.filePathMessage = shipped;
                Mtd.xmlDocMessage = null;
                new EncryptDogHelper();
                if (Directory.Exists(dir))
                    Directory.Delete(dir, true);
            }
        }
    }
}
