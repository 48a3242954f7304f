/*
 * Edits an existing analysis item identified by the itemP_ID query value. The first full load
 * fills the form, and Save writes the form back under the same key. The class derives from
 * System.Web.UI.Page rather than PageBase, so it reaches the current user through
 * PageBase.LoginUserInfo explicitly.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.QMS
{
    public partial class AnalysisItemEdit : System.Web.UI.Page
    {
        private bllAnalysis _bllAnalysis = new bllAnalysis();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipping AJAX requests stops the Save click from resetting the edited fields to
            // their stored values before btnSave_DirectClick reads them.
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        protected void BindData()
        {
            // itemP_ID must be present in the query string. The key is read from the request again
            // on save rather than kept in a control.
            string itemPId=Request["itemP_ID"].ToString();
            QMS_ITEM model = _bllAnalysis.GetAnalysisItemByItemPId(itemPId);
            tfdItemId.Text = model.ITEM_ID;
            tfdItemName.Text = model.ITEM_NAME;
            cbxItemType.Value = model.TYPE;
            tfdItemUnit.Text = model.UNIT;
            txtItemRemark.Text = model.REMARK;
        }

        protected void btnSave_DirectClick(object sender, DirectEventArgs e)
        {
            QMS_ITEM model = new QMS_ITEM();
            model.P_ID = Request["itemP_ID"].ToString();
            model.ITEM_ID = tfdItemId.Text;
            model.ITEM_NAME = tfdItemName.Text;
            // The combo value is stored as an integer item type.
            model.TYPE = Convert.ToInt32(cbxItemType.Value);
            model.UNIT = tfdItemUnit.Text;
            model.REMARK = txtItemRemark.Text;
            // CREATE_USER is overwritten with the current user on every update; CREATE_DATE is not
            // set here.
            model.CREATE_USER = new PageBase.LoginUserInfo().UserID;
            if (_bllAnalysis.UpdateAnalysisItem(model) > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "修改成功！");
            }
        }
    }
}
