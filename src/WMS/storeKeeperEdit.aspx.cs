/*
 * Creates or updates a WMS_kgy record that links a user to a warehouse. The first non-AJAX load
 * copies warehouse data from the query string into visible and hidden fields. When kgy_id is
 * present, it also copies the existing user and note. Later AJAX saves read these fields, because
 * the page's private fields are not set on those requests. A save requires a user name, rejects a
 * user already linked to the warehouse, and then writes a record keyed by the given kgy_id or by a
 * new GUID. The direct-method save also returns its outcome to the client.
 */
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WMS
{
    public partial class storeKeeperEdit : System.Web.UI.Page
    {

        ALSAREL.Core.Model.WMS_kgy _WMS_kgy = new ALSAREL.Core.Model.WMS_kgy();

        ALSAREL.Core.Bussiness.WMS.bllWms_Warehouse _bllWms_Warehouse = new ALSAREL.Core.Bussiness.WMS.bllWms_Warehouse(); 

        /// <summary>
        /// These fields are assigned only on the initial non-AJAX load, so they are null during
        /// direct events; the save handlers read the hidden fields instead.
        /// </summary>
        private string Warehouseid;
        private string Warehousecode;
        private string Warehousename;
        private string userid;
        private string username;
        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first full page load fills the form; AJAX requests keep the values the
            // client sends back.
            if (!X.IsAjaxRequest)
            {
                // A kgy_id in the query string marks an edit of an existing record, so its user
                // id, user name and note prefill the form.
                if (!string.IsNullOrEmpty(Request.QueryString["kgy_id"]))
                {
                    this.personid.Text = Request.QueryString["user_id"];
                    this.create_user.Text = Request.QueryString["user_name"];
                    this.note.Text = Request.QueryString["note"];
                }

                Warehouseid = Request.QueryString["Warehouseid"];
                Warehousecode = Request.QueryString["WarehouseCode"];
                Warehousename = Request.QueryString["Warehousename"];

                this.Warehouse_code.Text = Warehousecode;
                this.Warehouse_name.Text = Warehousename;
                this.hdWarehouseid.Text = Warehouseid;
                // The logged-in user's id is kept in hduserid, where the event-based save reads it
                // as the creator.
                userid = new PageBase.LoginUserInfo().UserID;
                this.hduserid.Text = userid;
            }
        }

        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            if (String.IsNullOrEmpty(create_user.Text))
            {
                X.Msg.Alert("提示", "库管员未填写，请检查！").Show();
            }
            else
            {
                //判断是否存在相同 WMS_kgy
                DataTable dt = _bllWms_Warehouse.getWarehouse(Warehouse_code.Text, personid.Text);
                // Any existing match for this warehouse code and user blocks this save, even when
                // kgy_id is set for an edit.
                if (dt.Rows.Count > 0)
                {
                    X.Msg.Alert("提示", "已存在！").Show();
                }
                else
                {
                    string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    //保存WMS_kgy
                    ALSAREL.Core.Model.WMS_kgy model_kgy = new ALSAREL.Core.Model.WMS_kgy();
                    model_kgy.create_userid = hduserid.Text;
                    // An existing kgy_id is reused as the record key; otherwise a new GUID string
                    // becomes the key.
                    if (!string.IsNullOrEmpty(Request.QueryString["kgy_id"]))
                        model_kgy.kgy_id = Request.QueryString["kgy_id"];
                    else
                        model_kgy.kgy_id = Guid.NewGuid().ToString();
                    // hdWarehouseid must hold an integer; an empty or non-numeric value throws
                    // here before anything is saved.
                    model_kgy.Warehouse_id = Int32.Parse(hdWarehouseid.Value.ToString());
                    model_kgy.user_id = this.personid.Text;
                    model_kgy.user_name = create_user.Text;
                    // The current time is formatted to whole seconds and parsed back, which drops
                    // fractions of a second from create_time.
                    model_kgy.create_time = Convert.ToDateTime(date);
                    model_kgy.note = note.Text;
                    _bllWms_Warehouse.Savekgy(model_kgy);
                } 
            }
        }
        /// <summary>
        /// Direct-method version of the save, which returns true after a save and false when a
        /// check stops it.
        /// </summary>
        [DirectMethod]   
        public bool btnSave_Click()
        {
            if (String.IsNullOrEmpty(create_user.Text))
            {
                X.Msg.Alert("提示", "库管员未填写，请检查！").Show();
                return false;
            }
            else
            {
                //判断是否存在相同 WMS_kgy
                DataTable dt = _bllWms_Warehouse.getWarehouse(Warehouse_code.Text, personid.Text);
                // A match is allowed when kgy_id is present, so saving an edit for the same user
                // is not reported as a duplicate.
                if (dt.Rows.Count > 0 && string.IsNullOrEmpty(Request.QueryString["kgy_id"]))
                {
                    X.Msg.Alert("提示", "该库管员已存在！").Show();
                    return false;
                }
                else
                {
                    string date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                    //保存WMS_kgy
                    ALSAREL.Core.Model.WMS_kgy model_kgy = new ALSAREL.Core.Model.WMS_kgy();
                    // The creator id here comes from the current login, not from hduserid.
                    model_kgy.create_userid = new PageBase.LoginUserInfo().UserID;
                    if (!string.IsNullOrEmpty(Request.QueryString["kgy_id"]))
                        model_kgy.kgy_id = Request.QueryString["kgy_id"];
                    else
                        model_kgy.kgy_id = Guid.NewGuid().ToString();
                    model_kgy.Warehouse_id = Int32.Parse(hdWarehouseid.Value.ToString());
                    model_kgy.user_id = this.personid.Text;
                    model_kgy.user_name = create_user.Text;
                    model_kgy.create_time = Convert.ToDateTime(date);
                    model_kgy.note = note.Text;
                    _bllWms_Warehouse.Savekgy(model_kgy);
                    return true;
                }
            }
        }
     
        }
}
