/*
 * Edits or creates a single customer record. On the first, non-Ajax load, the CustomerID query
 * value is copied into a hidden field and the form is filled from the stored record. Later the
 * client calls SaveCustomer directly; it reads the fields back and adds or updates the record,
 * depending on whether that hidden field is empty. CheckField serves remote validation and rejects
 * typed text that already finds a stored customer.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MKM.CustomerManage
{
    public partial class CustomerEdit : PageBase
    {
        bllCustomer _bllCustomer = new bllCustomer();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Filling the form only on the initial request keeps the Ajax calls (save, remote
            // validation) from overwriting the user's edits with stored values.
            if (!X.IsAjaxRequest)
            {
                if (Request["CustomerID"] != null)
                {
                    // The hidden field carries the ID across later direct-method calls, and
                    // SaveCustomer reads its emptiness as "new customer".
                    this.hidCustomerID.Text = Request["CustomerID"].ToString();
                    SetForm(hidCustomerID.Text);
                }
            }
        }

        [DirectMethod]
        public void SaveCustomer()
        {
            MKM_CUSTOMER model=new MKM_CUSTOMER();
            // A new customer gets a fresh key from CommonHelper.GetGuid. An existing one keeps its
            // ID, so Update targets the same record.
            model.CUSTOM_ID = string.IsNullOrEmpty(hidCustomerID.Text) ? CommonHelper.GetGuid : hidCustomerID.Text; 
            model.CUSTOMER_CH_NAME = tfdCustomerChineseName.Text;
            model.CUSTOMER_CH_ALIAS = tfdChineseAlias.Text;
            model.CUSTOMER_CONTACTOR = tfdContactor.Text;
            model.CUSTOMER_ZIPCODE = tfdZipcode.Text;
            model.CUSTOMER_TEL = tfdTelephone.Text;
            model.CUSTOMER_COUNTRY = tfdCountry.Text;
            model.AREA = tfdArea.Text;
            model.CUSTOMER_TRADE = tfdTrade.Text;
            model.CUSTOMER_ADDRESS = tfdAddress.Text;
            // The creation date and user are set on both paths, so an update also sends the
            // current time and user.
            model.CREATE_DATE = DateTime.Now;
            model.CREATE_USER = new LoginUserInfo().UserID;

            // This is the same emptiness test as for the ID. An empty hidden field means Add,
            // otherwise Update, and the boolean result picks the success or failure message box.
            bool result = string.IsNullOrEmpty(hidCustomerID.Text)?_bllCustomer.Add(model):_bllCustomer.Update(model);
            if (result)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        protected void CheckField(object sender, Ext.Net.RemoteValidationEventArgs e)
        {
            TextField tf = (TextField)sender;
            // Validation passes only when GetOne finds nothing for the typed text. Otherwise it
            // fails with a "code already exists" message.
            if (_bllCustomer.GetOne(tf.Text)==null)
            {
                e.Success = true;
            }
            else
            {
                e.Success = false;
                e.ErrorMessage = "编码已存在";
            }
        }

        private void SetForm(string customerID)
        {
           MKM_CUSTOMER model= _bllCustomer.GetOne(customerID);
            tfdCustomerChineseName.Text = model.CUSTOMER_CH_NAME;
            tfdChineseAlias.Text = model.CUSTOMER_CH_ALIAS;
            tfdContactor.Text = model.CUSTOMER_CONTACTOR;
            tfdZipcode.Text = model.CUSTOMER_ZIPCODE;
            tfdTelephone.Text = model.CUSTOMER_TEL;
            tfdCountry.Text = model.CUSTOMER_COUNTRY;
            tfdArea.Text = model.AREA;
            tfdTrade.Text = model.CUSTOMER_TRADE;
            tfdAddress.Text = model.CUSTOMER_ADDRESS;
        }
    }

 
}
