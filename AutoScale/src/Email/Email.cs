/*
 * Sends a plain notice mail that names a tank, and provides the settings form for the mail
 * parameters that the sender reads.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.Mail;
using AutoScale.BLL.Forms;

namespace AutoScale.Email
{
    /// <summary>
    /// 邮件通知的内容: 出事的料罐
    /// </summary>
    public class MailParameters
    {
        public string TankNo { get; set; }
    }

    /// <summary>
    /// 寄出料罐的通知邮件, 服务器与收发件人取自程序参数(t_AppConfig: MailHost, MailPort, MailFrom, MailTo)
    /// </summary>
    public class SendMail
    {
        public void Send(MailParameters mp)
        {
            DataTable dt = new B_AppConfig().GetAppConfigList();
            // Looks up one parameter by key and gives null when the key is absent; a missing
            // MailPort makes int.Parse throw, so no mail is sent.
            Func<string, string> get = key => dt.Rows.Cast<DataRow>().Where(r => r["ConfigKey"].ToString() == key).Select(r => r["ConfigValue"].ToString()).FirstOrDefault();
            using (SmtpClient client = new SmtpClient(get("MailHost"), int.Parse(get("MailPort"))))
                client.Send(get("MailFrom"), get("MailTo"), "料罐 " + mp.TankNo, "料罐 " + mp.TankNo + " " + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }
    }

    /// <summary>
    /// 邮件设定: 程序参数中 Mail 开头的几项, 改值后存
    /// </summary>
    public class frmEmailConfig : global::Common.AppConfig
    {
        /// <summary>
        /// The base form is given the prefix Mail, which matches the four keys that Send reads.
        /// </summary>
        public frmEmailConfig() : base("Mail")
        {
            Text = "Email";
            Width = 480;
            Height = 260;
        }
    }
}
