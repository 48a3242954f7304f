/*
 * Lists the stock-in records of type 4 that the logged-in user created within a date range, and
 * lets the client delete one record by its id. Page_Load fills the range on the first load only,
 * and LoadRkStorageList reads it again on every store read.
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
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_OtherRkStorage : PageBase
    {
       
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                // The range starts on the first day of the current month and ends today, so the
                // first list covers the month so far.
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }

        }

        protected void LoadRkStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllwms_rkstorage bllwms_rkstorage = new bllwms_rkstorage();

            string daterangeStart = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            // The end date gets a 23:59:59 time part so records created later on that day still
            // match. The start date has no time part, so the range begins at midnight.
            string daterangeEnd = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd 23:59:59");
            string UserID= new LoginUserInfo().UserID;
            // The literal 4 fixes the record type for this page. Wms_RkStorage calls the same
            // query with the type taken from its hdtype field.
            DataTable dtRkstorageData = bllwms_rkstorage.FindAll(daterangeStart, daterangeEnd,UserID,4);

            this.gpnrkStorageList.DataSource = dtRkstorageData;
            this.gpnrkStorageList.DataBind();
        }

        [DirectMethod]
        public void DeleteStorage(int rk_id)
        {
            bllwms_rkstorage bllwms_rkstorage = new bllwms_rkstorage();
            bllwms_rkstorage.Delete(rk_id);
        }




    }

}
