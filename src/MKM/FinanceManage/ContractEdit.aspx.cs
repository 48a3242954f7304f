/*
 * Creates or edits a contract whose data travels to and from the client as JSON in a hidden field.
 * On first load, an existing contract joined with its order is serialized into that field. A new
 * contract instead gets a generated key and an empty array. The attachment uploader is bound to
 * that key. SaveContract deserializes the hidden JSON into a model, stamps type, date and user,
 * and adds or updates it together with the order ID.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class ContractEdit : System.Web.UI.Page
    {
        bllContract _bllContract = new bllContract();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
               
                if (Request["PID"] != null)
                {
                    hdnPIDPram.Text = Request["PID"];
                    DataTable dt = _bllContract.GetOneWithOrder(hdnPIDPram.Text);
                    hdnJson.Text = Ext.Net.JSON.Serialize(dt);                        
                }
                else
                {
                    // Generating the key up front lets Add reuse it as P_ID, so attachments bound
                    // below belong to the saved contract.
                    hdnPIDPram.Text = CommonHelper.GetGuid;
                    hdnJson.Text = "[]";
                }
                wucAttachmentUploaderExtend.ObjectID = hdnPIDPram.Text;
            }
        }

        protected void BindOder(object sender, StoreReadDataEventArgs e)
        {
            bllMarketOrder _bllMarketOrder = new bllMarketOrder();
            // The order picker reloads every order on each read.
            gpnlOrder.GetStore().DataSource = _bllMarketOrder.GetAllTables();
            gpnlOrder.GetStore().DataBind();
        }

        [DirectMethod]
        public void SaveContract()
        {
            // The model is built only from hdnJson, not from the individual form controls.
            CTM_CONTRACT model = Ext.Net.JSON.Deserialize<CTM_CONTRACT>(hdnJson.Text);
            model.CONTRACT_TYPE = 1;
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new PageBase.LoginUserInfo().UserID;

            bool bl = false;
            // An empty hidPID means Add with the pre-generated key. Otherwise Update runs with
            // whatever P_ID the JSON carried.
            if (String.IsNullOrEmpty(hidPID.Text))
            {
                model.P_ID = hdnPIDPram.Text;
                bl=_bllContract.Add(model,tfdOrderID.Text);
            }else
            {
                bl=_bllContract.Update(model, tfdOrderID.Text);
            }
            if (bl)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }
    }
}
