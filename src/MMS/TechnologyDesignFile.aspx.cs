/*
 * Shows the attachment uploader for one order, whose ID comes from the ORDERID query string on
 * every request.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Web.UI;

namespace ALSAREL.Site.MMS
{
    public partial class TechnologyDesignFile : System.Web.UI.Page
    {
        private bllMaterial _bllMaterial = new bllMaterial();  //物料
        private bllManufacture _bllManufacture = new bllManufacture();
        private bllMaterialBillDesign _bllMaterialBillDesign = new bllMaterialBillDesign();//清单
        
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
            }
            // This runs on Ajax requests too, so the uploader always has its object ID; the
            // ORDERID parameter must be present or the call throws.
            this.wucAttachmentUploaderExtend.ObjectID = Request.QueryString["ORDERID"].ToString();
        }
    }
}
