/*
 * Handles issuing materials for a picking request. On a normal load, Page_Load reads the request's
 * identifiers from the query string, stores them in session-backed static properties and fills the
 * header fields. With flag 1 it prepares a new issue with a generated code and editable quantity
 * columns; with any other flag it shows an existing issue read-only. The grid store callbacks load
 * task and material rows using the stored identifiers. save_click writes an issue header of type
 * 1, then one outbound row for each grid entry with a positive quantity, and then makes printing
 * available.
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
using ALSAREL.Component.Tools;
using CrystalDecisions.CrystalReports.Engine;
using Ext.Net;
using Newtonsoft.Json;
namespace ALSAREL.Site.WMS
{
    public partial class Wms_LldckChuku : System.Web.UI.Page
    {
        /// <summary>
        /// Hold the last data bound to each grid; they are rebuilt on every store read because each
        /// request gets a new page instance.
        /// </summary>
        private DataTable dtMaterial = new DataTable();
        private DataTable dt = new DataTable();
        private bllwms_ckstorage _bllwms_ckstorage = new bllwms_ckstorage();
        private bllOutbound _blloutbound = new bllOutbound();
        private bllInventory _bllinventory = new bllInventory();
        protected void Page_Load(object sender, EventArgs e)
        {
            // Ajax calls (store reads and DirectMethods) skip this block, so the values set here
            // must already be in session when those calls arrive.
            if (!(X.IsAjaxRequest)) {
            // flag must be a number in the query string; 1 starts a new issue, and any other value
            // opens an existing one.
            flag = int.Parse(Request.QueryString["flag"]);
            pg_code = Request.QueryString["pg_code"];
            ll_id = Request.QueryString["ll_id"];
            ll_userid = Request.QueryString["ll_userid"];
            ll_code = Request.QueryString["ll_code"];
            pg_id = Request.QueryString["pg_id"];
            ll_date = Request.QueryString["ll_date"];
            userinfo_username = Request.QueryString["userinfo_username"];
            txtLlr.Text = userinfo_username;
            txtll_userid.Text = userinfo_username;
            txtpg_code.Text = pg_code;
            txtll_date.Text = ll_date;
            txtll_code.Text = ll_code;
            // The current user's ID is kept in session so save_click can stamp the header and the
            // outbound rows with it.
            PageBase.LoginUserInfo user = new PageBase.LoginUserInfo();
            userid = user.UserID;
            if (flag == 1)
            {
                this.btnprint.Hidden = true;
                bllStorage sizebll = new bllStorage();
                // The sequence value is left-padded to three digits, so "7" gives "007" and the
                // code becomes "LLCK" + yyMMdd + "007"; values longer than three digits are kept
                // whole.
                string sysid = sizebll.GetSysID("PRKDJID").PadLeft(3, '0');
                string dt = System.DateTime.Now.ToString("yyMMdd");
                txtckcode.Text = "LLCK" + dt + sysid;//这里判断已有code，系统自动填充值
                txtCkdate.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                usernum = user.UserNum;
                username = user.UserName;
                txtKgy.Text = username;
                btn_1.Hidden = false;
                sqnum.Hidden = false;
                invertnum.Hidden = false;
                out_num.Hidden = false;
            }else {
                // Existing issues take their date, ID, keeper and code from the query string and
                // hide the quantity columns and the button panel, so the page only displays them.
                txtCkdate.Text = System.DateTime.Parse(Request.QueryString["createtime"]).ToString("yyyy-MM-dd HH:mm:ss");
                ck_id = Request.QueryString["ck_id"];
                txtKgy.Text = Request.QueryString["kgy"]; ;
                txtckcode.Text = Request.QueryString["ckcode"]; ;
                sqnum.Hidden = true;
                invertnum.Hidden = true;
                out_num.Hidden = true;
                btn_1.Hidden = true;
            }
          }
        }
        [Ext.Net.DirectMethod]
        public void save_click(string Values)
        {
            txtLlr.ReadOnly = true;
            wms_ckstorage ckmodel = new wms_ckstorage();
            ckmodel.ckcode = txtckcode.Text.ToString();
            ckmodel.createtime = System.DateTime.Now;
            ckmodel.createuser = userid;
            ckmodel.note = "";
            ckmodel.custmer = "";
            ckmodel.ly_userid = ll_userid;
            // Type 1 marks this header as a material issue; the other-outbound pages use type 3.
            ckmodel.cktype = 1;
            ckmodel.pg_id = int.Parse(pg_id);
            ckmodel.ll_id = ll_id;
            // A positive result means the header was stored; only then are the outbound rows
            // written.
            int ll_int = this._bllwms_ckstorage.Save(ckmodel);
            if (ll_int > 0)
            {
                //上述步骤如果进行成功之后那么我们把这个做的库存出库记录数据的相应的进行插入到outbound中
                DataTable dt = this._bllwms_ckstorage.Findbyckcode(ckmodel.ckcode.Trim());
                // The header's ck_id is fetched by looking it up by its code, and every outbound
                // row below is linked to that ID.
                int ck_id = Convert.ToInt32(dt.Rows[0]["ck_id"].ToString());
                if (dt.Rows.Count > 0)
                {
                    string content = Values;
                    Dictionary<string, string>[] dicJson = JSON.Deserialize<Dictionary<string, string>[]>(content);
                    // With no grid rows the method returns here, so the save button stays shown
                    // and print stays hidden.
                    if (dicJson.Count() == 0)
                        return;
                    //-------插入到outbound数据中-----
                    DataTable OutBounddata = new DataTable();
                    foreach (var budic in dicJson)
                    {
                        //插入OutBound数据库 
                        if (Convert.ToDecimal(budic["bcck"]) > 0)
                        {
                            WMS_OUTBOUND model = new WMS_OUTBOUND();
                            // P_ID and ROWID each get a fresh GUID, so every save adds new
                            // outbound rows rather than updating earlier ones.
                            model.P_ID = Guid.NewGuid().ToString();
                            model.ORDER_ID = txtckcode.Text.ToString();
                            model.MATERIAL_ID = budic["MATERIAL_ID"];
                            model.MATERIAL_NAME = budic["MATERIAL_NAME"];
                            model.OUTBOUND_NUM = Convert.ToDouble(budic["bcck"]);
                            model.OUTBOUND_DATE = System.DateTime.Now;
                            model.OUTBOUND_USER = userid;
                            model.ROWID = Guid.NewGuid();
                            model.ck_id = ck_id;
                            // llm_id ties the outbound row back to its picking-request line.
                            model.llm_id = budic["llm_id"];
                            _blloutbound.Save_1(model);
                        }
                    }
                }
                // After a successful save, print replaces save, so the same issue is not submitted
                // again from this button.
                this.btnprint.Hidden = false;
                this.btnsave1.Hidden = true;
            }
            else
            {
                Ext.Net.X.Msg.Alert("提示", "保存失败！").Show();
            }
        }
        protected void InitTaskDetail(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            this.InitTaskDetail1();
        }
        protected void InitTaskDetail1()
        {
            // Task rows are loaded by pg_id from session, so Page_Load must have run earlier in
            // this session.
            this.dt = _bllwms_ckstorage.FindAllByPGDetail(pg_id);
            Ext.Net.Store StoreTaskDetail = this.gpnlTaskDetail.GetStore();
            StoreTaskDetail.DataSource = this.dt;
            StoreTaskDetail.DataBind();
        }
        protected void InitMaterialDetail(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            // flag 1 lists the request's materials by ll_id for a new issue; otherwise it lists
            // the materials already issued under ck_id. flag reads 0 when it is missing from
            // session, which selects the second path.
            if (flag == 1)
                InitMaterialDetail1();
            else
                InitMaterialDetail2();  
        }
        protected void InitMaterialDetail1()
        {
            this.dtMaterial = _bllwms_ckstorage.FindCKMaterialDetail(ll_id, userid);
            Ext.Net.Store StoreP = this.GridPanel1.GetStore();
            StoreP.DataSource = this.dtMaterial;
            StoreP.DataBind();
        }
        protected void InitMaterialDetail2()
        {
            this.dtMaterial = _bllwms_ckstorage.FindCKMaterialDetail_2(ck_id, userid);
            Ext.Net.Store StoreP = this.GridPanel1.GetStore();
            StoreP.DataSource = this.dtMaterial;
            StoreP.DataBind();
        }
        public string pg_time;
        /// <summary>
        /// Each property reads and writes the session under a "Wms_LldckChuku." prefix, so values
        /// survive ajax calls but are shared by every open copy of this page in the same session.
        /// </summary>
        public static string userid { get { return (string)GetValue("userid"); } set { SetValue("userid", value); } }
        public static string usernum { get { return (string)GetValue("usernum"); } set { SetValue("usernum", value); } }
        public static string username { get { return (string)GetValue("username"); } set { SetValue("username", value); } }
        public static string lluser { get { return (string)GetValue("lluser"); } set { SetValue("lluser", value); } }
        public static string ck_id { get { return (string)GetValue("ck_id"); } set { SetValue("ck_id", value); } }
        public static string pg_code { get { return (string)GetValue("pg_code"); } set { SetValue("pg_code", value); } }
        public static string ll_userid { get { return (string)GetValue("ll_userid"); } set { SetValue("ll_userid", value); } }
        public static string ll_code { get { return (string)GetValue("ll_code"); } set { SetValue("ll_code", value); } }
        public static string pg_id { get { return (string)GetValue("pg_id"); } set { SetValue("pg_id", value); } }
        public static string ll_date { get { return (string)GetValue("ll_date"); } set { SetValue("ll_date", value); } }
        public static string userinfo_username { get { return (string)GetValue("userinfo_username"); } set { SetValue("userinfo_username", value); } }
        public static string ll_id { get { return (string)GetValue("ll_id"); } set { SetValue("ll_id", value); } }
        /// <summary>
        /// flag is stored as a boxed int; when no value is present it returns 0.
        /// </summary>
        public static int flag { get { object v = GetValue("flag"); return v == null ? 0 : (int)v; } set { SetValue("flag", value); } }
        private static object GetValue(string key)
        {
            // The session key is the page prefix plus the property name, e.g.
            // "Wms_LldckChuku.pg_id".
            return HttpContext.Current.Session["Wms_LldckChuku." + key];
        }
        private static void SetValue(string key, object value)
        {
            HttpContext.Current.Session["Wms_LldckChuku." + key] = value;
        }
    }
}
