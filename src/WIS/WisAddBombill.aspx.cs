/*
 * Adds a child material line to a BOM version under a parent material, both taken from the
 * BomverId and MaterialId query values. On first load the material combo is filled from one of two
 * candidate lists, chosen by whether GetWisBombill_1 returns rows for this version and parent. The
 * direct method loadBomInfomation copies the chosen material's details into the text fields. The
 * save merges the form JSON in hdnJson with the query values and the chosen material, then passes
 * it to AddWisAddBombill, where -1 means failure.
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
    public class WisAddBombill : PageBase
    {
        /// <summary>
        /// Used only for the first load's combo binding; it is not kept across requests.
        /// </summary>
        DataTable dt;

        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::Ext.Net.ResourceManager MainResourceMgr;
        protected global::Ext.Net.Hidden hdnJson;
        protected global::Ext.Net.Hidden hdnParaJson;
        protected global::Ext.Net.Hidden Bomver_Id;
        protected global::Ext.Net.Hidden material;
        protected global::Ext.Net.Hidden levelid;
        protected global::Ext.Net.FormPanel fpnlBasicInfo;
        protected global::Ext.Net.Hidden hdnPID;
        protected global::Ext.Net.Hidden hdnDepartment;
        protected global::Ext.Net.Hidden hdnClassification;
        protected global::Ext.Net.ComboBox material_id;
        protected global::Ext.Net.TextField txtMaterialName;
        protected global::Ext.Net.TextField txtMaterialDscr;
        protected global::Ext.Net.TextField txtTextureDscr;
        protected global::Ext.Net.TextField txtSpecDscr;
        protected global::Ext.Net.TextField txtMaterialResource;
        protected global::Ext.Net.TextField txtUnit;
        protected global::Ext.Net.TextField txtSingleNum;
        protected global::Ext.Net.Button btnSave;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitAddWisBomillForm();
            }

        }

        private void InitAddWisBomillForm()
        {
            bllBomVersin BomVersinBLL = new bllBomVersin();
            string bomverid = Request.QueryString["BomverId"];
            string materialid = Request.QueryString["MaterialId"];
            Bomver_Id.Text = bomverid;
            material.Text=materialid;
            
            DataTable dt1 = BomVersinBLL.GetWisBombill_1(bomverid,materialid);//父级
            // If GetWisBombill_1 returns no rows, the list comes from GetWisBombill_2 by material
            // alone; otherwise the version-specific list is used.
            if (dt1.Rows.Count == 0)
                dt = BomVersinBLL.GetWisBombill_2(materialid);//版本一
            else
                dt = BomVersinBLL.GetVWisBombillFromAddbill(bomverid,materialid);//版本二及以后
            material_id.GetStore().DataSource = dt;
            material_id.GetStore().DataBind();
        }
        [DirectMethod]
        public void loadBomInfomation()
        {
            bllMaterial MaterialBLL = new bllMaterial();
            BOM_MATERIAL mm = new BOM_MATERIAL();
            // A literal "null" text is treated as no selection, so no lookup is made and the
            // fields keep their values.
            if (material_id.Text == "null")
                material_id.Text = "";
            if (!string.IsNullOrEmpty(material_id.Text))
            {
                mm = MaterialBLL.GetMaterial(material_id.Text);
                txtMaterialName.Text = mm.MATERIAL_NAME;
                txtMaterialResource.Text = mm.MATERIAL_RESOURCE_DSCR;
                txtTextureDscr.Text = mm.TEXTURE_DSCR;
                txtUnit.Text = mm.UNIT;
                txtMaterialDscr.Text = mm.MATERIAL_DSCR;
                txtSpecDscr.Text = mm.SPEC_DSCR;
            }
        }
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            bllBomVersin BomVersinBLL = new bllBomVersin();
            // The fields set from the query and controls below override any same-named values in
            // the JSON.
            WIS_bombill model = JSON.Deserialize<WIS_bombill>(hdnJson.Text);
            model.parent_id = Request.QueryString["MaterialId"];
            model.material_id = material_id.Text;
            model.bomver_id = int.Parse(Request.QueryString["BomverId"]);
            // double.Parse throws on an empty or non-numeric count: "" fails while "2.5" gives
            // 2.5. int.Parse above behaves the same for BomverId.
            model.single_num = double.Parse(txtSingleNum.Text);
            int k = BomVersinBLL.AddWisAddBombill(model);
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
