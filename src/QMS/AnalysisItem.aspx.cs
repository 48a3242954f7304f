/*
 * Lists all analysis items in a grid and deletes the selected ones. The grid is bound on the first
 * full load and again whenever its store asks for data. Deletion runs as a direct method and then
 * reloads the store.
 */
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ALSAREL.Site.QMS
{
    public partial class AnalysisItem : PageBase
    {
        private bllAnalysis _bllAnalysis = new bllAnalysis();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        /// <summary>
        /// Store read handler; each reload re-queries the full item list.
        /// </summary>
        protected void InitItem(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }



        /// <summary>
        /// 加载数据
        /// </summary>
        private void BindData()
        {
            Store sStore = gpnlItem.GetStore();
            sStore.DataSource = _bllAnalysis.GetAllAnalysisItem();
            sStore.DataBind();
        }



        /// <summary>
        /// 删除分析项
        /// </summary>
        /// <param name="Values"></param>
        [Ext.Net.DirectMethod]
        public void DeleteAnalysisItem(string Values)
        {
            // Values is a JSON array of selected row objects, and each must carry a P_ID key.
            Dictionary<string, string>[] dataArray = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dataArray.Count() == 0)
            {
                return;
            }
            else
            {
                foreach (Dictionary<string, string> data in dataArray)
                {
                    string itemPId = data["P_ID"];
                    // Links from analyses to the item are removed before the item row itself, so
                    // no analysis is left pointing at a deleted item.
                    _bllAnalysis.DelRelationByItem(itemPId);
                    _bllAnalysis.DelAnalysisItemByPId(itemPId);
                }
                // The reload re-reads the list so the removed rows disappear from the grid.
                srcItem.Reload();
            }
        }
    }
}
