/*
 * Lets a user attach analyses to a process as rules. On the first, non-Ajax load, the process id
 * and name come from the request into hidden fields and the analysis grid is filled. Later Ajax
 * calls read the process back from those hidden fields, because Page_Load skips setting them then.
 * AddRuleWithAnalysis receives the selected analyses as JSON and adds one rule for each related
 * row, skipping analyses that have no relations. GetGrid builds, on the server, a client grid
 * configuration listing one analysis's items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Ext.Net;
using ALSAREL.Core.Model;
using Newtonsoft.Json.Linq;
using System.Runtime.Serialization.Json;
using Newtonsoft.Json;
using ALSAREL.Core.Bussiness.QMS;
using ALSAREL.Component.Tools.DotNetUI;

namespace ALSAREL.Site.QMS
{
    public partial class RuleManageAdd : PageBase
    {
        /// <summary>
        /// One instance of each business object per page instance. A new instance is created on
        /// every request, including each Ajax call.
        /// </summary>
        bllAnalysis _bllAnalysis = new bllAnalysis();
        bllRuleMenu _bllRuleMenu = new bllRuleMenu();

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!X.IsAjaxRequest)
            {
                // Both query parameters are required. A missing one makes Request return null, and
                // the ToString call then throws.
                hdnProcessId.Text = Request["ProcessId"].ToString();
                hdnProcessName.Text = Request["ProcessName"].ToString();
                BindData();
            }
        }

        /// <summary>
        /// Store read handler. It ignores the paging and sort data in e and reloads the whole
        /// analysis list on each read.
        /// </summary>
        protected void InitAnalysis(object sender, StoreReadDataEventArgs e)
        {
            BindData();
        }

        private void BindData()
        {
            Store store = this.gpnlAnalysis.GetStore();
            store.DataSource = this._bllAnalysis.GetAllAnalysis();
            store.DataBind();
        }

        /// <summary>
        /// Client-callable method. Values is a JSON array of row dictionaries, and each row must
        /// contain a P_ID key or the lookup throws.
        /// </summary>
        [DirectMethod]
        public void AddRuleWithAnalysis(string Values)
        {
            bool flag = false;
            var values = JSON.Deserialize<Dictionary<String, String>[]>(Values);
            // An empty selection returns at once, and no message box is shown.
            if (values.Count() == 0)
            {
                return;
            }

            foreach (var dic in values)
            {
                var pid = dic["P_ID"];
                // The relation lookup decides whether the analysis can be used at all. The rule
                // lookup checks whether it already has rules for this process.
                DataTable dtRelation = _bllRuleMenu.IsExistRelationByAnalysis(pid);
                DataTable dtRule = _bllRuleMenu.IsExistRuleByAnalysis(pid, hdnProcessId.Text);
                if (dtRelation.Rows.Count > 0)
                {
                    // If rules already exist for this process, nothing is added and the flag stays
                    // unchanged. A repeated selection therefore adds no duplicates and counts as
                    // success.
                    if (dtRule.Rows.Count > 0)
                    {

                    }
                    else
                    {
                        // Each related row becomes its own rule. For example, an analysis with
                        // three related rows adds three rules, each with a fresh id.
                        DataTable dtAnalysis = _bllRuleMenu.GetRelationByAnalysis(pid);

                        foreach (DataRow dataRow in dtAnalysis.Rows)
                        {
                            var itemId = dataRow["P_ID"].ToString();
                            // The "N" format gives 32 hex digits with no hyphens.
                            var guid = System.Guid.NewGuid().ToString("N");
                            var user = new LoginUserInfo().UserID;
                            _bllRuleMenu.AddRule(guid, hdnProcessId.Text, hdnProcessName.Text, itemId, user);
                        }
                    }
                }
                else
                {
                    // The analysis has no relations, so it is skipped. The flag only switches the
                    // final message; the other analyses are still processed.
                    flag = true;
                }
            }

            // Example: with three analyses selected and one of them lacking relations, two are
            // saved and the message says the unconfigured one was skipped and needs configuring.
            if (flag)
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "已配置对应分析项的分析保存成功，未配置对应分析项的分析已跳过，请及时进行配置！");
            }
            else
            {
                ShowMsgHelper.ShowMessageBoxAlert("提示", "添加成功！");
            }
        }


        /// <summary>
        /// Static, so it has no page instance and creates its own business object. The parameters
        /// dictionary must contain "id".
        /// </summary>
        [DirectMethod]
        public static string GetGrid(Dictionary<String, String> parameters)
        {
            var id = parameters["id"];
            List<Object> datas = new List<Object>();

            bllAnalysis _bllAnalysis = new bllAnalysis();
            DataTable dtAnalysisItem = _bllAnalysis.GetAnalysisItemByAnalysisId(id);
            foreach (DataRow dataRow in dtAnalysisItem.Rows)
            {
                datas.Add(new
                {
                    P_ID = dataRow["P_ID"].ToString(),
                    ITEM_ID = dataRow["ITEM_ID"].ToString(),
                    ITEM_NAME = dataRow["ITEM_NAME"].ToString(),
                    TYPE = dataRow["TYPE"].ToString(),
                    UNIT = dataRow["UNIT"].ToString(),
                    REMARK = dataRow["REMARK"].ToString()
                });
            }

            // Item rows are copied into anonymous objects whose property names match the field
            // names and DataIndex values below. A column shows data only where these names match.
            GridPanel outer = new GridPanel()
            {
                ForceFit = true,
                EnableColumnHide = false,
                Height = 200,
                Store =
                {
                    new Store()
                    {

                        Model =
                        {
                            new Model()
                            {
                                IDProperty = "P_ID",

                                Fields =
                                {
                                    new ModelField("ITEM_ID", ModelFieldType.String) ,
                                    new ModelField("ITEM_NAME", ModelFieldType.String) ,
                                    new ModelField("TYPE", ModelFieldType.String) ,
                                    new ModelField("UNIT", ModelFieldType.String) ,
                                    new ModelField("REMARK", ModelFieldType.String) 
                                }
                            }
                        },

                        DataSource = datas
                    }
                },

                ColumnModel =
                {
                    Columns =
                    {
                        new RowNumbererColumn()
                        {
                            Width = 40
                        },

                        new Column()
                        {
                            Text = "分析项ID",
                            DataIndex = "ITEM_ID",
                            Width=150
                        },
                        new Column()
                        {
                            Text = "分析项名称",
                            DataIndex = "ITEM_NAME",
                            Width=150
                        },
                        new Column()
                        {
                            Text = "类型",
                            DataIndex = "TYPE",
                            Width=150
                        },
                        new Column()
                        {
                            Text = "单位",
                            DataIndex = "UNIT",
                            Width=150
                        },
                        new Column()
                        {
                            Text = "备注",
                            DataIndex = "REMARK",
                            Width=150
                        }
                    }
                },
                View =
                {
                    new Ext.Net.GridView()
                    {
                        LoadingText = "加载中..."
                    }
                }
            };

            // Serializes the grid to a configuration string, which the client turns into a live
            // grid.
            return outer.ToConfig();
        }
    }
}
