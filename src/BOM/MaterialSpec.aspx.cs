/*
 * Lists the specs of the material named by the MaterialID query value in a grid and deletes
 * selected rows. The grid is filled on a normal page request and again whenever its store asks for
 * data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetUI;
using Ext.Net;

namespace ALSAREL.Site.BOM
{
    public partial class MaterialSpec : PageBase
    {
        bllMaterialSpec _bllMaterialSpec = new bllMaterialSpec();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                BindData();
            }
        }

        private void BindData()
        {
            // Binds the spec list filtered by the MaterialID query value.
            Store store = gpnl.GetStore(); store.DataSource = _bllMaterialSpec.GetMaterialSpecList(Request.QueryString["MaterialID"]); store.DataBind();
        }

        /// <summary>
        /// Handles the store's read request by running the same bind again, so reloads use the same
        /// filter.
        /// </summary>
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        [DirectMethod]
        public void Delete(string Values)
        {
            // Values is a JSON array of row objects, and each row must have a P_ID key. An empty
            // array returns early with no message and no reload.
            Dictionary<string, string>[] myArray = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (myArray.Count() == 0)
            {
                return;
            }
            foreach (Dictionary<string, string> paraItem in myArray)
            {
                _bllMaterialSpec.DeleteMaterialSpec(paraItem["P_ID"]);
            }
            ShowMsgHelper.ShowMessageBoxAlertNoResult("恭喜你", "保存成功");
            // Reloads the grid after the message so the deleted rows disappear.
            gpnl.GetStore().Reload();
        }
    }
}
