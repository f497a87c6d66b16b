using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using UserAuthority.dbHelper;

namespace AutoScale.Tests
{
    /// <summary>
    /// What the form test classes share under Mono + Xvfb: a timer that answers each message box the code
    /// under test shows and keeps its text; on Dispose the forms left open are closed, then the timer.
    /// </summary>
    sealed class FormHost : IDisposable
    {
        readonly Timer timer = new Timer();

        /// <param name="boxes">receives the text of each message box</param>
        /// <param name="answer">the button each message box is answered with</param>
        /// <param name="other">sees each open form first; true when it dealt with it (the tick ends there)</param>
        public FormHost(List<string> boxes, DialogResult answer, Func<Form, bool> other = null)
        {
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (other != null && other(f)) break;
                    if (f.GetType().Name != "MessageBoxForm") continue;
                    boxes.Add(Field<string>(f, "msgbox_text"));
                    f.DialogResult = answer;
                    break;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.Close();
            timer.Dispose();
        }

        /// <summary>A private field of the object, declared on its type or a base type.</summary>
        public static T Field<T>(object form, string name)
        {
            Type t = form.GetType();
            while (t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null) t = t.BaseType;
            return (T)t.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public static T Shown<T>(T f) where T : Form
        {
            f.Show();
            Application.DoEvents();
            return f;
        }

        /// <summary>The zh-CN word of a control of a form (GroupName = form name) in the word bank.</summary>
        public static void Word(string group, string control, string code, string text)
        {
            DB db = new DB();
            db.ExecuteNonQuery("delete from [t_SYS_WordCodeGroup] where [GroupName]=@g and [ControlName]=@c", db.CreateParameter("@g", group), db.CreateParameter("@c", control));
            db.ExecuteNonQuery("delete from [t_SYS_WordCode] where [Code]=@c", db.CreateParameter("@c", code));
            db.ExecuteNonQuery("insert into [t_SYS_WordCodeGroup]([GroupName],[ControlName],[Code]) values(@g,@c,@w)", db.CreateParameter("@g", group), db.CreateParameter("@c", control), db.CreateParameter("@w", code));
            db.ExecuteNonQuery("insert into [t_SYS_WordCode]([Code],[LanguageCode],[LanguageText]) values(@w,'zh-CN',@t)", db.CreateParameter("@w", code), db.CreateParameter("@t", text));
        }

        /// <summary>
        /// The program reads its files at BaseDirectory + name, as its own domain's base directory ends with
        /// a separator. The domain the xunit runner makes under Mono has none; give it one so the program's
        /// paths land in the test folder. Called from the static constructor of the classes that need it.
        /// </summary>
        public static void BaseDirectoryWithSeparator()
        {
            PropertyInfo setup = typeof(AppDomain).GetProperty("SetupInformationNoCopy", BindingFlags.Instance | BindingFlags.NonPublic);
            if (!AppDomain.CurrentDomain.BaseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()) && setup != null)
            {
                AppDomainSetup info = (AppDomainSetup)setup.GetValue(AppDomain.CurrentDomain);
                info.ApplicationBase = info.ApplicationBase + Path.DirectorySeparatorChar;
            }
        }
    }
}
