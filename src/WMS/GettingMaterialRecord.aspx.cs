/*
 * Shows the outbound records for a parent guid and lets the client cancel an order in the WMS.
 * setComplete picks the outbound-cancel or inbound-cancel service depending on whether the order
 * number contains "LLC". It posts a cancel model holding that number to the configured endpoint
 * and logs both request and response. It returns 1 when the status is "0" and -1 otherwise.
 */
using System;
using System.Linq;
using System.Web;
using ALSAREL.Core.Bussiness.WMS;
using Ext.Net;
using System.Configuration;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.Sync;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;

namespace ALSAREL.Site.WMS
{
    public class GettingMaterialRecord : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden parent_guid;
        protected Ext.Net.Hidden pg_num;
        protected Ext.Net.Hidden personid;
        protected Ext.Net.GridPanel gpnl;
        protected Ext.Net.Store store;
        protected Ext.Net.GridView GridView;
        protected Ext.Net.PagingToolbar PagingToolBar;
        protected Ext.Net.FormPanel FormPanel2;
        protected Ext.Net.Button CanelSave;

        private bllApplyMaterial _bllApplyMaterial = new bllApplyMaterial();
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Both branches run the same steps and differ only in the model type and the config key.
        /// Neither changes local data: the only effects are the remote call and the log entries.
        /// </summary>
        [DirectMethod]
        public int setComplete(String rkcode)
        {

            // Contains is case-sensitive and matches anywhere in the string, so "XLLC1" takes the
            // outbound branch while "llc1" takes the inbound one.
            if (rkcode.Contains("LLC"))
            {
                bllApi _bll = new bllApi();
                ORDER_OUTBOUND_CANCEL_MODEL WmsinModel = new ORDER_OUTBOUND_CANCEL_MODEL();


                WmsinModel.orderNo = rkcode;


                // The endpoint is WebServiceUrlWms followed by methodoutcancel. Either key missing
                // makes ToString throw.
                string url = ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
                string methodtype = ConfigurationManager.AppSettings["methodoutcancel"].ToString();

    
                string retun = WebServiceHelper.HttpApi(url + methodtype, WmsinModel, "post");
                string status = WebServiceHelper.resultCodedata(retun);

                // The request is logged after the call returns, and the response is logged in both
                // outcomes.
                _bll.log(Newtonsoft.Json.JsonConvert.SerializeObject(WmsinModel));
                if (status.ToLower() == "0")
                {
                    //完成
                    _bll.log(retun);
                    Console.WriteLine("出库单取消同步完成");
                    return 1;
                }
                else
                {
                    _bll.log(retun);
                    Console.WriteLine("出库单取消同步异常");
                    return -1;
                }
            }
            else
            {
                bllApi _bll = new bllApi();
                ORDER_INBOUND_CANCEL_MODEL WmsinModel = new ORDER_INBOUND_CANCEL_MODEL();


                WmsinModel.orderNo = rkcode;


                string url = ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
                // The inbound branch uses the methodincancel key with the same base URL.
                string methodtype = ConfigurationManager.AppSettings["methodincancel"].ToString();


                string retun = WebServiceHelper.HttpApi(url + methodtype, WmsinModel, "post");
                string status = WebServiceHelper.resultCodedata(retun);
                _bll.log(Newtonsoft.Json.JsonConvert.SerializeObject(WmsinModel));
                if (status.ToLower() == "0")
                {
                    //完成
                    _bll.log(retun);
                    Console.WriteLine("入库单取消同步完成");
                    return 1;
                }
                else
                {
                    _bll.log(retun);
                    Console.WriteLine("入库单取消同步异常");
                    return -1;
                }
            }
        }
        /// <summary>
        /// Every store read takes parent_guid from the query string again and mirrors it into the
        /// hidden field. A missing parameter throws.
        /// </summary>
        public void loadData(object sender, StoreReadDataEventArgs e)
        {
           

           
            parent_guid.Text = Request.QueryString["parent_guid"].ToString();
            store.DataSource = _bllApplyMaterial.getOutboundRecord(Request.QueryString["parent_guid"].ToString());
            store.DataBind();


        }
    }
}
