/*
 * Backs a grid of page controls. InfoBind loads every control row, prefixes each CONTROL_IMG with
 * the theme image folder so the grid gets a relative image path, and binds the table to the grid's
 * store. DeletePageControl is called from the client, deletes one row and reloads the store, which
 * reads its data again through InfoBind.
 */
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using Ext.Net;
using System;

namespace ALSAREL.Site.SiteManagement.MenuManagement
{
    public partial class Button : PageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void InfoBind(object sender, StoreReadDataEventArgs e)
        {
            bllPageControl _bllPC = new bllPageControl();
            System.Data.DataTable dt = _bllPC.GetAllPageControls();
            string strFileRoot = "../../Themes/Images/";
            foreach (System.Data.DataRow drItem in dt.Rows)
            {
                // The bare file name becomes a relative path, e.g. "icon.png" becomes
                // "../../Themes/Images/icon.png"; a null or DBNull cell leaves just the folder
                // path.
                drItem["CONTROL_IMG"] = strFileRoot + drItem["CONTROL_IMG"]?.ToString();
            }

            //数据集
            Store store1 = this.PageControlGrid.GetStore();
            store1.DataSource = dt;
            store1.DataBind();
        }
        [DirectMethod]
        public void DeletePageControl(string PageControlID)
        {
            bllPageControl _bllPC = new bllPageControl();
            var r = _bllPC.DeletePageControl(PageControlID);
            // Only -1 counts as failure; any other result, including 0, shows success and reloads
            // the grid.
            if (r != -1)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("成功", "<font color='green'>删除成功！</font>");
                this.PageControlGrid.GetStore().Reload();
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
    }
}
