/*
 * Shows all positions in a grid and deletes the selected ones. The store is rebound from
 * GetAllPosition on every page load and on every store read. The delete method receives the
 * selected rows as JSON, removes each row by P_ID, and then reloads the grid store.
 */
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WELVALIA;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Ext.Net;

namespace ALSAREL.Site.SiteManagement.PostManagement {
    public partial class PostManage : PageBase{
        /// <summary>
        /// 岗位
        /// </summary>
        private ALSAREL.Core.Bussiness.WELVALIA.bllPost _bllPost = new ALSAREL.Core.Bussiness.WELVALIA.bllPost();

        /// <summary>
        /// Row count from the latest load, reset each time the store is rebound.
        /// </summary>
        private int PositionCount = 0;
        

        #region Page
        protected void Page_Load(object sender, EventArgs e) {
            // Binds on every request, not only the first.
            loadGrplStore();
        }
        #endregion

        #region   刷新
        protected void StorePost_ReadData(object sender, StoreReadDataEventArgs e) {
            loadGrplStore();
        }

        public void loadGrplStore() {
            Ext.Net.Store store = this.StorePost;
            DataTable dt = _bllPost.GetAllPosition();
            PositionCount = dt.Rows.Count;
            store.DataSource = dt;
            store.DataBind();
        }
        #endregion
        #region 删除选中行
        [DirectMethod]
        public void DeleteLine(string Values) {
            // Values is a JSON array of objects, and each object needs a P_ID key or the indexer
            // throws. An empty array returns without reloading.
            Dictionary<string, string>[] hashtable = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (hashtable.Count() == 0) {
                return;
            }
           foreach (var item in hashtable) {
                string p_id = item["P_ID"];
                // A success alert appears for each row whose delete reports a positive count;
                // failed deletes show nothing.
                if (_bllPost.DelPosition(p_id) > 0) {
                    X.Msg.Alert("提示", "删除成功！").Show();
                }
            }
            // Reloading the store brings it back through StorePost_ReadData, which rebinds from
            // the database.
            this.GrplPost.GetStore().Reload();
        }
        #endregion


        
    }
}
