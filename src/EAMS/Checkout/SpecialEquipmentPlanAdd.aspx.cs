/*
 * Adds special equipment to an existing inspection plan, whose key arrives in the PLANID query
 * string. An organization tree filters the device grid by the selected node. SavePlan turns the
 * checked grid rows into plan detail rows with status 0 and inserts them all in one batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using ALSAREL.Core.Bussiness.EAMS;
using ALSAREL.Core.Bussiness;
using ALSAREL.Site.AppCode;
using ALSAREL.Core.Model.EAMS;
using Ext.Net;
using ALSAREL.Core.Model;
using ALSAREL.Component.Tools.DotNetCode;
using ALSAREL.Component.Tools.DotNetUI;


namespace ALSAREL.Site.EAMS.Checkout
{
    public partial class SpecialEquipmentPlanAdd : System.Web.UI.Page
    {
        bllInspect _bllInspect = new bllInspect();
        /// <summary>
        /// The sort code is used both to filter devices and as the SORT_ID of each saved detail.
        /// </summary>
        public string type = "1";
        public string inspectType = "1";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The tree is built only on the full page load. Ajax calls reuse the tree already on
            // the client.
            if (!X.IsAjaxRequest)
            {
                InitDeptTree();
            }
        }

        /// <summary>
        /// 读取树叶结点中的设备
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void srePlanDetail_ReadData(object sender, StoreReadDataEventArgs e)
        {
            // With no node selected, an empty organization id is passed to the device query.
            string organizationId = "";
            if (tpnlDept.SelectedNodes != null)
            {
                if (tpnlDept.SelectedNodes.Count > 0)
                {
                    // Only the first selected node counts, through its ORGANIZATION_ID attribute.
                    organizationId = tpnlDept.SelectedNodes[0].Attributes["ORGANIZATION_ID"].ToString();
                }
            }

            // Both the device read and SavePlan depend on the PLANID query string.
            string planId = Request.QueryString["PLANID"];

            var list = _bllInspect.GetDeviceSpecial(planId, type, organizationId);

            srePlanDetail.DataSource = list;
            srePlanDetail.DataBind();

        }

        /// <summary>
        /// 加载设备所属部门信息
        /// </summary>
        public void InitDeptTree()
        {
            bllOrganizaManage allOrganizaManage = new bllOrganizaManage();
            allOrganizaManage.InitTree(tpnlDept.Root);
        }

        /// <summary>
        /// 选中行后，保存计划详细
        /// </summary>
        /// <param name="json"></param>
        /// <returns></returns>
        [DirectMethod]
        public int SavePlan(string json)
        {
            //将checkbox选择的数据解析成字典类型的数组，便于获取某一行的某个属性的数据
            Dictionary<string, string>[] lineToAddInfo = JSON.Deserialize<Dictionary<string, string>[]>(json);

            // Returns -1 to the client script when no rows were selected.
            if (lineToAddInfo.Count() == 0)
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("提示", "请至少选择一条需要保存的数据");
                return -1;
            }
            else
            {
                List<EAM_INSPECT_PLAN_DETAIL> planDetailList = new List<EAM_INSPECT_PLAN_DETAIL>();

                int saveRow = 0;
                //从下往上选择插入
                for (int i = lineToAddInfo.Length - 1; i >= 0; i--)
                {
                    // Rows are processed from last to first.
                    var planLine = lineToAddInfo[i];
                    EAM_INSPECT_PLAN_DETAIL planDetailModel = new EAM_INSPECT_PLAN_DETAIL();
                    //名字来自于统计表中的显示名
                    //LAST_DATE,检验日期
                    //NEXT_DATE,下次检验日期
                    //选中多少行，就生成多少条计划明细

                    planDetailModel.P_ID = CommonHelper.GetGuid;
                    // Both dates must be present and parseable. DateTime.Parse throws on a missing
                    // or malformed value and the whole batch stops.
                    planDetailModel.LAST_DATE = DateTime.Parse(planLine["LAST_DATE"]);
                    planDetailModel.NEXT_DATE = DateTime.Parse(planLine["NEXT_DATE"]);

                    //计划的主键
                    planDetailModel.PLAN_ID = Request.QueryString["PLANID"];

                    // The device id is taken from the grid's DEVICE_NO column.
                    planDetailModel.DEVICE_ID = planLine["DEVICE_NO"];
                    planDetailModel.DEVICE_NAME = planLine["DEVICE_NAME"];
                    planDetailModel.INSPECT_DEPT_ID = planLine["INSPECT_DEPT_ID"];
                    planDetailModel.INSPECT_DEPT_NAME = planLine["INSPECT_DEPT_NAME"];
                    planDetailModel.INSPECT_DETAILS = planLine["INSPECT_CONTENT"];
                    planDetailModel.INSPECT_TYPE = planLine["INSPECT_TYPE"];
                    planDetailModel.INSPECT_PERSON = planLine["INSPECT_PERSON"];
                    // Each row's creation time is offset by its index in the selection, so the
                    // order of selection survives in CREATE_DATE despite the reverse loop. With
                    // three rows, the first gets now plus 0 seconds and the third now plus 2.
                    planDetailModel.CREATE_DATE = DateTime.Now.AddSeconds(i);
                    PageBase.LoginUserInfo userInfo = new PageBase.LoginUserInfo();
                    planDetailModel.CREATE_USER = userInfo.UserName;
                    planDetailModel.SORT_ID = type;
                    planDetailModel.STATUS = 0   ; 
                    planDetailList.Add(planDetailModel);
                    saveRow++;
                }
                // All details are inserted in one call, and that call's result goes back to the
                // client.
                int result = _bllInspect.AddInspectPlanDetail(planDetailList); 
                return result;
            }
        }
    }
}
