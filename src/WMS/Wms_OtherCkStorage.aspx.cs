/*
 * Lists "other outbound" headers (type 3) for the current user within a date range, and deletes
 * the ones selected. The store callback reads the range from the two date fields. Delete removes
 * each chosen header together with its outbound rows, then reloads the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Model;
using System.Data;
using PELTARO.Component.Logging;
using System.Security.Cryptography;
using Ext.Net;
using Newtonsoft.Json;
namespace ALSAREL.Site.WMS
{
    public partial class Wms_OtherCkStorage :  PageBase
    {
        bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
        bllOutbound _blloutbound = new bllOutbound();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                //日期时间框的默认开始时间和结束时间
                this.dfStart.Text = System.DateTime.Now.ToString("yyyy-MM-01");
                // The range defaults to the first of the current month through today.
                this.dfEnd.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
            }
        }
        protected void LoadCkStorageList(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllwms_ckstorage bll = new bllwms_ckstorage();
            string dateStart = System.DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
            // The end date is widened to 23:59:59 so records from the whole last day are included.
            string dateEnd = System.DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd 23:59:59");
            string userID = new LoginUserInfo().UserID;
            // Type 3 limits the list to other-outbound headers, the type that
            // Wms_OtherCkStorageEdit saves.
            DataTable d= bll.FindAll(dateStart, dateEnd, userID, 3);
            this.gpnckStorageList.DataSource = d;
            this.gpnckStorageList.DataBind();  
        }
        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
        }

        /*新增按钮*/
        public  void add_click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// 从列表删除
        /// </summary>
        /// <param name="Values"></param>
        [Ext.Net.DirectMethod]
        public void Delete(string Values)
        {
            Dictionary<string, string>[] dicJson = JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (dicJson.Count() == 0)
                return;
            foreach (var dic in dicJson)
            {
                int ck_id = Convert.ToInt32(dic["ck_id"]);
                // Each header is deleted first, and then every outbound row carrying its ck_id is
                // deleted by P_ID, so no detail rows remain for a removed header.
                _bllwms_ckstorage.Delete(ck_id);
                List<WMS_OUTBOUND> model = _blloutbound.FindAllFromCk_id(ck_id);
                if (model != null)
                {
                    foreach (WMS_OUTBOUND details in model)
                    {
                        _blloutbound.Delete(details.P_ID);
                    }
                }
            }
            // Reloading runs LoadCkStorageList again, so the grid drops the deleted rows.
            this.gpnckStorageList.Reload();
        }
    }
}
