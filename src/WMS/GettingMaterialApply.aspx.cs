/*
 * Lets a user draw materials against a BOM entry and records each draw as outbound stock. loadData
 * lists the BOM lines for the parent_guid and pg_num in the query string, passing along the set
 * count typed into ApplySetNum. save receives the edited rows as JSON and checks every row before
 * writing anything. It then creates one outbound record for each positive amount and updates that
 * BOM line's drawn count. Rows whose material Checkmertaril finds share one sequence number, and
 * if there are any, the group is posted as a single order to an external WMS service whose URL
 * comes from appSettings.
 */
using ALSAREL.Core.Bussiness.WMS;
using ALSAREL.Core.Model;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using ICSharpCode.SharpZipLib.Zip;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using ALSAREL.Core.Bussiness.Sync;
using ALSAREL.Component.Tools.ToolsModel.ApiModel;
using ALSAREL.Component.Data;

namespace ALSAREL.Site.WMS
{
    public partial class GettingMaterialApply : PageBase
    {
        bllApplyMaterial _bllApplyMaterial = new bllApplyMaterial();
        bllOutbound _bllOutbound = new bllOutbound();
        bllApi _bllbllApi = new bllApi();

        /// <summary>
        /// 页面加到时执行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {

                // Both query values are required, because a missing one makes ToString throw. They
                // are kept in hidden fields, but loadData reads the query string again rather than
                // these fields.
                this.parent_guid.Text = Request.QueryString["parent_guid"].ToString();
                this.pg_num.Text = Request.QueryString["pg_num"].ToString();

            }
        }

        /// <summary>
        /// 获取领料申请的列表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void loadData(object sender, Ext.Net.StoreReadDataEventArgs e)
        {
            string parent_guid = Request.QueryString["parent_guid"].ToString();
            int pg_num = int.Parse(Request.QueryString["pg_num"].ToString());
            string txt = this.ApplySetNum.Text;
            // An empty set-count field passes 0 to getBomDetail; any other text must parse as an
            // integer.
            if (!string.IsNullOrEmpty(txt))
            {
                this.store.DataSource = _bllApplyMaterial.getBomDetail(parent_guid, int.Parse(this.ApplySetNum.Text), pg_num);
            }
            else
            {
                this.store.DataSource = _bllApplyMaterial.getBomDetail(parent_guid, 0, pg_num);
            }
            this.store.DataBind();
        }

        /// <summary>
        /// 保存领料
        /// </summary>
        /// <param name="json"></param>
        [Ext.Net.DirectMethod]
        public void save(String json)
        {
            // Each element maps column names to text. The keys apply_num, INVENTORY_NUM,
            // current_num, material_id, material_name and Guid must all be present, or indexing
            // throws; int.Parse throws on non-integer text.
            Dictionary<string, string>[] dics = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(json);

            if (this.apply_person.Text.Equals(""))
            {
                Ext.Net.X.Msg.Alert("提示", "必须填写领料人！").Show();
                return;
            }
            // The first pass only validates, and any failing row returns before anything is saved.
            // i is raised before the checks, so the first row is reported as row 1.
            int i = 0;
            bool hasApply = false;
            foreach (var dic in dics)
            {
                i++;
                if (int.Parse(dic["apply_num"]) < 0)
                {
                    Ext.Net.X.Msg.Alert("提示", "第" + i.ToString() + "行，领料数必须为正数或0！").Show(); return;
                }
                if (int.Parse(dic["apply_num"]) > 0)
                {
                    hasApply = true;
                }
                // For example, apply_num 5 with INVENTORY_NUM 3 stops here. An apply_num of 0
                // passes every check but is skipped when saving.
                if (int.Parse(dic["apply_num"]) > int.Parse(dic["INVENTORY_NUM"]))
                {
                    Ext.Net.X.Msg.Alert("提示", "第" + i.ToString() + "行，领料数不能大于库存数").Show(); return;
                }
                if (int.Parse(dic["apply_num"]) > int.Parse(dic["current_num"]))
                {
                    Ext.Net.X.Msg.Alert("提示", "第" + i.ToString() + "行，领料数不能大于可领料数").Show(); return;
                }

            }
            if (!hasApply)
            {
                Ext.Net.X.Msg.Alert("提示", "领料数不能都为0！").Show();
                return;
            }
            // 生成出库记录，同时更新相应的领料数
            List<string> guids = new List<string>();
            IndexNums ins = new IndexNums();
            // One sequence number is created per save and shared by all tracked rows, so they are
            // sent as a single order.
            string seqNum = ins.CreateIndexNum("LLCK");
            bool hasWmsMaterial = false;
            foreach (var dic in dics)
            {
                if (int.Parse(dic["apply_num"]) > 0)
                {
                    WMS_OUTBOUND outbound = new WMS_OUTBOUND();
                    outbound.P_ID = System.Guid.NewGuid().ToString();
                    guids.Add(outbound.P_ID);
                    outbound.ROWID = System.Guid.NewGuid();
                    outbound.MATERIAL_ID = dic["material_id"];
                    outbound.MATERIAL_NAME = dic["material_name"];
                    outbound.OUTBOUND_DATE = DateTime.Now;
                    // OUTBOUND_NUM and APPOINT_NUM both receive the requested amount.
                    outbound.OUTBOUND_NUM = int.Parse(dic["apply_num"]);
                    outbound.APPOINT_NUM = int.Parse(dic["apply_num"]);
                    outbound.OUTBOUND_USER = this.personid.Text;
                    outbound.create_user_id = new LoginUserInfo().UserID;
                    outbound.create_user_name = new LoginUserInfo().UserName;
                    outbound.parent_GUID = this.parent_guid.Text;
                    // A failure returns at once, so later rows are not processed and no order is
                    // sent.
                    if (_bllOutbound.Save_2(outbound) <= 0)
                    {
                        Ext.Net.X.Msg.Alert("提示", "保存失败，请联系管理员！").Show();
                        return;
                    }
                    // Only rows whose material Checkmertaril returns rows for are tagged with
                    // seqNum. Getorder_outboundDetailList later gathers the order details by that
                    // number.
                    if(_bllbllApi.Checkmertaril(dic["material_id"]).Rows.Count>0)
                    {
                        _bllOutbound.UpdateSeqNT(outbound.P_ID, seqNum);
                        hasWmsMaterial = true;
                    }
                    if (_bllApplyMaterial.updateBomDetail(dic["Guid"].ToString(), int.Parse(dic["apply_num"]), 1) <= 0)
                    {
                        Ext.Net.X.Msg.Alert("提示", "保存失败，请联系管理员！").Show();
                        return;
                    }
                    // This alert is raised inside the loop, so it is issued once for every saved
                    // row.
                    Ext.Net.X.Msg.Alert("提示", "保存成功！", new Ext.Net.JFunction { Fn = "showResult" }).Show();
                }

            }
            // With no tracked material there is nothing to post, so the save ends here.
            if (!hasWmsMaterial)
            {
                return;
            }
            ORDER_OUTBOUND_CREATE_MODEL modeloutbound = new ORDER_OUTBOUND_CREATE_MODEL();
            var list = _bllbllApi.Getorder_outboundDetailList(seqNum);
            modeloutbound.orderNo = seqNum;
            modeloutbound.orderRuleTypeCode = "生产领料单";
            modeloutbound.outboundMode = "SKU";
            modeloutbound.priority = 0;
            modeloutbound.detailList = list;
            // Both appSettings keys must exist, or ToString on null throws. The endpoint is the
            // two values joined with no separator.
            var Url = ConfigurationManager.AppSettings["WebServiceUrlWms"].ToString();
            var Urlstr = ConfigurationManager.AppSettings["methodout"].ToString();
            string rladata = WebServiceHelper.HttpApi(Url + Urlstr, modeloutbound, "post");
            var strs = WebServiceHelper.resultCodedata(rladata);
            // The request model is logged as JSON before the result is checked, and the raw
            // response is logged in either branch.
            _bllbllApi.log(JsonConvert.SerializeObject(modeloutbound));
            // Only a result code of "0" sets the sequence's status to "2"; any other code sets it
            // to "-1".
            if (strs.ToLower() == "0")
            {
                _bllbllApi.updateoutbound(seqNum, "2");
                _bllbllApi.log(rladata);
                Console.WriteLine("出库单下发同步完成");
            }
            else
            {
                _bllbllApi.updateoutbound(seqNum, "-1");
                _bllbllApi.log(rladata);
                Console.WriteLine("出库单下发同步异常");
            }
        }

    }
}
