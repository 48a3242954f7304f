/*
 * Manages inspection rules shown in a tree that bllRuleMenu builds. The tree is filled on first
 * load and rebuilt after a successful save, and RefreshMenu returns a fresh node set as JSON for
 * the client. RowSelectByRulePId reads the node level and rule id from hdnPLevel and hdnRulePId,
 * so both must be set before it is called, and btnSave_Click writes the edited rule text back. A
 * small window builds the rule text from lower and upper limit parts, and DelRuleByAnalysis
 * removes the rules linked to an analysis and reports full, partial or no success.
 */
namespace ALSAREL.Site.QMS
{
    using ALSAREL.Component.Tools.DotNetUI;
    using ALSAREL.Core.Bussiness;
    using ALSAREL.Core.Bussiness.QMS;
    using Ext.Net;
    using System;
    using System.Data;
    using System.Web.UI;

    public class RuleManage : PageBase
    {
        bllRuleMenu _bllRuleMenu = new bllRuleMenu();

        #region 界面控件
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected ResourceManager MainResourceMgr;
        protected Hidden hdnPId;
        protected Hidden hdnPIdName;
        protected Hidden hdnParentId;
        protected Hidden hdnPLevel;
        protected Hidden hdnSectionId;
        protected Hidden hdnRulePId;
        protected Hidden hdnRelationId;
        protected Hidden hdnAnalysisNewPageID;
        protected UserControls.wucButtonTools buttonTools;
        protected TreePanel treeNodeConfigList;
        protected TreeStore treeStore;
        protected Model Model2;
        protected TreeColumn TreeColumnP_ID_NAME;
        protected Column ColumnANALYSIS_ID;
        protected Column ColumnTYPE;
        protected Column ColumnUNIT;
        protected Column ColumnRULE;
        protected Panel pnlMenuDetail;
        protected FormPanel fplDetail;
        protected TextField txtItemName;
        protected TextField txtItemId;
        protected ComboBox cbxItemType;
        protected TextField txtItemUnit;
        protected TextField txtRule;
        protected TextArea txtRuleRemark;
        protected TextField textRulePId;
        protected Button btnSave;
        protected Window winInputRule;
        protected FormPanel fpnlRule;
        protected NumberField nfdUpperLimit;
        protected ComboBox cbxUpperLimit;
        protected ComboBox cbxLowLimit;
        protected NumberField nfdLowLimit;
        protected Button Button1;
        #endregion

        /// <summary>
        /// 页面加载时执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                this.InitTree();

                // When an ID parameter is present, the sub-page menu id for RuleManageAdd.aspx is
                // stored in hdnAnalysisNewPageID. Rows[0] throws if the lookup returns no rows.
                if (Request["ID"] != null)
                {
                    bllMenu bllMenu = new bllMenu();
                    hdnAnalysisNewPageID.Text = bllMenu.GetSubPageMenuID(Request["ID"].ToString(), "~/QMS/RuleManageAdd.aspx").Rows[0][0].ToString();
                }
            }
        }

        /// <summary>
        /// 初始化树的方法
        /// </summary>
        private void InitTree()
        {
            // The panel's root node is passed in here, whereas RefreshMenu passes null and
            // serializes the collection that comes back.
            _bllRuleMenu.InitMenuTree(this.treeNodeConfigList.Root);
        }

        /// <summary>
        /// 刷新树的方法
        /// </summary>
        /// <returns></returns>
        [DirectMethod]
        public string RefreshMenu()
        {
            NodeCollection nodes = _bllRuleMenu.InitMenuTree(null);
            return nodes.ToJson();

        }

        /// <summary>
        /// 患处树的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void RowSelect(object sender, DirectEventArgs e)
        {
        }

        /// <summary>
        /// 保存方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_Click(object sender, DirectEventArgs e)
        {
            string pId = textRulePId.Text;
            string rule = txtRule.Text;
            string ruleRemark = txtRuleRemark.Text;
            string userId = new PageBase.LoginUserInfo().UserID;
            // Updates the rule whose id RowSelectByRulePId placed in textRulePId. The tree is
            // rebuilt and the message shown only if a row changed; otherwise the save gives no
            // feedback.
            if (_bllRuleMenu.UpdateRule(pId, rule, ruleRemark, userId) > 0)
            {
                this.InitTree();
                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>保存成功！</font>");

            }

        }

        /// <summary>
        /// 保存、刷新规格方法
        /// </summary>
        [DirectMethod]
        public void RowSelectByRulePId()
        {
            // Level "4" fills and shows the detail form, level "2" leaves the panel as it is, and
            // any other level hides it. Rows[0] requires the rule to exist.
            if (hdnPLevel.Text == "4")
            {
                bllRuleMenu bllRuleMenu = new bllRuleMenu();
                //获取规格表中一行数据
                DataTable ruleTable = bllRuleMenu.GetRuleMenuBystrRulePId(hdnRulePId.Text);

                this.txtItemName.Text = ruleTable.Rows[0]["ITEM_NAME"].ToString();
                this.txtItemId.Text = ruleTable.Rows[0]["ITEM_ID"].ToString();
                this.cbxItemType.Value = ruleTable.Rows[0]["ITEM_TYPE"].ToString();
                this.txtItemUnit.Text = ruleTable.Rows[0]["ITEM_UNIT"].ToString();
                this.txtRule.Text = ruleTable.Rows[0]["RULE_DETAIL"].ToString();
                this.txtRuleRemark.Text = ruleTable.Rows[0]["RULE_REMARK"].ToString();
                this.textRulePId.Text = ruleTable.Rows[0]["RULE_P_ID"].ToString();
                this.pnlMenuDetail.Hidden = false;
            }
            else if (hdnPLevel.Text == "2")
            {

            }
            else
            {
                this.pnlMenuDetail.Hidden = true;
            }
        }

        [DirectMethod]
        public void DelRuleByAnalysis(string analysisPId, string processPId)
        {
            // oldRowCount counts the relations found and newRowCount the deletes that affected
            // rows. For example, 3 found and 3 deleted reports success, 3 found and 1 deleted
            // reports partial success, and none found reports failure.
            int oldRowCount = 0;
            int newRowCount = 0;
            DataTable relationTable = _bllRuleMenu.GetRelationByAnalysis(analysisPId);
            foreach (DataRow item in relationTable.Rows)
            {
                //共有多少行
                oldRowCount = oldRowCount + 1;
                string rulePId = item["P_ID"].ToString();
                if (_bllRuleMenu.DelRule(processPId, rulePId) > 0)
                {
                    newRowCount = newRowCount + 1;
                }
            }
            if (newRowCount > 0 && oldRowCount == newRowCount)
            {

                ShowMsgHelper.ShowMessageBoxAlert("成功", "<font color='green'>删除成功！</font>");
            }
            else if (newRowCount > 0)
            {
                ShowMsgHelper.ShowMessageBoxAlert("部分成功", "部分删除成功！");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlertNoResult("失败", "<font color='red'>删除失败！</font>");
            }
        }
        /// <summary>
        /// 直接在新增规格页面显示规格情况
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnSave_DirectClick(object sender, DirectEventArgs e)
        {
            // These locals shadow the fields of the same name, so this.* is used to reach the
            // controls.
            string nfdUpperLimit = this.nfdUpperLimit.Text;
            string cbxUpperLimit = this.cbxUpperLimit.Text;
            string cbxLowLimit = this.cbxLowLimit.Text;
            string nfdLowLimit = this.nfdLowLimit.Text;
            if (nfdUpperLimit != "" && cbxUpperLimit != "" && cbxLowLimit != "" && nfdLowLimit != "")
            {
                // When all four inputs are filled, lower then upper are joined with "且". For
                // example, ">=" and 1 with "<=" and 5 give ">=1且<=5".
                this.txtRule.Text = cbxLowLimit + nfdLowLimit + "且" + cbxUpperLimit + nfdUpperLimit;
            }
            else if (nfdUpperLimit != "" && cbxUpperLimit != "" && cbxLowLimit == "" && nfdLowLimit == "")
            {
                this.txtRule.Text = cbxUpperLimit + nfdUpperLimit;
            }
            else if (nfdUpperLimit == "" && cbxUpperLimit == "" && cbxLowLimit != "" && nfdLowLimit != "")
            {
                this.txtRule.Text = cbxLowLimit + nfdLowLimit;
            }
            else
            {
                // Any other mix, such as a number without its comparison, leaves txtRule unchanged
                // and shows an input error.
                ShowMsgHelper.ShowMessageBoxAlert("提示", "输入有误，请重新输入！");
            }
            // The inputs are cleared and the window is closed in every case, including invalid
            // input, so the user must enter the limits again.
            this.nfdUpperLimit.Clear();
            this.cbxUpperLimit.Text = "";
            this.cbxLowLimit.Text = "";
            this.nfdLowLimit.Clear();
            this.winInputRule.Close();
        }

    }
}
