/*
 * Shows every analysis item from bllAnalysis in one grid. BindData fills the grid's store on the
 * first non-Ajax load, and the store's read handler calls the same method, so each refresh queries
 * the full list again.
 */
namespace ALSAREL.Site.QMS
{
    using ALSAREL.Core.Bussiness.QMS;
    using Ext.Net;
    using System;

    public class Result : PageBase
    {
        bllAnalysis _bllAnalysis = new bllAnalysis();

        #region 界面控件
        protected UserControls.wucButtonTools buttonTools;
        protected GridPanel AnalysisItemGrid;
        protected Store AnalysisItemColumn;
        #endregion

        /// <summary>
        /// 页面加载时自动执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        /// <summary>
        /// 页面加载时执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void AnalysisItemColumn_ReadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            BindData();
        }

        /// <summary>
        /// 绑定所有数据方法
        /// </summary>
        private void BindData()
        {
            // Each call replaces the store's data with the whole result of GetAllAnalysisItem; no
            // filter or paging is applied here.
            Ext.Net.Store store = this.AnalysisItemGrid.GetStore();
            store.DataSource = _bllAnalysis.GetAllAnalysisItem();
            store.DataBind();
        }
    }
}
