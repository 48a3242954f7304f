/*
 * Edits one stock-in header and its detail lines for records of type 1 or type 3. On a non-Ajax
 * load, a "rkcode" query value of "0" creates a new record whose code prefix and sequence key
 * depend on "rktype". Any other value loads the existing header, including the customer and
 * purchase fields. The hidden fields IsEdit, hdtype and txtrk_id carry this state to later
 * direct-method calls. The detail store is filled on load and again on every store read.
 * getWarehouse_name fills the material description fields, Save writes the header and its rows,
 * and DeleteMx removes one row.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_RkStorageEdit : PageBase
    {
        public BomMaterialWithWarehouse result = new BomMaterialWithWarehouse();
        public string m_rktype;
        private bllMaterial _bllMaterial = new bllMaterial();
        private bllUserManage _bllUserManage = new bllUserManage();
        private bllwms_rkstorage _bllwms_rkstorage = new bllwms_rkstorage();
        private bllStorage _bllStorage = new bllStorage();
        private bllUserInfo _bllUserInfo = new bllUserInfo();
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                string ID = Request.QueryString["rkcode"];
                string rktype= Request.QueryString["rktype"];
                int rk_id = -1;
                // Any value other than "0" is treated as an existing code, and the header is read
                // from the first row that Findbyrkcode returns. hdtype is not set in this branch.
                if (ID != "0")
                {

                    txtrkcode.Text = ID;
                    DataTable dt = _bllwms_rkstorage.Findbyrkcode(ID);
                    rk_id = Convert.ToInt32(dt.Rows[0]["rk_id"].ToString());
                    // The numeric id is kept in txtrk_id so that Save, getWarehouse_name and both
                    // detail loads can find this record on later calls.
                    txtrk_id.Text = rk_id.ToString();
                    rkdate.Text = dt.Rows[0]["createtime"].ToString();
                    creatuserid.Text = dt.Rows[0]["createuser_id"].ToString();
                    cbxuser.Text = dt.Rows[0]["create_name"].ToString();
                    rkremark1.Text = dt.Rows[0]["note"].ToString();
                    txtcustmer.Text = dt.Rows[0]["custmer"].ToString();
                    dfcgtime.Text = dt.Rows[0]["cgtime"].ToString();
                    personid.Text = dt.Rows[0]["cg_userid"].ToString();
                    cg_user.Text = dt.Rows[0]["cg_username"].ToString();
                    IsEdit.Text = "1";
                    txtrkcode.ReadOnly = true;
                }
                else
                {
                    string sysID="";
                    string daystr="";
                    string prefix = "";
                    // If rktype is "3", the code becomes "WLTK" + yyMMdd + the WLTKID sequence.
                    // Any other value, including a missing one, gives "CGRK" + yyMMdd + the RKDJID
                    // sequence, which is the same key Wms_OtherRkStorageEdit passes. The sequence
                    // is padded to at least three digits, so "7" becomes "007".
                    if (rktype == "3")
                    {
                        this.hdtype.Text = "3";
                        sysID = _bllStorage.GetSysID("WLTKID").PadLeft(3, '0');
                        daystr = System.DateTime.Now.ToString("yyMMdd");
                        prefix = "WLTK";
                    }
                    else {
                        this.hdtype.Text = "1";
                        sysID = _bllStorage.GetSysID("RKDJID").PadLeft(3, '0');
                        daystr = System.DateTime.Now.ToString("yyMMdd");
                        prefix = "CGRK";
                    }
                    
                    
                    txtrkcode.Text = prefix + daystr + sysID;
                    
                    txtrkcode.ReadOnly = true;
                    IsEdit.Text = "0";
                    creatuserid.Text = new LoginUserInfo().UserID;
                    cbxuser.Text = new LoginUserInfo().UserName;
                    // A new record starts with both the purchase date and the stock-in date set to
                    // today.
                    dfcgtime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    rkdate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                }
                // Loads the detail rows for the id in txtrk_id, which only the edit branch fills.
                InitdedetailStore(Utility.ToInt(this.txtrk_id.Text.Trim()));
            }
        }



        protected void InitdedetailStore(int rk_id)
        {
            DataTable dt = _bllStorage.GetRkDetailData(rk_id);

            this.dedetailStore.DataSource = dt;
            this.dedetailStore.DataBind();
        }
        /// <summary>
        /// This is the store read handler. It reloads by the hidden id, so a grid refresh shows the
        /// rows that were saved or deleted since the page loaded.
        /// </summary>
        protected void InitdedetailStore(object sender, StoreReadDataEventArgs e)
        {
            InitdedetailStore(Utility.ToInt(this.txtrk_id.Text.Trim()));
        }

        /// <summary>
        /// Copies the first material found for the id into hidden fields and writes a single space
        /// in place of null. Returns true only in edit mode when this record already holds a detail
        /// row for that material. A new record always gets false.
        /// </summary>
        [DirectMethod]
        public bool getWarehouse_name(string id)
        {

            List<BomMaterialWithWarehouse> result1 = _bllMaterial.GetMaterialByID(id);
            result = result1[0];
            this.hdMATERIAL_DSCR.Text = result.MATERIAL_DSCR == null ? " " : result.MATERIAL_DSCR;
            this.hdTEXTURE_DSCR.Text = result.TEXTURE_DSCR == null ? " " : result.TEXTURE_DSCR;
            this.hdSPEC_DSCR.Text = result.SPEC_DSCR == null ? " " : result.SPEC_DSCR;
            this.hdMATERIAL_RESOURCE_DSCR.Text = result.MATERIAL_RESOURCE_DSCR == null ? " " : result.MATERIAL_RESOURCE_DSCR;
            this.hdMATERIAL_TYPE_DSCR.Text = result.MATERIAL_TYPE_DSCR == null ? " " : result.MATERIAL_TYPE_DSCR;
            this.hdUNIT.Text = result.UNIT == null ? " " : result.UNIT;
            this.hdWarehouse_name.Text = result.Warehouse_name == null ? " " : result.Warehouse_name;
            if (IsEdit.Text =="1")
            {
                WMS_STORAGE Result = _bllStorage.findByMaterialId(id,this.txtrk_id.Text);
                if(Result!=null)
                return true;
                else
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Saves the header first and writes the detail rows only when the header save returns a
        /// value of 0 or more. A negative result returns false and writes no detail rows. A
        /// non-empty txtrk_id turns the save into an update that keeps the stored creator;
        /// otherwise the current user becomes the creator.
        /// </summary>
        [DirectMethod]
        public bool Save(string value)
        {
            wms_rkstorage rk = new wms_rkstorage();
            wms_rkstorage existing = null;
            if (this.txtrk_id.Text.Trim() != "")
            {
                int existingId = Convert.ToInt32(this.txtrk_id.Text.Trim());
                rk.rk_id = existingId;
                existing = _bllwms_rkstorage.Find(existingId);
            }
            rk.rkcode = this.txtrkcode.Text.Trim();
            rk.createuser_id = existing != null ? existing.createuser_id : new LoginUserInfo().UserID;
            // An empty stock-in date or purchase date falls back to the current time.
            rk.createtime = string.IsNullOrEmpty(this.rkdate.Text) ? DateTime.Now : DateTime.Parse(this.rkdate.Text);
            rk.custmer = this.txtcustmer.Text.Trim();
            rk.cg_userid = this.personid.Text;
            rk.cgtime = string.IsNullOrEmpty(this.dfcgtime.Text) ? DateTime.Now : DateTime.Parse(this.dfcgtime.Text);
            rk.note = this.rkremark1.Text.Trim();
            // An existing record keeps its stored type. hdtype, which only the new branch sets,
            // decides the type only for new records: "3" gives type 3, and anything else gives 1.
            if (existing != null)
            {
                rk.rktype = existing.rktype;
            }
            else if (this.hdtype.Text == "3")
            {
                rk.rktype = 3;
            }
            else {
                rk.rktype = 1;
            }
            // Every save writes status 0, so saving an existing record also sets its status back
            // to 0.
            rk.status = 0;
            int result = _bllwms_rkstorage.Save(rk);
            if (result >= 0)
            {
                string storageJson = value;
                // value is a JSON array of row objects with string fields. An empty array returns
                // true once the header is saved.
                Dictionary<string, string>[] list = JSON.Deserialize<Dictionary<string, string>[]>(storageJson);
                if (list.Count() == 0)
                {
                    return true;
                }
                else
                {
                    foreach (Dictionary<string, string> item in list)
                    {
                        WMS_STORAGE storage = new WMS_STORAGE();
                        storage.P_ID = item["P_ID"];
                        // A row sent without a P_ID gets a new GUID. A row that has one keeps it.
                        if (string.IsNullOrEmpty(storage.P_ID))
                        {
                            storage.P_ID = Guid.NewGuid().ToString();
                        }
                        storage.ORDER_ID = rk.rkcode.Trim();
                        storage.MATERIAL_ID = item["MATERIAL_ID"];
                        storage.MATERIAL_NAME = item["MATERIAL_NAME"];
                        // APPOINT_NUM and STORAGE_NUM both take the posted STORAGE_NUM. Every row
                        // takes its date from rkdate and its user from the header's creator.
                        storage.APPOINT_NUM = Convert.ToDouble(item["STORAGE_NUM"].ToString());
                        storage.STORAGE_NUM = Convert.ToDouble(item["STORAGE_NUM"].ToString());

                        storage.STORAGE_DATE = Convert.ToDateTime(this.rkdate.Text.ToString());
                        storage.STORAGE_USER = rk.createuser_id;
                        storage.ROWID = Guid.NewGuid();
                        storage.rk_id = rk.rk_id;
                        storage.remark = item["REMARK1"];
                        _bllStorage.Save(storage);

                    }
                    return true;
                }

            }
            else
            {
                return false;
            }

        }



        /// <summary>
        /// Deletes one detail row by P_ID, passing the current user id, and then shows a
        /// confirmation alert. The mask stays up while the call runs.
        /// </summary>
        [DirectMethod(ShowMask = true, Msg = "删除中…")]
        public void DeleteMx(string P_ID)
        {
            _bllStorage.Delete(P_ID,new LoginUserInfo().UserID);
            X.Msg.Alert("提示", "删除成功！").Show();
        }

    }
}
