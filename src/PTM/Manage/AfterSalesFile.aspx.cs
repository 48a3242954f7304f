/*
 * Hosts the attachment uploader for one after-sales task, keyed by the TaskId query parameter.
 */
using ALSAREL.Component.Configuration;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;

namespace ALSAREL.Site.PTM.Manage
{
    public partial class AfterSalesFile : System.Web.UI.Page
    {
        #region 实例化
        private bllMaterial _bllMaterial = new bllMaterial();
        private bllManufacture _bllManufacture = new bllManufacture();
        private bllMaterialBillDesign _bllMaterialBillDesign = new bllMaterialBillDesign();
        #endregion
        #region 页面初加载事件
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {

            }
            // Set on every request, postbacks included. A request without TaskId fails here with a
            // NullReferenceException.
            this.wucAttachmentUploaderExtend.ObjectID = Request.QueryString["TaskId"].ToString();
        }
        #endregion
    }
}
