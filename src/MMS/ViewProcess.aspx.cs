/*
 * Lists the current user's recent orders between two dates and opens the process view for one of
 * them. Page_Load sets the range to the last month, on full loads only. BindRecentOrder reads the
 * two date fields on every store read. XX looks up the order's design process and sends the client
 * a script call with its instance ID.
 */
namespace ALSAREL.Site.MMS
{
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Bussiness.MKM;
    using ALSAREL.Core.Bussiness.WFS;
    using ALSAREL.Core.Model;
    using PeltaroWf.Helper;
    using Ext.Net;
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;

    public class ViewProcess : Page
    {
        private ALSAREL.Core.Bussiness.WFS.bllOrderDesignProcess _bllOrderDesignProcess = new ALSAREL.Core.Bussiness.WFS.bllOrderDesignProcess();
        private bllMarketOrder _bllMarketOrder = new bllMarketOrder();
        private string currentUser = new PageBase.LoginUserInfo().UserID;
        protected HtmlForm form1;
        protected GridPanel gpnlRecentOrder;
        protected GridView GridView2;
        protected Hidden hidOrderEditPageID;
        protected PagingToolbar PagingToolBar2;
        protected DateField dfdStart;
        protected DateField dfdEnd;

        /// <summary>
        /// The upper bound passed on is the day after dfdEnd at midnight, so the whole end day lies
        /// before that bound.
        /// </summary>
        protected void BindRecentOrder(object sender, StoreReadDataEventArgs e)
        {
            ((StoreBase) this.gpnlRecentOrder.GetStore()).DataSource = this._bllMarketOrder.GetUserRecentOrder(
                this.currentUser, Convert.ToDateTime(dfdStart.Value), Convert.ToDateTime(dfdEnd.Value).AddDays(1.0));
            this.gpnlRecentOrder.GetStore().DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.dfdStart.Value = DateTime.Today.AddMonths(-1);
                this.dfdEnd.Value = DateTime.Today;
            }
        }

        /// <summary>
        /// Takes orderId from the event's extra parameters, finds that order's design process, and
        /// emits a call to the client function ViewProcess with PROCESSINSTANCEID in single quotes.
        /// </summary>
        protected void XX(object sender, DirectEventArgs e)
        {
            var commandName = e.ExtraParams["commandName"];
            var orderId = e.ExtraParams["orderId"];
            var process = _bllOrderDesignProcess.GetProcess(orderId);
            var processInstanceId = process.PROCESSINSTANCEID;
            Ext.Net.X.AddScript("ViewProcess('" + processInstanceId + "');");
        }
    }
}
