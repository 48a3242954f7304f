/*
 * Creates a new analysis item from the form fields when Save is clicked; nothing is loaded when
 * the page loads.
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
    public partial class AnalysisItemAdd : PageBase
    {
        private bllAnalysis _bllAnalysis = new bllAnalysis();

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSave_DirectClick(object sender, DirectEventArgs e)
        {
            QMS_ITEM model = new QMS_ITEM();
            // Each click generates a fresh GUID key, so clicking Save twice inserts two separate
            // items.
            model.P_ID = System.Guid.NewGuid().ToString("N");
            model.ITEM_ID = tfdItemId.Text;
            model.ITEM_NAME = tfdItemName.Text;
            model.TYPE = Convert.ToInt32(cbxItemType.Value);
            model.UNIT = tfdItemUnit.Text;
            model.REMARK = txtItemRemark.Text;
            model.CREATE_USER = new LoginUserInfo().UserID;
            // Creation user and time are stamped here; the edit page stamps the user but leaves
            // the date unset.
            model.CREATE_DATE = DateTime.Now;
            // The success alert appears only when the insert reports at least one affected row;
            // otherwise the click ends without a message.
            if (_bllAnalysis.AddAnalysisItem(model) > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "保存成功！");
            }
        }
    }
}
