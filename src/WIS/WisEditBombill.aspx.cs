/*
 * Code-behind for editing one BOM bill row, identified by the bombillid query-string value. The
 * first full load reads that row, fills the form, and binds the material combo with the candidate
 * materials for the row's version and the parentid query value. Changing the material calls
 * loadBomInfomation to refresh the descriptive fields, and btnSave_Click writes the row back.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web.UI.WebControls;
using System.Data;

namespace ALSAREL.Site.WIS
{
    /// <summary>
    /// WisEditBombill 的摘要说明
    /// </summary>
    public partial class WisEditBombill : PageBase
    {
        bllBomVersin _bllBomVersin = new bllBomVersin();
        /// <summary>
        /// Set only during the initial form load, from the row's bomver_id, and copied into the
        /// bomverid hidden field; on later Ajax requests it stays null.
        /// </summary>
        public string bomid;

        /// <summary>
        /// 加载页面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                InitEditWisBombillForm();
            }
        }

        /// <summary>
        /// 异步加载物料相关信息
        /// </summary>
        [DirectMethod]
        public void loadBomInfomation()
        {
            bllMaterial _bllMaterial = new bllMaterial();
            BOM_MATERIAL modelMaterial = new BOM_MATERIAL();
            // An empty selection leaves the fields as they are.
            if (!string.IsNullOrEmpty(material_id.Text))
            { modelMaterial = _bllMaterial.GetMaterial(material_id.Text);
                txtMaterialName.Text = modelMaterial.MATERIAL_NAME;
                txtMaterialResource.Text = modelMaterial.MATERIAL_RESOURCE_DSCR;
                txtTextureDscr.Text = modelMaterial.TEXTURE_DSCR;
                txtMaterialDscr.Text = modelMaterial.MATERIAL_DSCR;
                txtSpecDscr.Text = modelMaterial.SPEC_DSCR;
            }
        }

        /// <summary>
        /// 初始化编辑BOM明细元素 
        /// </summary>
        private void InitEditWisBombillForm()
        {           
            string bombillid = Request.QueryString["bombillid"];
            string parentid = Request.QueryString["parentid"];
            // Rows[0] requires bombillid to match an existing row; a missing or unknown id makes
            // the indexing throw.
            DataTable dt = _bllBomVersin.GetWisBombillFromEditbill(bombillid);
            bomid = dt.Rows[0]["bomver_id"].ToString();
            this.bomverid.Text = bomid;
            this.material_id.Text = dt.Rows[0]["MATERIAL_ID"].ToString();
            this.txtMaterialName.Text = dt.Rows[0]["MATERIAL_NAME"].ToString();
            this.txtMaterialDscr.Text = dt.Rows[0]["MATERIAL_DSCR"].ToString();
            this.txtTextureDscr.Text = dt.Rows[0]["TEXTURE_DSCR"].ToString();
            this.txtSpecDscr.Text = dt.Rows[0]["SPEC_DSCR"].ToString();
            this.txtMaterialResource.Text = dt.Rows[0]["MATERIAL_RESOURCE_DSCR"].ToString();
            this.txtUnit.Text = dt.Rows[0]["UNIT"].ToString();
            this.txtSingleNum.Text = dt.Rows[0]["SINGLE_NUM"].ToString();
            DataTable dtMaterial =_bllBomVersin.GetVWisBombillFromAddbill(bomid, parentid);

            // The current material is inserted as the first option so the combo can show its
            // existing value even when the candidate list lacks it. Only MATERIAL_ID is set on
            // that row.
            DataRow dr = dtMaterial.NewRow();      // 新建一行
            dr["MATERIAL_ID"] = this.material_id.Text;
            dtMaterial.Rows.InsertAt(dr, 0);    // 添加新行
            this.material_id.GetStore().DataSource = dtMaterial;
            this.material_id.GetStore().DataBind();
        }

        /// <summary>
        /// 保存编辑后的BOM明细
        /// </summary>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            string bombillid = Request.QueryString["bombillid"];
            // The hidden JSON supplies the remaining fields. The id, material and quantity are
            // then overwritten from the query string and the controls, and double.Parse throws on
            // an empty or non-numeric quantity.
            WIS_bombill dd = JSON.Deserialize<WIS_bombill>(hdnJson.Text);
            dd.bombill_id = int.Parse(bombillid);
            dd.material_id = this.material_id.Text;


            dd.single_num = double.Parse(this.txtSingleNum.Text);
            // A result of -1 from the update means failure; any other result is treated as
            // success.
            if (_bllBomVersin.UpdateWisEditBombill(dd) != -1)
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
