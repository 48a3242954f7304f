/*
 * Edits and submits material reservations for the tasks whose '|'-separated IDs come in the ID
 * query string. The grid store loads reservation rows for those IDs. Saving and cancelling turn
 * each posted grid row into one reservation record per comma-separated order ID, pass the records
 * to the business layer, and reload the grid. Submitting builds outbound order lines for each task
 * from the posted rows, stores them when the task already has reservations, and then advances its
 * workflow from J4. A task with no reservations advances without an outbound order only if its
 * bill needs no other active material; otherwise its ID is listed back to the user.
 */
using System;
using Ext.Net;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using ALSAREL.Component.Configuration;
using ALSAREL.Component.Data;
using ALSAREL.Component.Tools;
using ALSAREL.Component.Tools.DotNetUI;
using ALSAREL.Core.Model;
using ALSAREL.Core.Bussiness;
using ALSAREL.Core.Bussiness.MMS;
using System.Xml.XPath;
using ALSAREL.Core.Bussiness.WFS;
using Newtonsoft.Json;
using ALSAREL.Core.Bussiness.WMS;
using PeltaroWf.Engine.Core.Result;

namespace ALSAREL.Site.MMS
{
    public partial class MaterialAppointDetail : PageBase
    {
        
        public class Order
        {
            public string orderId { get; set; }
        }
        
        #region 页面加载

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // MODE "0" opens the page for viewing, with save and submit hidden. A missing MODE
                // parameter throws on ToString.
                if (Request.QueryString["MODE"].ToString() == "0")
                {
                    btnSave.Hide();
                    btnSubmit.Hide();
                }
            }

        }
        #endregion

        //预约明细
        protected void sreOrder_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // The raw ID query value is passed through, even though it can hold several
            // '|'-separated task IDs, as SubmitAppoint shows.
            sreOrder.DataSource = new bllManufacture().GetAppointMaterial(Request.QueryString["ID"]);
            sreOrder.DataBind();
        }

        //更新预约状态
        [DirectMethod]
        public void AppointMaterial(string Values)
        {
            // Values is a JSON array of objects with string values, and every object must carry
            // each key read below or a KeyNotFoundException is thrown. An empty array returns
            // without changing anything or reloading.
            Dictionary<string, string>[] objFormData = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (objFormData.Count() == 0)
            {
                return;
            }
            bllManufacture bll = new bllManufacture();
            //先获取MES_ORDER_APPOINT数据
            List<MMS_ORDER_APPOINT> loa = new List<MMS_ORDER_APPOINT>();
            foreach (Dictionary<string, string> dic in objFormData)
            {
                // One grid row can stand for several orders, because ORDER_ID and SUM_NUM are
                // parallel comma lists. For example, ORDER_ID "T1,T2" with SUM_NUM "4,6" gives two
                // records with MATERIAL_NUM 4 and 6, and both share the row's APPOINT_NUM and
                // LACK_NUM. A SUM_NUM list shorter than ORDER_ID throws IndexOutOfRangeException.
                string[] orderids = dic["ORDER_ID"].Split(new char[1] { ',' });
                string[] sumnums = dic["SUM_NUM"].Split(new char[1] { ',' });

                for (int i = 0; i < orderids.Length; i++)
                {
                    MMS_ORDER_APPOINT oa = new MMS_ORDER_APPOINT();
                    oa.P_ID = dic["P_ID"];
                    oa.ORDER_ID = orderids[i];
                    oa.MATERIAL_NUM = double.Parse(sumnums[i]);
                    oa.MATERIAL_ID = dic["MATERIAL_ID"];
                    oa.MATERIAL_NAME = dic["MATERIAL_NAME"];
                    oa.REMARK = dic["REMARK"];
                    oa.SPEC_DSCR = dic["SPEC_DSCR"];
                    oa.TEXTURE_DSCR = dic["TEXTURE_DSCR"];
                    oa.UNIT = dic["UNIT"];
                    oa.BATCH_CODE = dic["BATCH_CODE"];
                    oa.APPOINT_USER = new LoginUserInfo().UserName;
                    oa.APPOINT_DATE = DateTime.Now;
                    // double.Parse uses the server culture and throws on empty text, so blank
                    // quantities must arrive as numbers.
                    oa.APPOINT_NUM = double.Parse(dic["APPOINT_NUM"]);
                    oa.LACK_NUM = double.Parse(dic["LACK_NUM"]);
                    loa.Add(oa);
                }
                
            }
            // All records go to the business layer in one call, and the grid then reloads to show
            // what was stored.
            int rs = bll.UpdateOrderAppointFlagAndSEQ(loa);
            gpnlOrder.GetStore().Reload();
            
        }
        //撤销暂存
        [DirectMethod]
        public void AppointMaterialCancel(string Values)
        {
            // Builds the records exactly as AppointMaterial does; only the business call and the
            // failure message differ.
            Dictionary<string, string>[] objFormData = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (objFormData.Count() == 0)
            {
                return;
            }
            bllManufacture bll = new bllManufacture();
            //先获取MES_ORDER_APPOINT数据
            List<MMS_ORDER_APPOINT> loa = new List<MMS_ORDER_APPOINT>();
            foreach (Dictionary<string, string> dic in objFormData)
            {
                string[] orderids = dic["ORDER_ID"].Split(new char[1] { ',' });
                string[] sumnums = dic["SUM_NUM"].Split(new char[1] { ',' });
                for (int i = 0; i < orderids.Length; i++)
                {
                    MMS_ORDER_APPOINT oa = new MMS_ORDER_APPOINT();
                    oa.P_ID = dic["P_ID"];
                    oa.ORDER_ID = orderids[i];
                    oa.MATERIAL_NUM = double.Parse(sumnums[i]);
                    oa.MATERIAL_ID = dic["MATERIAL_ID"];
                    oa.MATERIAL_NAME = dic["MATERIAL_NAME"];
                    oa.REMARK = dic["REMARK"];
                    oa.SPEC_DSCR = dic["SPEC_DSCR"];
                    oa.TEXTURE_DSCR = dic["TEXTURE_DSCR"];
                    oa.UNIT = dic["UNIT"];
                    oa.BATCH_CODE = dic["BATCH_CODE"];
                    oa.APPOINT_USER = new LoginUserInfo().UserName;
                    oa.APPOINT_DATE = DateTime.Now;
                    oa.APPOINT_NUM = double.Parse(dic["APPOINT_NUM"]);
                    oa.LACK_NUM = double.Parse(dic["LACK_NUM"]);
                    loa.Add(oa);
                }
                
            }
            string rs = bll.UpdateOrderAppointFlagAndSEQCancel(loa);
            // A non-empty return is the failure text, shown with "撤销预约失败" appended. The grid
            // reloads either way.
            if (!string.IsNullOrEmpty(rs))
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", rs+"撤销预约失败");
            gpnlOrder.GetStore().Reload();

        }
        //提交预约
        [DirectMethod]
        public void SubmitAppoint(string Values)
        {
            String msg = "";
            Dictionary<string, string>[] objFormData = Ext.Net.JSON.Deserialize<Dictionary<string, string>[]>(Values);
            if (objFormData.Count() == 0)
            {               
            }
            bllManufacture bll = new bllManufacture();
            bllManufactureProcess bllDesign = new bllManufactureProcess();
            //判断是否有没有预约记录的行，则不能生成出库单
            int i = 0;
            // Task IDs come from the query string, not from the posted rows. Rows are matched by
            // exact ORDER_ID equality, so a row whose ORDER_ID joins several IDs with commas
            // matches no single task.
            string[] sArray = Request.QueryString["ID"].ToString().TrimEnd('|').Split('|');
            bool flag = true;
            foreach (string j in sArray)
            {
                List<WMS_OUTBOUND_ORDER> loo = new List<WMS_OUTBOUND_ORDER>();
                foreach (Dictionary<string, string> dic in objFormData)
                {
                    if (dic["ORDER_ID"] == j)
                    {
                        // i is never reset between tasks, so SEQ_NO runs across all of them. For
                        // example, task A's rows get 1 and 2, and task B's rows get 3 and 4.
                        i++;
                        WMS_OUTBOUND_ORDER woo = new WMS_OUTBOUND_ORDER();
                        woo.ORDER_ID = dic["ORDER_ID"];
                        woo.ORDER_TYPE = 0;
                        woo.MATERIAL_ID = dic["MATERIAL_ID"];
                        woo.MATERIAL_NAME = dic["MATERIAL_NAME"];
                        // When a row has no batch code, the outbound line uses the task ID as its
                        // resource.
                        woo.RESOURCE_ID = string.IsNullOrEmpty(dic["BATCH_CODE"])?j:dic["BATCH_CODE"];                       
                        woo.STATUS = 0;
                        woo.SEQ_NO = i;
                        woo.MATERIAL_NUM = double.Parse(dic["MATERIAL_NUM"]);
                        woo.OUTBOUND_NUM = double.Parse(dic["APPOINT_NUM"]);
                        woo.P_ID = dic["P_ID"];
                        woo.CREATE_DATE = DateTime.Now;
                        woo.CREATE_USER = new LoginUserInfo().UserID;
                        loo.Add(woo); 
                    }
                    
                    
                }
                //任务都已经预约
                List<MMS_ORDER_APPOINT> loa = bll.GetAppointDataById(j);
                // The workflow runs only after AddOutBoundOrder returns zero or more. A lower
                // result clears flag without a separate message.
                if (loa.Count > 0)
                {                    
                    //生成出库单
                    int rt = bll.AddOutBoundOrder(loo,true);
                    if (rt > -1)
                    {                        
                        WfExecutedResult workFlowResult = bllDesign.RunManufactureProcess(j, int.Parse(new LoginUserInfo().UserNum), "J4");
                        if (!string.IsNullOrEmpty(workFlowResult.Message))
                        {
                            flag = false;
                            ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", j + ":" + workFlowResult.Message);
                        }
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else
                {
                    //判断是否走配方
                    MMS_ORDER order = bll.GetTaskById(j);
                    bllMaterialProduce bll2=new bllMaterialProduce(order.BILL_ID,true,true);
                    List<BomMaterialBill> loequip=bll2.GetProduceBillConfirm(null).Where(x=>x.ACTIVE_FLAG==1).ToList();
                    loequip.RemoveAll(x => x.MATERIAL_ID==order.MATERIAL_ID);
                    if (loequip.Count == 0)
                    {                       
                        WfExecutedResult workFlowResult = bllDesign.RunManufactureProcess(j, int.Parse(new LoginUserInfo().UserNum), "J4");
                        if (!string.IsNullOrEmpty(workFlowResult.Message))
                        {
                            flag = false;
                            ShowMsgHelper.ShowMessageBoxNotifyNoResult("提示", j + ":" + workFlowResult.Message);
                        }
                    }
                    else
                    {
                        msg = msg + j + ",";
                    }
                }                
            }
            // A workflow failure is reported for its task above and hides only the success message;
            // the tasks not yet reserved are still named and the grid is reloaded.
            if (flag || !string.IsNullOrEmpty(msg))
            {
                // The message reads "提交成功" when msg is empty; otherwise it lists the IDs, for
                // example "T3,T5,尚未保存预约！".
                ShowMsgHelper.ShowMessageBoxAlert("提示", string.IsNullOrEmpty(msg)?"提交成功":msg + "尚未保存预约！");
            }
            gpnlOrder.GetStore().Reload();

        }

    }
}
