/*
 * Lists bidding records within a date range. On first load it resolves the edit page's sub-menu ID
 * from the query's menu ID and sets the range to one month back through today. Each store read
 * passes that range to GetList as yyyy-MM-dd strings.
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
using ALSAREL.Core.Bussiness;
using ALSAREL.Component.Tools.DotNetCode;

namespace ALSAREL.Site.MKM.FinanceManage
{
    public partial class BidingList :  System.Web.UI.Page
    {
        bllBiding _bllBiding = new bllBiding();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["ID"] != null)
                {
                    bllMenu _bllMenu = new ALSAREL.Core.Bussiness.bllMenu();
                    DataTable dtable = _bllMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/MKM/FinanceManage/BidingEdit.aspx");
                    // When no sub-page row matches, the hidden field gets an empty string.
                    hidSubPageID.Text = dtable.Rows.Count > 0 ? dtable.Rows[0][0].ToString() : "";
                }
                // The range is set only on the initial request, so dates the user picks survive
                // later Ajax reads.
                dfdStart.Value = DateTime.Today.AddMonths(-1);
                dfdEnd.Value = DateTime.Today;
            }
        }



        protected void BindData(object sender, StoreReadDataEventArgs e)
        {
            // The end bound is sent as the day after the chosen end date. For example, an end of
            // the 10th is sent as the 11th, so records later in the day on the 10th can fall
            // inside the range.
            gpnlBidingList.GetStore().DataSource = _bllBiding.GetList(Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"),
                                                              Convert.ToDateTime(dfdEnd.Value).AddDays(1.0).ToString("yyyy-MM-dd"));
            gpnlBidingList.GetStore().DataBind();
        }
    }
}
