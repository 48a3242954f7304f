using ALSAREL.Component.Tools.DotNetConfig;
using ALSAREL.Component.Tools.DotNetEncrypt;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;
using System;
using System.Web;
using System.Web.SessionState;
using System.Xml;


namespace ALSAREL.Site.Frame
{
    public partial class WebRegist : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            tfdMachineCode.Text = ALSAREL.Component.Tools.DotNetServerInfo.GetCpuInfo() + ALSAREL.Component.Tools.DotNetServerInfo.GetDiskVolumeSerialNumber();

            tfdRegistCode.Text = Md5Helper.MD5(tfdMachineCode.Text, 32);
        }
        protected void btnRegist_Click(object sender, DirectEventArgs e)
        {
            if (Md5Helper.MD5(tfdMachineCode.Text, 32) == tfdRegistCode.Text)
            {
                SaveKeyValue("RegistrationCode", tfdRegistCode.Text);
                X.Redirect("DefaultSwitch.aspx", "注册成功！感谢您购买我们的软件，正在为您转入登陆页面...");
            }
            else
            {
                X.Msg.Alert("失败", "注册码错误！").Show();
            }
        }
        protected void SaveKeyValue(string key, string value)
        {
            System.Xml.XmlDocument xDoc = new System.Xml.XmlDocument();
            string xPathstr = "..\\App_Code\\Config.xml";

            xDoc.Load(Server.MapPath(xPathstr));

            ConfigHelper.SetValue(xDoc, "appSettings/add", key, value);

            xDoc.Save(Server.MapPath(xPathstr));


        }
    }
}
