/*
 * Lists purchase demands created within a date range and, for the row selected in the demand grid,
 * that demand's detail lines. Page_Load sets the default range, BindDemand fills the demand store
 * from that range, and BindDetail fills the detail store from the selected row's record ID, so the
 * detail grid depends on a selection in the demand grid.
 */
using System;
using System.Net.Mail;
using System.Xml.Linq;
using System.Web.Services;
using Ext.Net;
using System.Web.UI.WebControls;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetJson;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.WELVALIA;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;

namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class AllPurchaseApplication : PageBase
    {
        bllSparePart _bllSparePart = new bllSparePart();
        string currentUser = new LoginUserInfo().UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The defaults are set only on a full page request, so an Ajax store reload keeps the
            // range the user picked; the default range runs from one month before today up to
            // today.
            if (!X.IsAjaxRequest)
            {
                dfdStart.Value = DateTime.Today.AddMonths(-1);
                dfdEnd.Value = DateTime.Today;
            }
        }
        protected void BindDemand(object sender, StoreReadDataEventArgs e)
        {
            // Both dates are sent as yyyy-MM-dd strings, so any time part of the picked value is
            // dropped.
            sreDemand.DataSource = _bllSparePart.GetPurchaseDemands(Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(dfdEnd.Value).ToString("yyyy-MM-dd"));
            sreDemand.DataBind();
        }

        protected void BindDetail(object sender, StoreReadDataEventArgs e)
        {
            RowSelectionModel sm = gpnlDemand.SelectionModel.Primary as RowSelectionModel;
            // With no row selected, neither the query nor the bind is run.
            if (sm.SelectedRows.Count > 0)
            {
                sreDetail.DataSource = _bllSparePart.GetPurchaseDemandDetails(sm.SelectedRows[0].RecordID);
                sreDetail.DataBind();
            }
        }
    }
}
