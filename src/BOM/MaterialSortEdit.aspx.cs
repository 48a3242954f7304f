/*
 * Edits one material sort. On a normal page request, BindData fills the form from the sort named
 * by the SortID query value, and BindSelect fills the parent drop-down list. Save builds a sort
 * from the form and reports through a message box whether the business layer returned a key.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools;
using Ext.Net;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialSortEdit : PageBase
    {
        /// <summary>
        /// The business object is shared by the load, save and drop-down methods.
        /// </summary>
        ALSAREL.Core.Bussiness.bllMaterialSort _bllMaterialSort = new ALSAREL.Core.Bussiness.bllMaterialSort();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
                BindSelect();
            }
        }

        private void BindData()
        {
            // Without SortID the form stays empty, which is used for a new sort.
            if (!string.IsNullOrEmpty(Request.QueryString["SortID"]))
            {
                BOM_MATERIAL_SORT _materialSort = _bllMaterialSort.GetMaterialSort(Request.QueryString["SortID"]);
                tfdSeqNO.Text = _materialSort.SEQ_NO.ToString();
                tfdSortID.Text = _materialSort.SORT_ID;
                tfdSortNUM.Text = _materialSort.sort_num;
                tfdSortName.Text = _materialSort.SORT_NAME;
                tfdSortDscr.Text = _materialSort.SORT_DSCR;
                tfdRemark.Text = _materialSort.REMARK;
                tfdSortCode.Text = _materialSort.SORT_CODE;
                // Preselects the sort's current parent in the drop-down list.
                cbxMaterialSort.SelectedItem.Value = _materialSort.PARENT_ID;
            }
        }

        /// <summary>
        /// Only SeqNO is taken from the arguments. The other values are read from the form controls
        /// as posted with the call. An empty string or the text "null" gives no sequence number;
        /// any other non-integer makes int.Parse throw.
        /// </summary>
        [DirectMethod]
        public bool Save(string SeqNO, string ID,string SortNUM, string SortName, string SortDscr, string Remark, string SortCode)
        {
            BOM_MATERIAL_SORT _materialSort = new BOM_MATERIAL_SORT();
            if (string.IsNullOrEmpty(SeqNO) || SeqNO == "null") 
                _materialSort.SEQ_NO = null;
            else 
               _materialSort.SEQ_NO = int.Parse(SeqNO);
            _materialSort.SORT_ID = tfdSortID.Text;
            _materialSort.sort_num = tfdSortNUM.Text;
            _materialSort.SORT_NAME =tfdSortName.Text;
            _materialSort.SORT_DSCR = tfdSortDscr.Text;
            _materialSort.REMARK =  tfdRemark.Text;
            _materialSort.SORT_CODE = tfdSortCode.Text;
            // An empty parent selection places the sort under "100000".
            if (cbxMaterialSort.Value.ToString() == "")
            {
                _materialSort.PARENT_ID = "100000";//默认为物料顶级分类
            }
            else
            {
                _materialSort.PARENT_ID = cbxMaterialSort.Value.ToString();
            }
            // A non-empty result counts as success and is written into the number field; an empty
            // result counts as failure.
            string str = _bllMaterialSort.SaveMaterialSort(_materialSort);
            if (!string.IsNullOrEmpty(str))
            {
                tfdSortNUM.Text = str;//自动转编号
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
                return true;
            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
                return false;
            }
        }
        /// <summary>
        /// 绑定父亲节点下拉框
        /// </summary>
        public void BindSelect()
        {
            List<BOM_MATERIAL_SORT> list = _bllMaterialSort.GetMaterialSortList();

            // Changes each loaded item's name to "description(name)" before binding, so a sort
            // "ST" described as "Steel" is shown as "Steel(ST)".
            foreach (BOM_MATERIAL_SORT t in list)
                t.SORT_NAME = t.SORT_DSCR + "(" + t.SORT_NAME + ")";

            cbxMaterialSort.GetStore().DataSource = list;
            cbxMaterialSort.GetStore().DataBind();
        }
    }
}
