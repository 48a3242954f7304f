/*
 * Lists the current user's stock-in records within a date range. The record type comes from the
 * "rktype" query value: "3" selects type 3 and retitles the grid, and anything else selects type
 * 1. The type is kept in the hidden hdtype field, because m_flag is set only on the first load and
 * a new page instance serves each later Ajax call. setRkStatus changes a record's status and, when
 * that succeeds, sends the record's detail lines to an external inbound-order service and records
 * the outcome.
 */
using System;
using System.Data;
using System.Configuration;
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
    public partial class Wms_RkStorage : PageBase
    {
        public string m_flag;
        private bllwms_rkstorage _bllwms_rkstorage = new bllwms_rkstorage();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.dfStart.Text = DateTime.Now.ToString("yyyy-MM-01");
                this.dfEnd.Text = DateTime.Now.ToString("yyyy-MM-dd");
                m_flag = Request.QueryString["rktype"];
                // A missing or unrecognized rktype becomes "1", so hdtype always holds "1" or "3"
                // after the first load.
                if (m_flag=="3")
                {
                    this.hdtype.Text = "3";
                    this.gpnlCompleteStorageList.Title = "物料退库列表";
                }
                else if (m_flag != "3")
                {
                    m_flag = "1";
                    this.hdtype.Text = "1";
                }
            }

        }

        protected void LoadRkStorageList(object sender, StoreReadDataEventArgs e)
        {
            bllwms_rkstorage bllwms_rkstorage = new bllwms_rkstorage();

            string daterangeStart = DateTime.Parse(this.dfStart.Text).ToString("yyyy-MM-dd");
            string daterangeEnd = DateTime.Parse(this.dfEnd.Text).ToString("yyyy-MM-dd 23:59:59");
            string UserID = new LoginUserInfo().UserID;
            // The type is parsed from hdtype on every read, because the query string is read only
            // on the first load.
            DataTable dtRkstorageData = bllwms_rkstorage.FindAll(daterangeStart, daterangeEnd, UserID, int.Parse(hdtype.Text));

            this.gpnrkStorageList.DataSource = dtRkstorageData;
            this.gpnrkStorageList.DataBind();
        }

        [DirectMethod]
        public void DeleteStorage(int rk_id)
        {
            bllwms_rkstorage bllwms_rkstorage = new bllwms_rkstorage();
            bllwms_rkstorage.Delete(rk_id);
        }

        [DirectMethod]
        public int setRkStatus(int rk_id)
        {
            // The sync below runs only when the status change returns a value above 0. Otherwise
            // that value is returned unchanged.
            int result = _bllwms_rkstorage.setRkStatus(rk_id);
            if (result > 0)
            {
                ALSAREL.Core.Bussiness.Sync.bllApi api = new Core.Bussiness.Sync.bllApi();
                ALSAREL.Component.Tools.ToolsModel.ApiModel.ORDER_INBOUND_CREATE_MODEL model = new Component.Tools.ToolsModel.ApiModel.ORDER_INBOUND_CREATE_MODEL();
                ALSAREL.Core.Model.wms_rkstorage rkmodel = _bllwms_rkstorage.Find(rk_id);
                var inboundList = api.Getorder_inboundDetailListMATERIALRK(rkmodel.rkcode);


                model.orderNo = rkmodel.rkcode;
                // m_flag is read again from hdtype here, since its value from the first load is
                // not present in this Ajax request.
                m_flag = hdtype.Text;
                // hdtype "3" selects the first rule code. "1" and any other value both select the
                // second.
                if (m_flag == "3")
                {
                    model.orderRuleTypeCode = "半成品外协入库";
                }
                else if (m_flag == "1")
                {
                    model.orderRuleTypeCode = "半成品采购入库";

                }
                else
                {
                    model.orderRuleTypeCode = "半成品采购入库";
                }


                model.detailList = inboundList;

                // The request URL joins the WebServiceUrlWms and methodin app settings. A missing
                // key makes ToString throw before anything is sent.
                string WebServiceUrl = System.Configuration.ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();//添加接口路径
                string methodstr = System.Configuration.ConfigurationManager.AppSettings["methodin"].ToString();//获取接口的名称

                // With no detail lines, nothing is posted and the record is marked "9". Otherwise
                // the model is posted and the record is marked "2" when the result code is "0", or
                // "-1" for any other code, and both the request and the response are logged.
                if (inboundList.Count <= 0)
                {
                    api. updateinboundLLRK(rkmodel.rkcode, "9");
                }
                else
                {
                    string result1 = ALSAREL.Component.Data.WebServiceHelper.HttpApi(WebServiceUrl + methodstr, model, "post");
                    var code = ALSAREL.Component.Data.WebServiceHelper.resultCodedata(result1);
                    api.log("物料mes入库" + Newtonsoft.Json.JsonConvert.SerializeObject(model));

                    if (code.ToLower() == "0")
                    {
                        api.log(result1);
                        api.updateinboundLLRK(rkmodel.rkcode, "2");
                        Console.WriteLine("入库单下发同步完成");

                    }
                    else
                    {
                        api.updateinboundLLRK(rkmodel.rkcode, "-1");
                        api.log(result1);
                        Console.WriteLine("入库单下发同步异常");
                    }
                }

            }
            // The status result is returned whatever the sync outcome was, so the client cannot
            // tell from it whether the post succeeded.
            return result;
        }


    }
}
