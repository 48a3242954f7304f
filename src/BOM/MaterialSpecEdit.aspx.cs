/*
 * Loads and saves one material spec. When PID is given, BindData fills the form and locks the PID
 * field. Save builds the spec from its call arguments and shows a success or failure message based
 * on the key the business layer returns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialSpecEdit : PageBase
    {
        bllMaterialSpec _bllMaterialSpec = new bllMaterialSpec();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        private void BindData()
        {
            if (!string.IsNullOrEmpty(Request.QueryString["PID"]))
            {
                // When a PID is given, the key field is made read-only so the record's key stays
                // the same.
                tfdPID.ReadOnly = true;
                BOM_MATERIAL_SEPC _materialSpec = _bllMaterialSpec.GetMaterialSpec(Request.QueryString["PID"]);
                tfdPID.Text = _materialSpec.P_ID;
                tfdMaterialID.Text = _materialSpec.MATERIAL_ID;
                tfdSpecID.Text = _materialSpec.SPEC_ID;
                tfdSpecName.Text = _materialSpec.SPEC_NAME;
                tfdSpecDscr.Text = _materialSpec.SPEC_DSCR;
                tfdSeqNO.Text = _materialSpec.SEQ_NO.ToString();
                tfdRemark.Text = _materialSpec.REMARK;
            }
        }

        [DirectMethod]
        public void Save(string PID, string MaterialID, string SpecID, string SpecName, string SpecDscr, string SeqNO, string Remark)
        {
            // Unlike the sort edit page, every value here comes from the call arguments.
            BOM_MATERIAL_SEPC _materialSpec = new BOM_MATERIAL_SEPC();
            _materialSpec.P_ID = PID;
            _materialSpec.MATERIAL_ID = MaterialID;
            _materialSpec.SPEC_ID = SpecID;
            _materialSpec.SPEC_NAME = SpecName;
            _materialSpec.SPEC_DSCR = SpecDscr;
            // An empty string or the text "null" gives no sequence number; any other non-integer
            // makes int.Parse throw.
            if (string.IsNullOrEmpty(SeqNO) || SeqNO == "null") _materialSpec.SEQ_NO = null; else _materialSpec.SEQ_NO = int.Parse(SeqNO);
            _materialSpec.REMARK = Remark;
            // A non-empty return counts as success and is written into the PID field.
            string str = _bllMaterialSpec.SaveMaterialSpec(_materialSpec);
            if (!string.IsNullOrEmpty(str))
            {
                tfdPID.Text = str;
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            }
            else
            {
                ALSAREL.Component.Tools.DotNetUI.ShowMsgHelper.ShowMessageBoxAlertNoResult("对不起", "保存失败");
            }
        }
    }
}
