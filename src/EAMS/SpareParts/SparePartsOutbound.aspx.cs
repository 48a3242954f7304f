/*
 * Drives the spare-part outbound page, with three grids: outbound records in a date range, spare
 * parts filtered by the device tree, and pending outbound demands. Two direct methods turn client
 * JSON rows into outbound records, one for hand-picked parts and one for demand rows. Demand rows
 * are first checked with CheckOutboundDemandCanOperate. Both methods pass the list to
 * bllSparePart.Outbound and map its integer result to success, insufficient stock or other
 * failure. They reload grids only on success. The outbound date and pick person come from page
 * fields and are shared by every row in a call.
 */
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Model;
using Ext.Net;
using System;
using System.Collections.Generic;

namespace ALSAREL.Site.EAMS.SpareParts
{
    public partial class SparePartsOutbound : PageBase
    {
        #region Page事件

        private bllSparePart _bllSparePart = new bllSparePart();
        private string currentUser = new LoginUserInfo().UserID;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Ext.Net.X.IsAjaxRequest)
            {
                // The default query range is the month up to today; BindOutbound converts these
                // values when the outbound grid reads.
                dfdStart.Value = System.DateTime.Today.AddMonths(-1);
                dfdEnd.Value = System.DateTime.Today;

                InitDeviceClassification();  // 加载设备分类
            }
        }

        #endregion

        #region 加载数据


        // 初始化设备分类树  
        private void InitDeviceClassification()
        {
            var bll = new bllDeviceClassification();
            bll.InitClassifiedDeviceTree(tpnlDeviceClassification.Root, "admin");
        }


        /// <summary>  
        /// 加载出库记录   
        /// </summary>      
        protected void BindOutbound(object sender, StoreReadDataEventArgs e)
        {
            // Both bounds go to the query as yyyy-MM-dd strings, so any time part of the picked
            // values is dropped.
            gpnlOutboundList.GetStore().DataSource = _bllSparePart.GetOutboundRecordList(Convert.ToDateTime(dfdStart.Value).ToString("yyyy-MM-dd"), Convert.ToDateTime(dfdEnd.Value).ToString("yyyy-MM-dd"));
            gpnlOutboundList.GetStore().DataBind(); 
        }


        /// <summary>  
        /// 加载备件清单  
        /// </summary>      
        protected void BindSpareParts(object sender, StoreReadDataEventArgs e)
        {
            gpnlSpareParts.GetStore().DataSource = !hdnDeviceID.Text.Equals("100000") && !String.IsNullOrEmpty(hdnDeviceID.Text) //100000是设备根节点ID
                ? _bllSparePart.GetListByDeviceID(hdnDeviceID.Text) : _bllSparePart.GetList();
            gpnlSpareParts.GetStore().DataBind();
        }

        /// <summary>  
        /// 加载出库需求  
        /// </summary>      
        protected void BindOutDemand(object sender, StoreReadDataEventArgs e)
        {
            gpnlOutDemand.GetStore().DataSource = _bllSparePart.GetOutboundDemand();
            gpnlOutDemand.GetStore().DataBind();
        }

        #endregion


        #region 出库操作

        [DirectMethod]
        public void ManuelAddSave(string jsonData)
        {
            // Expects a JSON array of string-to-string objects, one per picked part; each must
            // carry ATTACHMENT_ID or the indexer throws.
            var jsonObjs = JSON.Deserialize<Dictionary<string, string>[]>(jsonData);
            List<EAM_ATTACHMENT_OUTBOUND> sList = new List<EAM_ATTACHMENT_OUTBOUND>();
            foreach (var jsonObj in jsonObjs)
            {
                // Manual rows get a new GUID as record ID and a fixed source marker in place of a
                // demand number. A missing OUTBOUND_NUM becomes 0 and a missing remark an empty
                // string. A non-numeric quantity makes Convert.ToDecimal throw.
                EAM_ATTACHMENT_OUTBOUND model = new EAM_ATTACHMENT_OUTBOUND
                {
                    P_ID = CommonHelper.GetGuid,
                    SOURCE_ID = "手动添加",
                    ATTACHMENT_ID = jsonObj["ATTACHMENT_ID"],
                    OUTBOUND_NUM = jsonObj.ContainsKey("OUTBOUND_NUM") ? Convert.ToDecimal(jsonObj["OUTBOUND_NUM"]) : 0,
                    OUTBOUND_DATE = Convert.ToDateTime(dfdOutboundDate.Text).Date,
                    PICK_PERSON = tfdPickPerson.Text,//"领用人"
                    REMARK = jsonObj.ContainsKey("OUTBOUND_REMARK") ? jsonObj["OUTBOUND_REMARK"] : "",
                    OPERATE_TYPE = 2,
                    CREATE_USER = currentUser,
                    CREATE_DATE = System.DateTime.Now
                };
                sList.Add(model);
            }

            var errMsg = "";
            // Result convention: above zero is success, and zero is insufficient stock, with
            // errMsg shown before the stock message. Anything below zero is reported as a generic
            // failure.
            var ret = _bllSparePart.Outbound(sList, out errMsg);
            if (ret > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>出库成功！</font>");
                // Manual rows come from no demand, so only the outbound record grid is reloaded.
                gpnlOutboundList.GetStore().Reload();
            }
            else if (ret == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red' size='3'>" + errMsg + "</font><font color='red'>库存不足，不能出库！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>出库失败！</font>");
            }
        }

        [DirectMethod]
        public void Outbound(string jsonData)
        {
            var jsonObjs = JSON.Deserialize<Dictionary<string, string>[]>(jsonData);
            List<EAM_ATTACHMENT_OUTBOUND> sList = new List<EAM_ATTACHMENT_OUTBOUND>() { };
            List<string> outDemList = new List<string>() { };
            foreach (var jsonObj in jsonObjs)
            {
                // The quantity comes from the demand's ATTACHMENT_NUM with no default. P_ID,
                // SOURCE_ID, ATTACHMENT_ID and ATTACHMENT_NUM must therefore all be present in
                // every row.
                EAM_ATTACHMENT_OUTBOUND model = new EAM_ATTACHMENT_OUTBOUND
                {
                    P_ID = jsonObj["P_ID"],  //记录ID用于 回填出库记录ID 至备件出库需求表
                    SOURCE_ID = jsonObj["SOURCE_ID"], //需求单号
                    ATTACHMENT_ID = jsonObj["ATTACHMENT_ID"],
                    OUTBOUND_NUM = Convert.ToDecimal(jsonObj["ATTACHMENT_NUM"]),
                    OUTBOUND_DATE = Convert.ToDateTime(dfdOutboundDate.Text).Date,
                    PICK_PERSON = tfdPickPerson.Text,//"领用人"
                        REMARK = jsonObj.ContainsKey("OUTBOUND_REMARK") ? jsonObj["OUTBOUND_REMARK"] : "",
                    OPERATE_TYPE = 1,//1=系统自动生成，2=手动添加
                    CREATE_USER = currentUser,
                    CREATE_DATE = System.DateTime.Now
                };
                outDemList.Add(jsonObj["P_ID"]);
                sList.Add(model);
            }

            // Runs before any write. If the collected demands can no longer be operated on, the
            // whole batch is rejected and the user is asked to refresh.
            if (!_bllSparePart.CheckOutboundDemandCanOperate(outDemList))
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>数据已经被修改，请刷新后重新操作！</font>");
                return;
            }

            var errMsg = "";
            var ret = _bllSparePart.Outbound(sList, out errMsg);
            if (ret > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>出库成功！</font>");
                // Both grids reload, demands first, so they show the state after the outbound.
                gpnlOutDemand.GetStore().Reload();
                gpnlOutboundList.GetStore().Reload();
            }
            else if (ret == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red' size='3'>" + errMsg + "</font><font color='red'>库存不足，不能出库！</font>");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>出库失败！</font>");
            }
        }

        #endregion

    }
}
