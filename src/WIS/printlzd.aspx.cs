/*
 * Lists transfer-sheet records between two dates in a grid. On the first full load the date fields
 * default to the first day of the current month and today. Each store read reformats the field
 * dates and queries printwislzd.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Ext.Net;

namespace ALSAREL.Site.WIS
{
    public partial class Printlzd : PageBase
    {
        ALSAREL.Core.Bussiness.bllpgdbg _bllpgdbd = new ALSAREL.Core.Bussiness.bllpgdbg();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.dfstart.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);
                this.dfend.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
            }
        }
        public void initstore(object sender, StoreReadDataEventArgs e)
        {
            // Both dates are parsed and rewritten as yyyy-MM-dd. DateTime.Parse throws on an empty
            // or invalid field.
            DateTime date = DateTime.Parse(dfstart.Text);
            String startdate = date.ToString("yyyy-MM-dd");
            DateTime date1 = DateTime.Parse(dfend.Text);
            String enddate = date1.ToString("yyyy-MM-dd");
            DataTable dt = _bllpgdbd.printwislzd(startdate, enddate);
            this.store.DataSource = dt;
            this.store.DataBind();
        }
    }
}
