/*
 * Lists customers in a grid and deletes the selected ones. On first load it uses the menu ID in
 * the query to look up the sub-page menu IDs of the customer-edit and receive-address-edit pages,
 * and keeps them in hidden fields for the client. Each store read loads the full customer table.
 * DeleteCustomers removes every selected row by its record ID, then reloads the store.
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
using ALSAREL.Core.Bussiness.MKM;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;

namespace ALSAREL.Site.MKM.CustomerManage
{
    public partial class CustomerList : PageBase
    {
        bllCustomer _bllCustomer = new bllCustomer();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["ID"] != null)
                {
                    bllMenu _bllMenu = new ALSAREL.Core.Bussiness.bllMenu();
                    DataTable dtable = _bllMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/CustomerManage/CustomerEdit.aspx");
                    DataTable dtableAddress = _bllMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/CustomerManage/ReceiveAddressEdit.aspx");
                    // When no sub-page row matches, the hidden field gets an empty string rather
                    // than staying unset.
                    this.hidCustomerEditPageID.Text = dtable.Rows.Count > 0 ? dtable.Rows[0][0].ToString() : "";
                    this.hidReceiveAddressEditPageID.Text = dtableAddress.Rows.Count > 0 ? dtableAddress.Rows[0][0].ToString() : "";
                }
            }
        }

        protected void BindCustomer(object sender, StoreReadDataEventArgs e)
        {
            // GetTables takes no arguments, so no paging or filter values from e reach the
            // business layer.
            this.sreCustomer.DataSource = _bllCustomer.GetTables();
            this.sreCustomer.DataBind();
        }

        [DirectMethod]
        public void DeleteCustomers(string customerJson)
        {
            RowSelectionModel sm = gpnlCustomer.SelectionModel.Primary as RowSelectionModel;

            // The rows come from the server-side grid selection model, not from the JSON argument.
            // Each row's RecordID becomes the CUSTOM_ID to delete.
            foreach (SelectedRow row in sm.SelectedRows)
            {
                MKM_CUSTOMER model = new MKM_CUSTOMER();
                model.CUSTOM_ID = row.RecordID;
                this._bllCustomer.Delete(model);
            }
            // Reload fires the read event again, so BindCustomer refetches and the deleted rows
            // drop out of the grid.
            this.sreCustomer.Reload();
        }
    }
}
