/*
 * Records a material return against a parent bill of materials. The grid lists detail lines for
 * the parent_guid and pg_num taken from the query string. The save direct method gets the edited
 * rows as JSON and checks every row before it writes anything. Each row with a nonzero quantity
 * then becomes a storage record and updates its detail line. Rows whose material passes
 * Checkmertaril share one generated order number, and that order is posted to the configured WMS
 * service, with the outcome recorded.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Ext.Net;
using System.Configuration;
using ALSAREL.Component.Data;
using ALSAREL.Core.Bussiness.Sync;
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;
namespace ALSAREL.Site.WMS
{
    public class GettingMaterialGiveback : PageBase
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected Ext.Net.Hidden parent_guid;
        protected Ext.Net.Hidden pg_num;
        protected Ext.Net.Hidden personid;
        protected Ext.Net.GridPanel gpnl;
        protected Ext.Net.NumberField ApplySetNum;
        protected Ext.Net.Button btnDelete;
        protected Ext.Net.Store store;
        protected Ext.Net.GridView GridView;
        protected Ext.Net.PagingToolbar PagingToolBar;
        protected Ext.Net.FormPanel FormPanel2;
        protected Ext.Net.TextField apply_person;
        protected Ext.Net.Button BtnConfirm;
        protected Ext.Net.Button CanelSave;

        private bllApplyMaterial _bllApplyMaterial = new bllApplyMaterial();
        private bllStorage _bllStorage = new bllStorage();

        private bllApi _bllbllApi = new bllApi();
        protected void Page_Load(object sender, EventArgs e)
        {
            
            // Only the first full load copies the query string into the hidden fields, so later
            // Ajax handlers such as save can read parent_guid.Text. A missing parameter makes
            // ToString throw a NullReferenceException.
            if (!X.IsAjaxRequest)
            {
                parent_guid.Text = Request.QueryString["parent_guid"].ToString();
                pg_num.Text = Request.QueryString["pg_num"].ToString();
                

            }
        }

        /// <summary>
        /// Store read handler. It passes getBomDetail the query-string parent guid and pg_num plus
        /// the set count typed in ApplySetNum, and uses 0 when that field is blank. Text that is
        /// not a number makes int.Parse throw.
        /// </summary>
        public void loadData(object sender, StoreReadDataEventArgs e)
        {
            //退料列表

            String parent_guid = Request.QueryString["parent_guid"].ToString();
            int pg_num = int.Parse(Request.QueryString["pg_num"].ToString());
            if (ApplySetNum.Text != "")
            {
                store.DataSource = _bllApplyMaterial.getBomDetail(parent_guid, int.Parse(ApplySetNum.Text), pg_num);
            }
            else {
                store.DataSource = _bllApplyMaterial.getBomDetail(parent_guid, 0, pg_num);
            }

            store.DataBind();
        }

        /// <summary>
        /// The client sends the grid rows as a JSON array of string dictionaries, and each row must
        /// carry apply_num, applied_num, material_id, material_name and Guid. The validation loop
        /// returns on the first bad row, so nothing is saved unless every row passes.
        /// </summary>
        [DirectMethod]
        public void save(String values)
        {

            Dictionary<String, String>[] list = JSON.Deserialize<Dictionary<String, String>[]>(values);

            if (apply_person.Text.Equals(""))
            {
                X.Msg.Alert("提示", "必须填写退料人！").Show();
                return;
            }
            // i is the 1-based row number that the error messages quote.
            int i = 0;
            // isEmpty becomes true as soon as any row has a positive quantity, and stays false
            // only when every row is 0.
            bool isEmpty = false;
            //判断退料数是否正确，能否提交
            foreach (Dictionary<String, String> item in list)
            {
                i++;

                if (int.Parse(item["apply_num"])<0)
                {
                    X.Msg.Alert("提示", "第"+i+"行，退料数必须为正数或0！").Show();
                    return;
                }

                if (int.Parse(item["apply_num"]) >0 ) {
                    isEmpty = true;
                }

 
                // For example, apply_num 5 with applied_num 3 is rejected on this row, while 3
                // against 3 passes.
                if (int.Parse(item["apply_num"]) > int.Parse(item["applied_num"]))
                {
                    X.Msg.Alert("提示", "第" + i + "行，退料数不能大于领料数").Show();
                    return;
                }


            }

            // An all-zero list is rejected here. An empty list also ends here, because the loop
            // never sets the flag.
            if (!isEmpty) {
                X.Msg.Alert("提示", "退料数不能都为0！").Show();
                return;
            }


            //退料
            //创建入库单号
            IndexNums _indexNum = new IndexNums();
            // One number is generated per save and shared by every row tagged below, so a single
            // WMS inbound order covers them all.
            string ApplyNO = _indexNum.CreateIndexNum("LLRK");
            int iflag = 0;
            foreach (Dictionary<String, String> item in list)
            {
                // Zero rows are skipped entirely: they get no storage record and no detail update.
                if (int.Parse(item["apply_num"]) == 0)
                {
                    continue;
                }
                WMS_STORAGE wms = new WMS_STORAGE();
                // Each row gets a fresh P_ID, which UpdateSeqNT later uses to attach ApplyNO to
                // exactly this record.
                wms.P_ID = Guid.NewGuid().ToString();
                wms.ROWID = Guid.NewGuid();
                wms.MATERIAL_ID = item["material_id"];
                wms.MATERIAL_NAME = item["material_name"];
                wms.STORAGE_DATE = DateTime.Now;
                // STORAGE_NUM and APPOINT_NUM both take the returned quantity.
                wms.STORAGE_NUM =  int.Parse(item["apply_num"]);
                wms.APPOINT_NUM = int.Parse(item["apply_num"]);
                wms.STORAGE_USER = personid.Text;
                wms.create_user_id = new LoginUserInfo().UserID;
                wms.create_user_name = new LoginUserInfo().UserName;
                wms.parent_GUID = parent_guid.Text;
                
                
                //1把退料数据记入存储表
                if (_bllStorage.Save(wms)<=0)
                {
                    X.Msg.Alert("提示", "保存失败，请联系管理员！").Show();
                    return;
                }

                //insert to_wms用于触发器控制插入时间
                if (_bllbllApi.Checkmertaril(wms.MATERIAL_ID).Rows.Count > 0)
                {
                    iflag = 1;
                    _bllStorage.UpdateSeqNT(wms.P_ID, ApplyNO);
                }

                
                //1.1更新明细退料数
                if (_bllApplyMaterial.updateBomDetail(item["Guid"].ToString(),int.Parse(item["apply_num"]),2) <= 0)
                {
                    X.Msg.Alert("提示", "保存失败，请联系管理员！").Show();
                    return;
                }
                X.Msg.Alert("提示", "保存成功！", new JFunction { Fn = "showResult" }).Show(); 

             
            }

            //同步到WMS
            if (iflag==1) {
                ORDER_INBOUND_CREATE_MODEL WmsinModel = new ORDER_INBOUND_CREATE_MODEL();
               
                // The detail lines are read back by order number, so they hold only the rows
                // tagged in this save.
                List<Order_Inbound_Detaillistitem> list2 = _bllbllApi.Getorder_inboundDetailListLLRK(ApplyNO);
           
               
                WmsinModel.orderNo = ApplyNO;
                WmsinModel.orderRuleTypeCode = "半成品外协入库";
                WmsinModel.detailList = list2;

                // The endpoint is WebServiceUrlWms followed by methodin. A missing key returns
                // null, and ToString then throws.
                string url = ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
                string methodtype = ConfigurationManager.AppSettings["methodin"].ToString();
                string retun =WebServiceHelper.HttpApi(url + methodtype, WmsinModel, "post");

                string status = WebServiceHelper.resultCodedata(retun);
                _bllbllApi.log(Newtonsoft.Json.JsonConvert.SerializeObject(WmsinModel));
                // A status of "0" counts as success. The request JSON is logged whatever the
                // outcome, and updateinboundLLRKT records "2" on success and "-1" otherwise. The
                // local storage rows stay saved either way.
                if (status.ToLower() == "0")
                {
                    //完成
                    _bllbllApi.log(retun);
                    _bllbllApi.updateinboundLLRKT(ApplyNO, "2");
                    Console.WriteLine("入库单下发同步完成");
                }
                else
                {
                    _bllbllApi.updateinboundLLRKT(ApplyNO, "-1");
                    _bllbllApi.log(retun);
                    Console.WriteLine("入库单下发同步异常");
                }
            }

            
        }
    }
}
