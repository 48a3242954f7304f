/*
 * Code-behind for editing one BOM version, chosen by the bomverid query-string value. The first
 * full load fills the read-only material details, the version text and the default flag.
 * btnSave_Click builds a WIS_bomversion from the form and the current user and saves it.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;

namespace ALSAREL.Site.WIS
{
    /// <summary>
    /// WisEditBomversion 的摘要说明
    /// </summary>
    public partial class WisEditBomversion : PageBase
    {
        bllBomVersin _bllBomVersin = new bllBomVersin();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitEditWisBomversionForm();
            }
        }
        /// <summary>
        /// 初始化编辑BOM版本元素 
        /// </summary>
        private void InitEditWisBomversionForm()
        {
            
            // The lookup must return a row for this id, or Rows[0] throws.
            string bomverid = Request.QueryString["bomverid"];
            DataTable dt = _bllBomVersin.GetVWisBomversionFromEditVesion(bomverid);
            this.txtMaterialId.Text = dt.Rows[0]["MATERIAL_ID"].ToString();
            this.txtMaterialName.Text = dt.Rows[0]["MATERIAL_NAME"].ToString();
            this.txtMaterialDscr.Text = dt.Rows[0]["MATERIAL_DSCR"].ToString();
            this.txtTextureDscr.Text = dt.Rows[0]["TEXTURE_DSCR"].ToString();
            this.txtSpecDscr.Text = dt.Rows[0]["SPEC_DSCR"].ToString();
            this.txtMaterialResource.Text = dt.Rows[0]["MATERIAL_RESOURCE_DSCR"].ToString();
            this.Material2.Text = dt.Rows[0]["MATERIAL_TYPE_DSCR"].ToString();
            this.txtVersion.Text = dt.Rows[0]["VERSION"].ToString();
            // An ISDEFAULT of "1" is shown as 是 and anything else as 否; the save handler maps
            // these back to 1 and 0.
            this.IsDefault.Text = dt.Rows[0]["ISDEFAULT"].ToString() == "1" ? "是" : "否";
        }

        /// <summary>
        /// 保存编辑后的BOM版本
        /// </summary>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            string UserID = new LoginUserInfo().UserID;
            string UserName;
            // The admin account's name is set directly. Any other user id is looked up and must
            // exist, because Rows[0] is read.
            if (UserID != "admin")
            {
                DataTable dt = _bllBomVersin.GetUserName(UserID);
                UserName = dt.Rows[0]["USER_NAME"].ToString();
            }
            else
                UserName = "admin";
            string bomverid = Request.QueryString["bomverid"];
            WIS_bomversion dd = new WIS_bomversion();
            dd.bomver_id = int.Parse(bomverid);
            dd.material_id = txtMaterialId.Text;
            dd.version = txtVersion.Text;

            // When the version is marked as default, isdefault is called with the material id
            // before the update is written.
            if (IsDefault.Text == "是" )
            {
                _bllBomVersin.isdefault(txtMaterialId.Text);
            }
            dd.isdefault = IsDefault.Text == "是" ? 1 : 0;


            dd.update_userid = new LoginUserInfo().UserID;
            dd.update_username = UserName;
            dd.update_time = DateTime.Now;
            // A result of -1 from the update means failure; any other result counts as success.
            if (_bllBomVersin.UpdateWisEditBomversion(dd) != -1)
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
