/*
 * On a full, non-Ajax load, passes the OrderID request value, when present, to the attachment
 * uploader control as its ObjectID.
 */
using System;
using System.Web;
using ALSAREL.Site;
using Ext.Net;

namespace ALSAREL.Site.CS
{
    public partial class MarketOrderDocs : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                if (Request["OrderID"] != null)
                {
                    this.wucAttachmentUploaderExtend.ObjectID = Request["OrderID"];
                }
            }
        }
    }
}
