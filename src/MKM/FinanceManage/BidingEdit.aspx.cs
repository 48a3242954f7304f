/*
 * Edits the bidding costs attached to a market order. With an OrderID query value, the page shows
 * the order's fields read-only and fills the cost fields from any existing bidding record. With an
 * Add query value, it swaps those display fields for editable text boxes and proposes a new order
 * ID. Save, called directly from the client, builds a bidding model from the form and passes it to
 * the business layer's Save. In Add mode it first creates the order itself.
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
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class BidingEdit : PageBase
    {   bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        /// <summary>
        /// The business object for bidding records, used both to load a record by order ID and to
        /// save it.
        /// </summary>
        bllBiding _bllBiding = new bllBiding();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["OrderID"] != null)
                {
                    // OrderID is checked first, so a request that carries both OrderID and Add
                    // opens in edit mode.
                    SetForm(Request["OrderID"].ToString());
                }
                else if (Request["Add"] != null)
                {
                    // These chained assignments hide the three display fields and show the three
                    // text boxes, so order number, project name and customer can be typed in.
                    dpfOrderID.Hidden =
                    dpfProjectName.Hidden =
                    dpfCustomer.Hidden = true;
                    tfdOrderID.Hidden =
                     tfdProjectName.Hidden =
                    tfdCustomer.Hidden = false;
                    // The generated order ID is only a default in an editable box, and Save uses
                    // whatever the box holds.
                    tfdOrderID.Text = _bllMarketOrder.GetNewOrderID();
                }
            }
        }

        [DirectMethod]
        public void Save()
        {
            MKM_BIDING model = new MKM_BIDING();
            // Request["Add"] is read again on each direct call, so the save mode follows the page
            // URL rather than which fields are visible.
            if (Request["Add"] != null)
            {
                MKM_ORDER order = new MKM_ORDER();
                order.ORDER_ID = tfdOrderID.Text;
                order.PROJECT_NAME = tfdProjectName.Text;
                order.CUSTOMER = tfdCustomer.Text;
                // The order gets a fixed creation date, while the bidding model below uses
                // DateTime.Now.
                order.CREATE_DATE = Convert.ToDateTime("2000-01-01");
                order.CREATE_USER = new LoginUserInfo().UserID;
                // The order is added before the bidding model is built. The bidding then reuses
                // the same tfdOrderID text as its ORDER_ID.
                _bllMarketOrder.Add(order);

                model.P_ID = hdnPID.Text;
                model.ORDER_ID = tfdOrderID.Text;
                // Convert.ToDecimal returns 0 for a null object, so an empty number field saves as
                // zero.
                model.DOCUMENT_COST = Convert.ToDecimal(nfdDocumentCost.Value);
                model.BID_BOND = Convert.ToDecimal(nfdBidBond.Value);
                model.SERVICE_CHARGE = Convert.ToDecimal(nfdServiceCharge.Value);
                // Convert.ToDateTime returns DateTime.MinValue for a null object, so an empty date
                // field saves as that minimum date.
                model.BOND_RETURN_DATE = Convert.ToDateTime(dfdBondReturnDate.Value);
                model.INVOICE_ACCEPT_DATE = Convert.ToDateTime(dfdInvoiceAcceptDate.Value);
                model.REMARK = tfdRemark.Text;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new LoginUserInfo().UserID;
            }
            else
            {
                // In edit mode the order already exists, so ORDER_ID comes from the display field
                // that SetForm filled. hdnPID holds the bidding key found there, or stays empty if
                // the order had no bidding record.
                model.P_ID = hdnPID.Text;
                model.ORDER_ID = dpfOrderID.Text;
                model.DOCUMENT_COST = Convert.ToDecimal(nfdDocumentCost.Value);
                model.BID_BOND = Convert.ToDecimal(nfdBidBond.Value);
                model.SERVICE_CHARGE = Convert.ToDecimal(nfdServiceCharge.Value);
                model.BOND_RETURN_DATE = Convert.ToDateTime(dfdBondReturnDate.Value);
                model.INVOICE_ACCEPT_DATE = Convert.ToDateTime(dfdInvoiceAcceptDate.Value);
                model.REMARK = tfdRemark.Text;
                model.CREATE_DATE = DateTime.Now;
                model.CREATE_USER = new LoginUserInfo().UserID;
            }
            // Both modes end in the same Save call, and its boolean picks the success or failure
            // message box.
            if (_bllBiding.Save(model))
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>保存失败！</font>");
            }
        }

        private void SetForm(string orderID)
        {
            // The order and the bidding record are fetched separately. Either may be null, and
            // then its fields simply stay blank.
            MKM_ORDER orderModel = _bllMarketOrder.GetOne(orderID);
            MKM_BIDING bidingModel = _bllBiding.GetOneByOrderID(orderID);
            if (orderModel != null)
            {
                dpfOrderID.Text = orderModel.ORDER_ID;
                dpfProjectName.Text = orderModel.PROJECT_NAME;
                dpfCustomer.Text = orderModel.CUSTOMER;
            }

            if (bidingModel != null)
            {
                hdnPID.Text = bidingModel.P_ID;
                nfdDocumentCost.Value = bidingModel.DOCUMENT_COST;
                nfdBidBond.Value = bidingModel.BID_BOND;
                nfdServiceCharge.Value = bidingModel.SERVICE_CHARGE;
                dfdBondReturnDate.Value = bidingModel.BOND_RETURN_DATE;
                dfdInvoiceAcceptDate.Value = bidingModel.INVOICE_ACCEPT_DATE;
                tfdRemark.Text = bidingModel.REMARK;
            }
        }
    }
}
