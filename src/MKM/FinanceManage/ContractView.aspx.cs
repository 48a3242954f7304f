/*
 * Shows a contract, identified by the PID query value, as JSON in a hidden field, with the
 * attachment uploader bound to the same key. SaveContract deserializes that JSON into a model with
 * type 1. It adds the model under hdnPIDPram when hidPID is empty and updates it otherwise. Unlike
 * the edit page's save, it sets no creation date or user.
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
    public partial class ContractView : System.Web.UI.Page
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
                    // The contract row joined with its order is serialized for the client to
                    // display.
                    hdnJson.Text = Ext.Net.JSON.Serialize(dt);                        
                }
                else
                {
                    // Without PID, no contract is fetched and the client receives an empty array.
                    hdnJson.Text = "[]";
                }
                wucAttachmentUploaderExtend.ObjectID = hdnPIDPram.Text;
            }
        }


        [DirectMethod]
        public void SaveContract()
        {
            // All saved values come from hdnJson, not from the individual form controls.
            CTM_CONTRACT model = Ext.Net.JSON.Deserialize<CTM_CONTRACT>(hdnJson.Text);
            model.CONTRACT_TYPE = 1;

            bool bl = false;
            // An empty hidPID selects Add under the key taken from the query. Otherwise Update
            // runs with the P_ID already in the JSON.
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
