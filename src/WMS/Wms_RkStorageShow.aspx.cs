/*
 * Shows one record found by the rkcode query value, read-only. On the first, non-Ajax load it
 * copies the record's header columns from the first matching row into the form fields and binds
 * the detail grid. Later Ajax reads of the detail store call the handler overload, which gets
 * rk_id back from the txtrk_id field set on first load.
 */
using Ext.Net;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using System.Data;


namespace ALSAREL.Site.WMS
{
    public partial class Wms_RkStorageShow : System.Web.UI.Page
    {
        bllMaterial _bllMaterial = new ALSAREL.Core.Bussiness.bllMaterial();
        bllUserManage _bllUserManage = new ALSAREL.Core.Bussiness.bllUserManage();
        bllwms_rkstorage _bllwms_rkstorage = new ALSAREL.Core.Bussiness.WMS.bllwms_rkstorage();
        bllStorage _bllStorage = new bllStorage();
        private ALSAREL.Core.Bussiness.bllUserInfo _bllUserInfo = new ALSAREL.Core.Bussiness.bllUserInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Skipped on Ext.Net Ajax requests, so the fields are filled only on the initial page
            // load.
            if (!X.IsAjaxRequest)
            {
                string rkcode = Request.QueryString["rkcode"];//传过来的是code
                int rk_id = -1;
                txtrkcode.Text = rkcode;
                // Only the first row is used; when no row matches rkcode, Rows[0] throws and the
                // page fails.
                DataTable dt = _bllwms_rkstorage.Findbyrkcode(rkcode);
                rk_id = Convert.ToInt32(dt.Rows[0]["rk_id"].ToString());
                txtrk_id.Text = rk_id.ToString();
                rkdate.Text = dt.Rows[0]["createtime"].ToString();
                creatuserid.Text = dt.Rows[0]["createuser_id"].ToString();
                cbxuser.Text = dt.Rows[0]["create_name"].ToString();
                rkremark1.Text = dt.Rows[0]["note"].ToString();
                txtcustmer.Text = dt.Rows[0]["custmer"].ToString();
                dfcgtime.Text = dt.Rows[0]["cgtime"].ToString();
                personid.Text = dt.Rows[0]["cg_userid"].ToString();
                cg_user.Text = dt.Rows[0]["cg_username"].ToString();
                // IsEdit is set to "1" and the code field is made read-only once a record is
                // loaded.
                IsEdit.Text = "1";
                txtrkcode.ReadOnly = true;
                InitdedetailStore(Utility.ToInt(txtrk_id.Text.Trim()));
            }
        }
        protected void InitdedetailStore(int rk_id)
        {

            DataTable dt = _bllStorage.GetRkDetailData(rk_id);
            dedetailStore.DataSource = dt;
            dedetailStore.DataBind();
        }
        /// <summary>
        /// Store read handler that reloads the details by the rk_id kept in txtrk_id.
        /// </summary>
        protected void InitdedetailStore(object sender, StoreReadDataEventArgs e)
        {
            InitdedetailStore(Utility.ToInt(txtrk_id.Text.Trim()));

        }
    }
}
