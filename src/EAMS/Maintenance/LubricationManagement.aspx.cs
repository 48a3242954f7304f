/*
 * Lists all lubricating oil records in a grid and deletes the rows the client selects. The store's
 * read event always fetches the full list from bllOil and ignores the event's paging or filter
 * arguments. The Delete direct method gathers every selected OIL_ID into one list for a single
 * delete call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools;
using ALSAREL.Core;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;

namespace ALSAREL.Site.EAMS.Maintenance
{
    public partial class LubricationManagement : System.Web.UI.Page
    {
        bllOil _bllOil = new bllOil();
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void storeLubricate_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // Every read reloads the whole table, so the grid after a refresh matches the current
            // contents.
            loadOil();
        }

        public void loadOil()
        {
            this.storeLubricate.DataSource = _bllOil.getEAM_OIL();
            storeLubricate.DataBind();
        }


        [DirectMethod]
        public void Delete(string Values)
        {
            System.Collections.Generic.Dictionary<string, string>[] data = JSON.Deserialize<System.Collections.Generic.Dictionary<string, string>[]>(Values);
            // An empty selection returns without any message.
            if (data.Count() == 0)
            {
                return;
            }
            // All ids go to bllOil in one call, and success means it reports more than zero rows
            // removed.
            List<string> ID = new List<string>();
            foreach (Dictionary<string, string> item in data)
            {
                var RowId = item["OIL_ID"];
                ID.Add(RowId);
            }

            if (_bllOil.delEAM_OILByID(ID) > 0)
            {
                X.Msg.Alert("提示", "删除成功！").Show();
            }
            else
            {
                X.Msg.Alert("提示", "删除失败！").Show();
            }
        }
    }
}
