/*
 * A grid page lists material processes. InitStore, a store read-data handler, fills the grid from
 * GetMaterialProcessList. The client-callable Delete takes a JSON array of selected rows, deletes
 * each row by its PROCESS_ID, shows a message and reloads the grid store.
 */
#region ...Using

using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;

#endregion ...Using

namespace ALSAREL.Site.BOM
{
    public partial class MaterialProcess : PageBase
    {
        #region ...VarableDeclare

        private readonly bllMaterialProcess _bllMaterialProcess = new bllMaterialProcess();

        #endregion ...VarableDeclare

        #region ...BaseEvents

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        #endregion ...BaseEvents

        #region ...CustomeMethods

        /// <summary>
        /// 初始化客户端信息
        /// </summary>
        private void BindData()
        {
            Store store = gpnl.GetStore();
            store.DataSource = _bllMaterialProcess.GetMaterialProcessList();
            store.DataBind();
        }

        #endregion ...CustomeMethods

        #region ...EventHander

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        [DirectMethod]
        public void Delete(string Values)
        {
            // Each element must have a PROCESS_ID key, or the indexer throws a
            // KeyNotFoundException. For example, [{"PROCESS_ID":"P1"},{"PROCESS_ID":"P2"}] causes
            // two deletes.
            Dictionary<string, string>[] listData = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);

            // An empty array returns with no message and no reload.
            if (listData.Count() == 0) return;

            foreach (Dictionary<string, string> li in listData)
            {
                _bllMaterialProcess.DeleteMaterialProcess(li["PROCESS_ID"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "删除成功！");
            gpnl.GetStore().Reload();
        }

        #endregion ...EventHander
    }
}
