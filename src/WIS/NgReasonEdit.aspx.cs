/*
 * Edits one reason record whose id comes from the query string "ID". Page_Load reads that id on
 * every request but fills the two fields only on the first, non-Ajax load. The direct event then
 * validates the posted code and refuses it if GetNg finds a clash. Otherwise it saves the record,
 * logs it and closes the parent's topWindow.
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

    public class NgReasonEdit : PageBase
    {
        /// <summary>
        /// Set from the query string at the start of every Page_Load. A missing "ID" makes ToString
        /// throw before anything else runs.
        /// </summary>
        private string NgReasonId;
        protected HtmlForm form1;
        protected ResourceManager NgReasonEditManager;
        protected FormPanel NgReasonEditPanel;
        protected TextField txtCode;
        protected TextArea txtRemark;
        protected Button BtnEditNgReason;
        protected Button CanelSave;

        public void EgReasonLoad(string NgReasonId)
        {
            bllNgReason reason = new bllNgReason();
            WIS_ngreason reasonbyid = new WIS_ngreason();
            // The new instance created above is replaced by the record GetNgReasonByID returns,
            // and its code and text fill the two fields.
            reasonbyid = reason.GetNgReasonByID(NgReasonId);
            this.txtCode.Text = reasonbyid.ngcode;
            this.txtRemark.Text = reasonbyid.ngreason;
        }

        protected void BtnEditNgReason_Click(object sender, DirectEventArgs e)
        {
            string id = Request.QueryString["ID"].ToString();
            string code = Request.Form["ngcode"].ToString();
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
                // Any row GetNg returns for this id and code is treated as a duplicate code. The
                // alert is shown and nothing is saved.
                DataTable dt = reason.GetNg(id, code);
                if (dt.Rows.Count > 0)
                {
                    X.Msg.Alert("提示", "编号已存在！").Show();
                }
                else
                {
                    // The record is rebuilt from the request alone: the id comes from the query
                    // string, and the code and text come from the posted fields rather than from
                    // the controls.
                    model.ng_id = int.Parse(Request.QueryString["ID"].ToString());
                    model.ngcode = Request.Form["ngcode"];
                    model.ngreason = Request.Form["ngreason"].ToString();
                    if (reason.EditNgReasonByID(model) > 0)
                    {
                        string modelid = "WIS";
                        string modelname = "不良原因设置";
                        int modeltype = 0x66;
                        string optContent = "修改数据:" + model.ng_id.ToString();
                        PageBase.WriteLog(modelid, modelname, modeltype, optContent);
                        X.Js.AddScript("window.parent.window.App.topWindow.close();");
                    }
                }
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.NgReasonId = Request.QueryString["ID"].ToString();
            if (!X.IsAjaxRequest)
            {
                this.EgReasonLoad(this.NgReasonId);
            }
        }
    }
}
