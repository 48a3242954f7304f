/*
 * Adds a BOM version for a material. On first load the form is filled from query-string values.
 * Save builds a WIS_bomversion from the fields, stamps it with the logged-in user and the current
 * time, and inserts it through bllBomVersin. The result is shown as a success or failure message
 * box.
 */
namespace ALSAREL.Site.WIS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Model;
    using ALSAREL.Component.Tools.DotNetUI;
    using Ext.Net;
    using System;
    using System.Data;
    using System.Web.UI.HtmlControls;

    public class ProcessControlMaterialEdit : PageBase
    {
        protected HtmlForm form1;
        protected ResourceManager MainResourceMgr;
        protected FormPanel fpnl;
        protected Panel pnl1;
        protected TextField tfdproverid;
        protected TextField tfdmaterialid;
        protected TextField tfdmaterialname;
        protected TextField tfdversion;
        protected ComboBox cbxIsDefault;
        protected Button btnSave;
        protected Button btnCancle;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.BindData();
            }
        }

        private void BindData()
        {
            this.tfdmaterialid.Text = Request["MeterialID"];
            this.tfdmaterialname.Text = Request["MaterialNAME"];
            // Version and IsDefault are only copied when present in the query string; otherwise
            // the fields keep their markup defaults. The material id and name are always copied,
            // the id from the key "MeterialID".
            if (!string.IsNullOrEmpty(Request.QueryString["Version"]))
            {
                this.tfdversion.Text = Request["Version"];
            }
            if (!string.IsNullOrEmpty(Request.QueryString["IsDefault"]))
            {
                this.cbxIsDefault.Value = Request["IsDefault"];
            }
        }

        public void Save(object sender, EventArgs e)
        {
            bllBomVersin versin = new bllBomVersin();
            string sUserid = new PageBase.LoginUserInfo().UserID;
            DataTable dt = versin.GetUserName(sUserid);
            // The display name comes from the first row of GetUserName's table, so the lookup must
            // return at least one row for the save to go on.
            string username = dt.Rows[0]["USER_NAME"].ToString();
            WIS_bomversion versionModel = new WIS_bomversion();
            versionModel.material_id = this.tfdmaterialid.Text;
            versionModel.version = this.tfdversion.Text;
            // The combo's text must parse as an integer; non-numeric text throws here.
            versionModel.isdefault = new int?(int.Parse(this.cbxIsDefault.Text));

            versionModel.create_userid = new PageBase.LoginUserInfo().UserID;
            versionModel.create_username = username;
            versionModel.create_time = new DateTime?(DateTime.Now);
            versionModel.update_userid = new PageBase.LoginUserInfo().UserID;
            versionModel.update_username = username;
            versionModel.update_time = new DateTime?(DateTime.Now);
            int num2 = versin.AddWisAddBomversion(versionModel);
            // Only -1 counts as failure. Any other return, including zero, shows the success
            // message.
            if (num2 != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
