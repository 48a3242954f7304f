/// <summary>
/// 门户预览
/// </summary>
using System;
using Ext.Net;

namespace ALSAREL.Site.Frame
{
    public partial class PortalPreview : PageBase
    {
        #region 页面初始化
        /// <summary>
        /// 页面初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Request.Params searches the query string, form, cookies and server variables. A
                // missing ID or PID makes ToString throw on the first load.
                hdnID.Text = Request.Params["ID"].ToString();
                hdnPID.Text = Request.Params["PID"].ToString();
            }
        }
        #endregion

    }
}
