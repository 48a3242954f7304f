/*
 * Lists outbound slips between two dates and deletes selected slips together with their outbound
 * material rows. The list query receives the logged-in user's id and the constant 2. On first load
 * the date fields default to the first of the month through today. The store read handler turns
 * those fields into an inclusive range. Delete takes a JSON array of row objects from the client
 * and reloads the store afterward.
 */
using ALSAREL.Core.Bussiness.WMS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web.UI;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;


namespace ALSAREL.Site.WMS
{
    public partial class Wms_CkStorage : PageBase
    {
        bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
        bllOutbound _blloutbound = new bllOutbound();


         

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
            }
        }
        protected void LoadCkStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
            String dfS = DateTime.Parse(dfStart.Text).ToString("yyyy-MM-dd");
            // Appending 23:59:59 makes the end day inclusive: picking the 15th gives a bound at
            // 23:59:59 on the 15th rather than its midnight.
            String dfE = DateTime.Parse(dfEnd.Text).ToString("yyyy-MM-dd 23:59:59");
            var userid = new PageBase.LoginUserInfo().UserID;
            DataTable dt = _bllwms_ckstorage.FindAll(dfS, dfE, userid, 2);

            this.gpnckStorageList.DataSource = dt;
            this.gpnckStorageList.DataBind();
        }

        protected void InitStore(object sender, StoreReadDataEventArgs e)
        {
        }

        [DirectMethod()]
        public void Delete(string Values)
        {
            Dictionary<string, string>[] items = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (items.Count() != 0)
            {
                foreach (Dictionary<string, string> item in items)
                {
                    // Every row must carry a ck_id key; a missing key throws and stops the
                    // remaining deletions.
                    int ck_id = Convert.ToInt32(item["ck_id"]);
                   
                    _bllwms_ckstorage.Delete(ck_id);
                    //此出库单出库物料
                    List<ALSAREL.Core.Model.WMS_OUTBOUND> blloutbound = _blloutbound.FindAllFromCk_id(ck_id);
                    // After the header delete, its detail rows are fetched by ck_id and removed
                    // one at a time by P_ID; a null list skips this step.
                    if (blloutbound != null)
                        foreach (WMS_OUTBOUND _model in blloutbound)
                        {
                            _blloutbound.Delete(_model.P_ID);
                        }
                }
                gpnckStorageList.Reload();
            }
        }

        [DirectMethod]
        public int setRkStatus(int ck_id)
        {
            return _bllwms_ckstorage.setCkStatus(ck_id);
        }
    }


}
