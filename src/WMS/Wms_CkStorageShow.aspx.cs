/*
 * Displays one saved outbound slip read-only. Page_Load reads ck_id from the query string, fills
 * the header fields and binds the detail grid. It repeats the edit page's load step for an
 * existing slip but has no save or delete actions.
 */
using ALSAREL.Core.Model;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using Ext.Net;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_CkStorageShow : System.Web.UI.Page
    {
        string ck_code;
        int ck_id;
        bllMaterial _bllMaterial = new bllMaterial();
        bllUserManage _bllUserManage = new bllUserManage();
        bllUserInfo _bllUserInfo = new ALSAREL.Core.Bussiness.bllUserInfo();
        bllStorage _bllStorage = new bllStorage();
        bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
        bllOutbound _bllOutbound = new bllOutbound();
         

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // A missing ck_id becomes 0 and goes straight to Find; unlike the edit page there
                // is no new-slip branch.
                ck_id = Convert.ToInt32(Request.QueryString["ck_id"]);

                    wms_ckstorage model = _bllwms_ckstorage.Find(ck_id);
                    txtckcode.Text = model.ckcode;
                    ckdate.Text = model.createtime.ToString();
                    // An empty creator or the admin account shows the system administrator label;
                    // other ids are looked up by name.
                    if (model.createuser.ToString() == "" || model.createuser.ToString() == "admin")
                        cbxuser.Text = "系统管理员";
                    else
                        cbxuser.Text = _bllUserInfo.GetUserName(model.createuser.ToString()).USER_NAME;
                    creatuserid.Text = model.createuser.ToString();
                    ckremark1.Text = string.IsNullOrEmpty(model.note) ? "" : model.note.ToString().Trim();
                    txtcustmer.Text = model.custmer;
                    cg_user.Text = _bllUserInfo.GetUserName(model.ly_userid.ToString()).USER_NAME;
                    personid.Text = model.ly_userid;
                    // IsEdit is set to 1, as on the edit page for an existing slip.
                    IsEdit.Text = "1";
                    txtckcode.ReadOnly = true;
                
                InitdedetailStore(ck_id);

            }
        }

        protected void InitdedetailStore(int ck_id)
        {
            DataTable dt = _bllOutbound.GetCkDetailData(ck_id);
            dedetailStore.DataSource = dt;
            dedetailStore.DataBind();
        }
    }
}
