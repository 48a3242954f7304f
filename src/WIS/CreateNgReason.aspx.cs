/*
 * Creates a new reason record from a popup form. The posted code must be digits only and must not
 * already be returned by GetCode. If both checks pass, the record is saved, logged, and the parent
 * window's topWindow is closed. If either check fails, an alert is shown and the popup stays open.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using Ext.Net;
    using System;
    using System.Data;
    using System.Text.RegularExpressions;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class CreateNgReason : PageBase
    {
        protected HtmlForm form1;
        protected ResourceManager NgReasonEditManager;
        protected FormPanel NgReasonEditPanel;
        protected TextField txtCode;
        protected TextArea txtRemark;
        protected Button BtnEditNgReason;
        protected Button CanelSave;

        protected void BtnEditNgReason_Click(object sender, EventArgs e)
        {
            string code = Request.Form["ngcode"].ToString();
            // Anchored digits-only pattern: "012" passes and "12a" fails. An empty value also
            // matches, because * allows zero digits.
            string pattern = @"^\d*$";
            bool isMatch = Regex.IsMatch(code, pattern);
            if (!isMatch)
            {
                X.Msg.Alert("提示", "编号必须为整数！").Show();
            }
            else
            {
                bllNgReason reason = new bllNgReason();
                WIS_ngreason model = new WIS_ngreason();
                DataTable dt = reason.GetCode(code);
                if (dt.Rows.Count > 0)
                {
                    X.Msg.Alert("提示", "编号已存在！").Show();
                }
                else
                {
                    // The checks above read the posted field "ngcode", while the saved code comes
                    // from txtCode.Text and the text comes from txtRemark.Text.
                    model.ngcode = this.txtCode.Text;
                    model.ngreason = this.txtRemark.Text;
                    if (reason.SaveNgReason(model) > 0)
                    {
                        string modelid = "WIS";
                        string modelname = "不良原因设置";
                        int modeltype = 0x65;
                        string optContent = "新增数据:" + model.ng_id.ToString();
                        PageBase.WriteLog(modelid, modelname, modeltype, optContent);
                        // Closing the parent's topWindow only happens after SaveNgReason returns
                        // more than zero. Otherwise the popup stays open and no message is shown.
                        X.Js.AddScript("window.parent.window.App.topWindow.close();");
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
