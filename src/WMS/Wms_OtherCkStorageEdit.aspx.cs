/*
 * Creates or edits an "other outbound" record (type 3). Page_Load decides the mode from the ck_id
 * query value and fills the header, either from the stored record or with a new QTCK code and the
 * current user; it records the mode in the hidden IsEdit field. The client calls Save with the
 * grid rows as JSON. Save stores the header, reads it back by code to get its ck_id, and writes
 * one outbound row per material, reusing an existing row for the same material. Delete removes one
 * outbound row, and IsEnough reports stock and fills the material detail fields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Ext.Net;
using Newtonsoft.Json;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ALSAREL.Site.WMS
{
    public partial class Wms_OtherCkStorageEdit : PageBase
    {
        bllMaterial _bllMaterial = new bllMaterial();
        bllUserManage _bllUserManage = new bllUserManage();

        bllUserInfo _bllUserInfo = new bllUserInfo();
        bllStorage _bllStorage = new bllStorage();


        //其他出库的对象
        bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
        //出库涉及到的对象
        bllOutbound _bllOutbound = new bllOutbound();
        /// <summary>
        /// These fields are set per request; the ck_id set in Page_Load is not available to later
        /// DirectMethod calls, so Save reads the query string and IsEdit instead.
        /// </summary>
        private string ck_code; //其他出库的唯一编码
        private int ck_id;
        [Ext.Net.DirectMethod()]
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                // Convert.ToInt32 returns 0 for a missing value, so an absent ck_id opens the page
                // in add mode.
                ck_id = Convert.ToInt32(Request.QueryString["ck_id"]);
                if (ck_id != 0) //不为0表示当前为修改的状态否则为增加
                {
                    wms_ckstorage ckmodel = this._bllwms_ckstorage.Find(ck_id);
                    txtckcode.Text = ckmodel.ckcode;
                    ckdate.Text = ckmodel.createtime.ToString();
                    // createuser and ly_userid hold IDs; the text fields show names from
                    // GetUserName, while creatuserid and personid keep the IDs for Save.
                    cbxuser.Text = _bllUserInfo.GetUserName(ckmodel.createuser.ToString()).USER_NAME;
                    this.creatuserid.Text = ckmodel.createuser.ToString();
                    ckremark1.Text = (string.IsNullOrEmpty(ckmodel.note) ? "" : ckmodel.note.ToString().Trim());
                    cg_user.Text = _bllUserInfo.GetUserName(ckmodel.ly_userid.ToString()).USER_NAME;
                    personid.Text = ckmodel.ly_userid;

                    this.IsEdit.Text = "1";
                    this.txtckcode.ReadOnly = true;
                }
                else
                {
                    // New codes are "QTCK" + yyMMdd + the "CKDJID" sequence padded to three
                    // digits, e.g. sequence 12 ends the code with "012".
                    string sysid = _bllStorage.GetSysID("CKDJID").PadLeft(3, '0');                 
                    string dt = System.DateTime.Now.ToString("yyMMdd");                 
                    string pre = "QTCK";
                    this.txtckcode.Text = pre + dt + sysid;
                    this.creatuserid.Text = new PageBase.LoginUserInfo().UserID;

                    this.cbxuser.Text = new PageBase.LoginUserInfo().UserName;
                    
                  

                    this.IsEdit.Text = "0";
                    this.ckdate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
                    this.txtckcode.ReadOnly = true;
                }
                InitdedetailStore(ck_id);
            }
        }
        protected void InitdedetailStore(int ck_id)
        {
            DataTable model = _bllOutbound.GetCkDetailData(ck_id);
            this.dedetailStore.DataSource = model;
            this.dedetailStore.DataBind();
        }
        [Ext.Net.DirectMethod]
        public bool Save(string value)
        {
            bllwms_ckstorage _blldedetail = new bllwms_ckstorage();
            wms_ckstorage _modeldedetail = new wms_ckstorage();

            // The check is on the displayed name in cg_user, but the stored ID comes from the
            // hidden personid field.
            if (!string.IsNullOrEmpty(this.cg_user.Text))
                _modeldedetail.ly_userid = this.personid.Text;
            else
            {
                Ext.Net.X.Msg.Alert("提示", "领用人不能空！").Show();
                return false;
            }
            _modeldedetail.ckcode = this.txtckcode.Text.Trim();
            _modeldedetail.createuser = this.creatuserid.Text.Trim();
            _modeldedetail.createtime = string.IsNullOrEmpty(this.ckdate.Text) ? DateTime.Now : System.DateTime.Parse(this.ckdate.Text); //出库日期
            _modeldedetail.note = string.IsNullOrEmpty(this.ckremark1.Text) ? null : this.ckremark1.Text.Trim();
            _modeldedetail.custmer = "";
            _modeldedetail.cktype = 3; //这里3表示其他出库
            // Only in edit mode does the model carry ck_id, taken again from the query string; in
            // add mode it stays unset.
            if (this.IsEdit.Text == "1")//如果为最开始的状态的话那么我们需要进行修补
            {
                _modeldedetail.ck_id = Convert.ToInt32(Request.QueryString["ck_id"]);
            }
            int ckid = _blldedetail.Save(_modeldedetail);
            if (ckid > 0)
            {
                string content = value;
                Dictionary<string, string>[] dicJson = JSON.Deserialize<Dictionary<string, string>[]>(content);
                if (dicJson.Count() != 0)
                {
                    ck_code = this.txtckcode.Text.Trim();
                    // The header is read back by its code to get ck_id, which covers add mode,
                    // where the model had no ID.
                    _modeldedetail = _blldedetail.FindFromCkcode(ck_code);
                    foreach (var dic in dicJson)
                    {
                        WMS_OUTBOUND model = new WMS_OUTBOUND();
                        // An existing row with the same ck_id and material keeps its P_ID, so
                        // saving a material again updates that row instead of adding a second one;
                        // otherwise a new GUID is used.
                        WMS_OUTBOUND Othermodel = _bllOutbound.FindFromCk_id(_modeldedetail.ck_id, dic["MATERIAL_ID"]);
                        if(Othermodel==null)
                        model.P_ID = Guid.NewGuid().ToString();
                        else
                        model.P_ID = Othermodel.P_ID;
                        model.MATERIAL_ID = dic["MATERIAL_ID"];
                        model.MATERIAL_NAME = dic["MATERIAL_NAME"];
                        model.OUTBOUND_NUM = Convert.ToDouble(dic["OUTBOUND_NUM"].ToString());
                        // The requested and issued amounts are both set from the grid's
                        // OUTBOUND_NUM.
                        model.APPOINT_NUM = Convert.ToDouble(dic["OUTBOUND_NUM"].ToString());
                        model.OUTBOUND_DATE = Convert.ToDateTime(this.ckdate.Text.ToString());
                        model.OUTBOUND_USER = this.creatuserid.Text;
                        model.ORDER_ID = this.txtckcode.Text.Trim();
                        model.ROWID = Guid.NewGuid();
                        model.ck_id = _modeldedetail.ck_id;
                        int lllresult = _bllOutbound.Save(model);
                        // A -1 result stops the loop and returns false; rows saved before it
                        // remain stored.
                        if (lllresult == -1)
                            return false;
                    }
                }
                return true;
            }
            else
            {
                return false;
            }
        }
        /*删除*/
        [Ext.Net.DirectMethod(ShowMask = true, Msg = "删除中…")]
        public void Delete(string P_ID)
        {
            //获取要删除P_ID
            _bllOutbound.Delete(P_ID);
            X.Msg.Alert("提示", "删除成功！").Show();
        }

        /*从仓库里获取信息进行数据匹配验证*/
        [Ext.Net.DirectMethod]
        public decimal IsEnough(string MATERIAL_ID, string cknum)
        {

            bllInventory bllinventory = new bllInventory();
            // Returns the material's INVENTORY_NUM as the stock on hand, or 0 when there is no
            // inventory record.
            WMS_INVENTORY model = bllinventory.FindByMaterial_id(MATERIAL_ID);
            BOM_MATERIAL info = _bllMaterial.GetMaterial(MATERIAL_ID);
            // The description fields are copied into hidden fields for the client to read after
            // the call, with a single space in place of null.
            hdMATERIAL_DSCR.Text = info.MATERIAL_DSCR == null ? " " : info.MATERIAL_DSCR;
            hdTEXTURE_DSCR.Text = info.TEXTURE_DSCR == null ? " " : info.TEXTURE_DSCR;
            hdSPEC_DSCR.Text = info.SPEC_DSCR == null ? " " : info.SPEC_DSCR;
            hdMATERIAL_RESOURCE_DSCR.Text = info.MATERIAL_RESOURCE_DSCR == null ? " " : info.MATERIAL_RESOURCE_DSCR;
            hdMATERIAL_TYPE_DSCR.Text = info.MATERIAL_TYPE_DSCR == null ? " " : info.MATERIAL_TYPE_DSCR;
            hdUNIT.Text = info.UNIT == null ? " " : info.UNIT;
            if (model != null)
                return Convert.ToDecimal(model.INVENTORY_NUM);
            else
                return (decimal)0;
        }
    }
}
