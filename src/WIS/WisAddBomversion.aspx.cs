/*
 * Creates a new BOM version record for the material named by the BomMaterialId query value. The
 * first full load copies that material's details from the first row of GetBOMmaterial into the
 * form and presets the default choice to "是". The save resolves the current user's display name
 * and calls isdefault for the material when "是" is chosen. It then adds the version with identical
 * create and update user and time values; a return of -1 from AddWisAddBomversion is shown as
 * failure.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using Ext.Net;
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetUI;
using System.Data;

namespace ALSAREL.Site.WIS
{
    public class WisAddBomversion : PageBase
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.TextField txtMaterialId;
        protected global::Ext.Net.TextField txtMaterialName;
        protected global::Ext.Net.TextField txtMaterialDscr;
        protected global::Ext.Net.TextField txtTextureDscr;
        protected global::Ext.Net.TextField txtSpecDscr;
        protected global::Ext.Net.TextField txtMaterialResource;
        protected global::Ext.Net.TextField Material2;
        protected global::Ext.Net.TextField txtVersion;
        protected global::Ext.Net.ComboBox IsDefault;
        protected global::Ext.Net.Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitAddWisBomversionForm();
            }
        }
        private void InitAddWisBomversionForm()
        {
            bllBomVersin BomVersinBLL = new bllBomVersin();
            string materialid = Request.QueryString["BomMaterialId"];

            DataTable dt = BomVersinBLL.GetBOMmaterial(materialid);
            // Only the first row is used; an empty result makes Rows[0] throw.
            txtMaterialId.Text = dt.Rows[0]["MATERIAL_ID"].ToString();
            txtMaterialName.Text = dt.Rows[0]["MATERIAL_NAME"].ToString();
            txtMaterialDscr.Text = dt.Rows[0]["MATERIAL_DSCR"].ToString();
            txtTextureDscr.Text = dt.Rows[0]["TEXTURE_DSCR"].ToString();
            txtSpecDscr.Text = dt.Rows[0]["SPEC_DSCR"].ToString();
            txtMaterialResource.Text = dt.Rows[0]["MATERIAL_RESOURCE_DSCR"].ToString();
            Material2.Text = dt.Rows[0]["MATERIAL_TYPE_DSCR"].ToString();

            // A new version is marked default unless the user changes the box.
            IsDefault.Text = "是";
        }
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllBomVersin BomVersinBLL = new bllBomVersin();
            DataTable dt1 = BomVersinBLL.GetVWisBomversionId();
            string userid = new LoginUserInfo().UserID;
            string username;
            // The "admin" user skips the name lookup; any other user needs a row from GetUserName,
            // or Rows[0] throws.
            if (userid != "admin")
            {
                DataTable dt2 = BomVersinBLL.GetUserName(userid);
                username = dt2.Rows[0]["USER_NAME"].ToString();
            }
            else
                username = "admin";
            WIS_bomversion model = new WIS_bomversion();
            // The material id comes back from the text field set on first load, not from the query
            // string.
            model.material_id = txtMaterialId.Text;
            model.version = txtVersion.Text;
            if (IsDefault.Text == "是")
            {
                // Called before the add, so it can only touch versions already stored for this
                // material.
                BomVersinBLL.isdefault(txtMaterialId.Text);
            }
            // Any text other than "是", including an empty box, gives 0.
            model.isdefault = (IsDefault.Text == "是") ? 1 : 0;

            model.create_userid = new LoginUserInfo().UserID;
            model.create_username = username;
            model.create_time = DateTime.Now;
            model.update_userid = new LoginUserInfo().UserID;
            model.update_username = username;
            model.update_time = DateTime.Now;
            // Any return other than -1 counts as saved.
            int k = BomVersinBLL.AddWisAddBomversion(model);
            if (k != -1)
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
