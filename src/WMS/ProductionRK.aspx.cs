/*
 * Drives a production inbound page. The user works from a work order list in gpnl, and save
 * records an inbound note locally. For materials the API recognises, save also pushes an inbound
 * order to an external WMS web service. gpnl1 lists the current user's inbound notes within the
 * dfStart–dfEnd range, and setComplete cancels a note remotely before deleting it locally. Service
 * URLs come from appSettings, and each remote request and response is written through bllApi.log.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Ext.Net;

using ALSAREL.Component.Tools;
using ALSAREL.Component.Data;
using ALSAREL.Component.Configuration;
using System.Web.Configuration;
using ALSAREL.Component.Tools.DotNetUI;

using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.WMS;

using ALSAREL.Core.Bussiness.Sync;

using System.Data;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;
using Newtonsoft.Json;

namespace ALSAREL.Site.WMS
{
    public partial class ProductionRK : PageBase
    {
        /// <summary>
        /// Filled only by LoadData from the work order lookup. A page instance lives for one
        /// request, so these values are gone by the next direct call, and save does not read them.
        /// </summary>
        public string pg_id;
        public string pg_time;
        public string pplan_code;
        public string process_code;
      
        /// <summary>
        /// Business objects created with each page instance and shared by the list, save and cancel
        /// paths.
        /// </summary>
        bllwms_rkstorage _bllwms_rkstorage = new bllwms_rkstorage();
        bllStorage _bllstorage = new bllStorage();

        protected void Page_Load(object sender, EventArgs e)
        {
            // Dates are set before BindData because GetloadData parses dfStart and dfEnd and would
            // throw on empty text.
            if (!this.Page.IsPostBack)
            {
                dfEnd.Text = string.Format("{0:yyyy-MM-dd}", DateTime.Now);
                dfStart.Text = string.Format("{0:yyyy-MM-01}", DateTime.Now);

                BindData();
                // When a userinfo cookie is present, it takes precedence over the logged-in user
                // for the inbound user fields, and its values are URL-decoded.
                if (Request.Cookies["userinfo"] != null)
                {
                    System.Web.HttpCookie cookie = Request.Cookies["userinfo"];
                    rkid.Text = System.Web.HttpUtility.UrlDecode(cookie.Values["userid"].ToString());
                    txtrkuser.Text = System.Web.HttpUtility.UrlDecode(cookie.Values["username"].ToString());
                }
                else
                {
                    rkid.Text = new LoginUserInfo().UserID;
                    txtrkuser.Text = new LoginUserInfo().UserName;
                  
                }
                // The kg fields always come from the logged-in user. kgid later becomes the
                // record's createuser_id in save.
                txtkg.Text = new LoginUserInfo().UserName;
                kgid.Text = new LoginUserInfo().UserID;
                
                // The inbound time is fixed at page load and parsed back in save for both
                // createtime and STORAGE_DATE.
                txtrktime.Text = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Called directly with null arguments to fill gpnl on first load.
                initpg(null, null);
            }
        }
        /// <summary>
        /// Checks a work order code. The value "print" only empties gpnl. Otherwise the order is
        /// looked up by code and is accepted into pgcode only when its process_code is not below
        /// the highest process code of its production plan. In every other case gpnl is emptied and
        /// an alert is shown.
        /// </summary>
        [DirectMethod]
        public void LoadData(String value)
        {
            if (value != "print")
            {
                bllpgdbg bll = new bllpgdbg();
                DataTable dt = bll.GetpgidByPgCode(value);
                if (dt.Rows.Count > 0)
                {
                    pg_id = dt.Rows[0]["pg_id"].ToString();
                    pg_time = dt.Rows[0]["pg_time"].ToString();

                    pplan_code = dt.Rows[0]["pplan_code"].ToString();
                    process_code = dt.Rows[0]["process_code"].ToString();
                    hdpplan_code.Text = pplan_code;

                    //判断此工单是最后一步
                    DataTable dtpg = bll.GetpgidByPplanCode(pplan_code);
                    // For example, a plan whose maxprocess_code is 5 accepts an order at process 5
                    // but rejects one at process 3. The plan lookup must return at least one row,
                    // because Rows[0] is read without a count check.
                    if (Utility.ToInt(process_code,0) < int.Parse(dtpg.Rows[0]["maxprocess_code"].ToString()))
                    {
                        var StoreB = this.gpnl.GetStore();
                        StoreB.DataSource = "";
                        StoreB.DataBind();
                        X.Msg.Alert("提示", "此工单对应的工序不是最后工序").Show();
                        
                    }
                    else
                    {
                        this.pgcode.Text = value;
                    }
                }
                else
                {
                    var StoreB = this.gpnl.GetStore();
                    StoreB.DataSource = "";
                    StoreB.DataBind();
                    X.Msg.Alert("提示", "没有找到该工单!").Show();
                }
            }
            else
            {
                var StoreB = this.gpnl.GetStore();
                StoreB.DataSource = "";
                StoreB.DataBind();
            }
        }
        /// <summary>
        /// Also serves as the store read handler, and ignores both arguments. It fills gpnl with
        /// the rows Getwispg returns for the current user's ID.
        /// </summary>
        protected void initpg(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            bllproductionrk bll = new bllproductionrk();
            var StoreB = this.gpnl.GetStore();
            StoreB.DataSource = bll.Getwispg(new LoginUserInfo().UserID);
            StoreB.DataBind();
        }
        /// <summary>
        /// Binds gpnl1 to the inbound notes in the current date range. It is used on first load
        /// and, through initstore, as the store read handler.
        /// </summary>
        private void BindData()
        {
            var StoreB = this.gpnl1.GetStore();
            StoreB.DataSource = GetloadData();
            StoreB.DataBind();
        }
        protected void initstore(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            BindData();
        }

        private DataTable GetloadData()
        {
            DateTime startime = DateTime.Parse(dfStart.Text);
            string startDate = startime.ToString("yyyy-MM-dd");
            DateTime endtime = DateTime.Parse(dfEnd.Text);
            // The end date is moved forward one day so the upper bound covers all of the chosen
            // end day; picking the 15th sends the 16th.
            endtime = endtime.AddDays(1);
            string endDate = endtime.ToString("yyyy-MM-dd ");


            // Only records belonging to the current user's ID are returned.
            DataTable dt = _bllwms_rkstorage.FindAllN(startDate,endDate,new LoginUserInfo().UserID);
           
             return dt;
        }

        /// <summary>
        /// Cancels an inbound note with the remote WMS. Only when the service answers with result
        /// code "0" is the note deleted locally and 1 returned; any other code leaves the local
        /// record in place and returns -1.
        /// </summary>
        [DirectMethod]
        public int setComplete(string rkcode)
        {

            bllApi api = new bllApi();
            ORDER_INBOUND_CANCEL_MODEL model = new ORDER_INBOUND_CANCEL_MODEL();
            model.orderNo = rkcode;



            // The endpoint is the WebServiceUrlWms setting with the methodincancel path appended.
            string url = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
            string method = System.Configuration.ConfigurationManager.AppSettings["methodincancel"].ToString();

            string outcontent = WebServiceHelper.HttpApi(url + method, model, "post");

            string resultCode = WebServiceHelper.resultCodedata(outcontent);


            // The request is logged before the result is checked, and the response is logged in
            // both branches.
            api.log(JsonConvert.SerializeObject(model));
            if (resultCode.ToLower() == "0")
            {
                api.log(outcontent);

                Console.WriteLine("入库单取消同步完成");
                _bllstorage.deleteRK(rkcode);
                return 1;

            }
            else
            {
                api.log(outcontent);
                Console.WriteLine("入库单取消同步异常");
                return -1;
            }



        }


        /// <summary>
        /// Creates a production inbound note from a JSON object of strings that must carry
        /// can_store_num, pg_id, pg_material_id and pg_material_name. The steps run in order: save
        /// the wms_rkstorage header, re-read it by code to get its rk_id, optionally send an
        /// inbound order to the remote WMS, then save the WMS_STORAGE line and refresh gpnl1.
        /// </summary>
        [DirectMethod]
        public void save(string values)
        {
            Dictionary<string, string> dics = JSON.Deserialize<Dictionary<string, string>>(values);
            double can_store_num = System.Convert.ToDouble(dics["can_store_num"].ToString());
            // Zero or negative quantities are rejected before anything is written.
            if (can_store_num > 0)
            {
                wms_rkstorage model = new wms_rkstorage();
                model.pg_id = int.Parse(dics["pg_id"]);
                model.createuser_id = kgid.Text.ToString();
                // The sequence value is left-padded to at least three digits, so 7 becomes 007
                // while 1234 stays 1234. The code is SCRK, then the yyMMdd stamp, then that
                // number.
                string rkid = _bllstorage.GetSysID("PRKDJID").PadLeft(3, '0');
                string time = System.DateTime.Now.ToString("yyMMdd");

                model.rkcode = "SCRK"+ time + rkid;
                // The new code is also placed in the rkcode hidden field.
                rkcode.Text = model.rkcode;
                model.createtime = DateTime.Parse(txtrktime.Text);
                model.rk_userid = this.rkid.Text.ToString();
                model.rktype = 2;
                int i = _bllwms_rkstorage.Save(model);
                // A result of zero or more counts as success; a negative result shows the failure
                // message.
                if (i >= 0)
                {
                    // The header is read back by its code because rk_id is needed to link the
                    // storage line. If no row comes back, no storage line is written and no
                    // message is shown.
                    DataTable rkdt = _bllwms_rkstorage.Findbyrkcode(model.rkcode.Trim());
                    if (rkdt.Rows.Count > 0)
                    {
                        int rk_id = Convert.ToInt32(rkdt.Rows[0]["rk_id"].ToString());
                        WMS_STORAGE wms = new WMS_STORAGE();

                        // An existing storage row for this order code keeps its P_ID; otherwise a
                        // fresh GUID is used. ROWID is always new.
                        WMS_STORAGE stroge = _bllstorage.FindByOrderid(model.rkcode);
                        if (stroge == null)
                        {
                            wms.P_ID = Guid.NewGuid().ToString();
                        }
                        else
                        {
                            wms.P_ID = stroge.P_ID;
                        }

                        wms.ORDER_ID = model.rkcode.Trim();

                        wms.MATERIAL_ID = dics["pg_material_id"];
                        wms.MATERIAL_NAME = dics["pg_material_name"];
                        // The whole quantity is recorded as both appointed and stored.
                        wms.APPOINT_NUM = can_store_num;
                        wms.STORAGE_NUM = can_store_num;

                        wms.STORAGE_DATE = Convert.ToDateTime(txtrktime.Text.ToString());
                        wms.STORAGE_USER = model.createuser_id;
                        wms.ROWID = Guid.NewGuid();
                        wms.rk_id = rk_id;

                        bllApi api = new bllApi();


                        // Only materials found by Checkmertaril are sent to the remote WMS. For
                        // other materials the order's inbound status is set to "9" and no remote
                        // call is made.
                        if (api.Checkmertaril(wms.MATERIAL_ID).Rows.Count > 0)
                        {
                            ORDER_INBOUND_CREATE_MODEL reqModel = new ORDER_INBOUND_CREATE_MODEL();


                            List<Order_Inbound_Detaillistitem> detailList = new List<Order_Inbound_Detaillistitem>();

                            DataTable dterpmtid = api.getmertarilcodeNN(wms.MATERIAL_ID);
                            // The remote SKU is the MATERIAL_CODE from the first row of this
                            // lookup, which must return at least one row.
                            string erpwlbm = dterpmtid.Rows[0]["MATERIAL_CODE"].ToString();
                            // Convert.ToInt32 rounds the double quantity to the nearest integer,
                            // with halves going to the even number, so 2.5 sends 2 and 3.5 sends
                            // 4.
                            Order_Inbound_Detaillistitem Order_Inbound_Detaillistitem = new Order_Inbound_Detaillistitem()
                            {
                                skuCode = erpwlbm,
                                qty = Convert.ToInt32(wms.STORAGE_NUM)
                            };

                            detailList.Add(Order_Inbound_Detaillistitem);
                            //创建入库单
                            reqModel.orderNo = wms.ORDER_ID;
                            reqModel.orderRuleTypeCode = "半成品生产报工";
                            reqModel.detailList = detailList;

                            string url = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
                            string method = System.Configuration.ConfigurationManager.AppSettings["methodin"].ToString();

                            string outcontent = WebServiceHelper.HttpApi(url + method, reqModel, "post");

                            string resultCode = WebServiceHelper.resultCodedata(outcontent);


                            api.log(JsonConvert.SerializeObject(reqModel));
                            // Result code "0" sets the inbound status to "2"; any other code sets
                            // it to "-1". In both cases the local storage line is still saved
                            // below.
                            if (resultCode.ToLower() == "0")
                            {
                                //修改状态码
                                api.updateinbound(reqModel.orderNo, "2");
                                api.log(outcontent);

                                Console.WriteLine("生产入库单下发同步完成");

                            }
                            else
                            {
                                //修改状态码
                                api.updateinbound(reqModel.orderNo, "-1");
                                api.log(outcontent);
                                Console.WriteLine("生产入库单下发同步异常");
                            }


                        }
                        else
                        {
                            api.updateinbound(wms.ORDER_ID, "9");


                        }

                        // The storage line is saved after any remote call, and then the success
                        // alert and the gpnl1 refresh follow.
                        _bllstorage.Save(wms);
                        X.Msg.Alert("提示", "保存成功！").Show();

                        refresh();
                    }

                }
                else
                {
                    X.Msg.Alert("提示", "保存失败！").Show();
                }
            }
            else
            {
                X.Msg.Alert("提示", "入库数不能为零,保存失败！").Show();
            }

        }
        [DirectMethod]
        public void AfterClick()
        {

        }
        /// <summary>
        /// Reloads gpnl1's store so the list shows new or cancelled notes.
        /// </summary>
        [DirectMethod]
        public void refresh()
        {
            this.gpnl1.GetStore().Reload();
        }
    }
}
