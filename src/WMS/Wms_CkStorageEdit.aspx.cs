/*
 * Creates or edits an outbound slip and its material rows. Page_Load picks the mode from the ck_id
 * query value: a nonzero id loads the saved header into the form, otherwise a fresh slip code and
 * the logged-in user are filled in. In both cases the detail grid is bound for that id. The client
 * then calls IsEnough to check stock per material, Save to store the header and the JSON row list,
 * and Delete to drop a single row. The IsEdit hidden field carries the chosen mode from Page_Load
 * to Save.
 */
using ALSAREL.Core.Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using Ext.Net;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_CkStorageEdit : PageBase
    {
        string ck_code;
        int ck_id;

        bllMaterial _bllMaterial = new bllMaterial();



        bllUserManage _bllUserManage = new bllUserManage();
        bllUserInfo _bllUserInfo = new ALSAREL.Core.Bussiness.bllUserInfo();
        bllStorage _bllStorage = new bllStorage();
        bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
        bllOutbound _bllOutbound = new bllOutbound();

        [DirectMethod]
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // A missing ck_id becomes 0 through Convert.ToInt32, which selects the new-slip
                // branch below.
                ck_id = Convert.ToInt32(Request.QueryString["ck_id"]);

                if (ck_id != 0)
                {
                    wms_ckstorage model = _bllwms_ckstorage.Find(ck_id);
                    txtckcode.Text = model.ckcode;
                    ckdate.Text = model.createtime.ToString();
                    // An empty creator or the admin account is shown as the system administrator
                    // label instead of being looked up by name.
                    if (model.createuser.ToString() == "" || model.createuser.ToString() == "admin")
                        cbxuser.Text = "系统管理员";
                    else
                        cbxuser.Text=_bllUserInfo.GetUserName(model.createuser.ToString()).USER_NAME;
                    creatuserid.Text = model.createuser.ToString();
                    ckremark1.Text = string.IsNullOrEmpty(model.note) ? "" : model.note.ToString().Trim();
                    txtcustmer.Text = model.custmer;
                    cg_user.Text = _bllUserInfo.GetUserName(model.ly_userid.ToString()).USER_NAME;
                    personid.Text = model.ly_userid;
                    IsEdit.Text = "1";
                    txtckcode.ReadOnly = true;

                }
                else
                {
                    // The slip code is CPCK, then the date as yyMMdd, then the system sequence
                    // padded to at least three digits. A sequence of 7 gives CPCK, six date digits
                    // and 007, while 1234 stays 1234.
                    string id = _bllStorage.GetSysID("CKDJID").PadLeft(3, '0');
                    string datestr = DateTime.Now.ToString("yyMMdd");
                    string patientID = "CPCK";
                    txtckcode.Text = patientID + datestr + id;

                    creatuserid.Text = new LoginUserInfo().UserID;
                    cbxuser.Text = new LoginUserInfo().UserName;
                    IsEdit.Text = "0";
                    ckdate.Text = DateTime.Now.ToString("yyyy-MM-dd");
                    txtckcode.ReadOnly = true;
                }
                // For a new slip ck_id is still 0, so the grid is bound with whatever
                // GetCkDetailData returns for 0.
                InitdedetailStore(ck_id);

            }
        }

        protected void InitdedetailStore(int ck_id)
        {
            DataTable dt = _bllOutbound.GetCkDetailData(ck_id);
            dedetailStore.DataSource = dt;
            dedetailStore.DataBind();
        }

        [DirectMethod]
        public bool Save(string value)
        {
            bllwms_ckstorage _cs = new ALSAREL.Core.Bussiness.WMS.bllwms_ckstorage();
            wms_ckstorage model = new wms_ckstorage();

            // The recipient name field is the one checked, but the stored id comes from the
            // personid hidden field.
            if (!string.IsNullOrEmpty(cg_user.Text))
                model.ly_userid = personid.Text;
            else
            {
                X.Msg.Alert("提示", "领用人不能空！").Show();
                return false;
            }
            model.ckcode = txtckcode.Text.Trim();
            model.createuser = creatuserid.Text.Trim();
            model.createtime =
                string.IsNullOrEmpty(ckdate.Text) ? DateTime.Now : DateTime.Parse(ckdate.Text);
            model.note = string.IsNullOrEmpty(ckremark1.Text) ? null : ckremark1.Text.Trim();
            model.custmer = txtcustmer.Text.Trim();
            model.cktype = 2;
            model.status = 0;
            // Only in edit mode is ck_id set, read again from the query string, so the saved
            // header keeps its key; in create mode it keeps its default.
            if (IsEdit.Text == "1")
            {
                model.ck_id = Convert.ToInt32(Request.QueryString["ck_id"]);
            }

            int result = _cs.Save(model);


            if (result > 0)
            {
             
                string datas = value;
                Dictionary<string, string>[] items = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(datas);

                // An empty array saves only the header and still returns true.
                if (items.Count() != 0)
                {
                    ck_code = txtckcode.Text.Trim();
                    // The header is reloaded by its code to get ck_id, which a newly created slip
                    // only has once it is saved.
                    model = _cs.FindFromCkcode(ck_code);
                    //出库明细
                    foreach (Dictionary<string, string> item in items)
                    {
                        WMS_OUTBOUND outmodel = new WMS_OUTBOUND();

                        // An existing row for the same slip and material keeps its P_ID, so saving
                        // the same material twice reuses that key. Otherwise a new GUID is issued.
                        // ROWID is always new.
                        Core.Model.WMS_OUTBOUND model2 = _bllOutbound.FindFromCk_id(model.ck_id, item["MATERIAL_ID"]);

                        if (model2 == null)
                        {
                            outmodel.P_ID = Guid.NewGuid().ToString();
                        }
                        else
                        {
                            outmodel.P_ID = model2.P_ID;
                        }
                        outmodel.MATERIAL_ID = item["MATERIAL_ID"];
                        outmodel.MATERIAL_NAME = item["MATERIAL_NAME"];
                        outmodel.OUTBOUND_NUM = Convert.ToDouble(item["OUTBOUND_NUM"].ToString());
                        // The appointed quantity is copied from the entered outbound quantity.
                        outmodel.APPOINT_NUM = Convert.ToDouble(item["OUTBOUND_NUM"].ToString());
                        outmodel.OUTBOUND_DATE = Convert.ToDateTime(ckdate.Text.ToString());
                        outmodel.OUTBOUND_USER = creatuserid.Text;
                        outmodel.ORDER_ID = txtckcode.Text.Trim();
                        outmodel.ROWID = Guid.NewGuid();
                        outmodel.ck_id = model.ck_id;
        
                        int flag = _bllOutbound.Save(outmodel);
                        // A -1 result ends the loop and returns false; calls made in earlier
                        // iterations are not undone here.
                        if (flag == -1)
                        {
                            return false;
                        }
                    }
                }


                return true;
            }
            else
            {
                return false;
            }
        }
         
        [DirectMethod(ShowMask = true, Msg = "删除中…")]
        public void Delete(string P_ID)
        {
            _bllOutbound.Delete(P_ID);
            X.Msg.Alert("提示", "删除成功！").Show();
        }

        [DirectMethod]
        public decimal IsEnough(string MATERIAL_ID, string cknum) {
            //先查询该物料可出库库存是否足够
            bllInventory _bllInventory = new bllInventory();
            WMS_INVENTORY _Inventory = _bllInventory.FindByMaterial_id(MATERIAL_ID);
            BOM_MATERIAL bomMaterialModel = _bllMaterial.GetMaterial(MATERIAL_ID);

            // Null descriptive fields become a single space in the hidden fields.
            hdMATERIAL_DSCR.Text = bomMaterialModel.MATERIAL_DSCR == null ? " " : bomMaterialModel.MATERIAL_DSCR;
            hdTEXTURE_DSCR.Text = bomMaterialModel.TEXTURE_DSCR == null ? " " : bomMaterialModel.TEXTURE_DSCR;
            hdSPEC_DSCR.Text = bomMaterialModel.SPEC_DSCR == null ? " " : bomMaterialModel.SPEC_DSCR;
            hdMATERIAL_RESOURCE_DSCR.Text = bomMaterialModel.MATERIAL_RESOURCE_DSCR == null ? " " : bomMaterialModel.MATERIAL_RESOURCE_DSCR;
            hdMATERIAL_TYPE_DSCR.Text = bomMaterialModel.MATERIAL_TYPE_DSCR == null ? " " : bomMaterialModel.MATERIAL_TYPE_DSCR;        
            hdUNIT.Text = bomMaterialModel.UNIT == null ? " " : bomMaterialModel.UNIT;      
            // Returns the stock quantity from the inventory row, or 0 when the material has none.
            // The comparison with the requested amount is left to the caller, since cknum is not
            // read here.
            if(_Inventory!=null)
                return Convert.ToDecimal(_Inventory.INVENTORY_NUM);
            else
                return 0;
        
        }

    }
}
