using System.Data;
using ALSAREL.Component.Data;
using Ext.Net;

namespace ALSAREL.Core.Bussiness.QMS
{
    /// <summary>
    /// 检验规则：工序挂接分析，分析的每个分析项关系（QMS_ANALYSIS_ITEM.P_ID）在该工序上一条规则 QMS_RULE
    /// 规则树：1 工段 > 2 工序 > 3 分析 > 4 规则
    /// </summary>
    public class bllRuleMenu
    {
        private const string RuleSql = "select r.P_ID RULE_P_ID, r.PROCESS_ID, r.RULE_DETAIL, r.RULE_REMARK, a.P_ID ANALYSIS_P_ID, a.ANALYSIS_ID, a.ANALYSIS_NAME, "
            + "i.ITEM_ID, i.ITEM_NAME, i.TYPE ITEM_TYPE, i.UNIT ITEM_UNIT, ai.P_ID RELATION_P_ID from QMS_RULE r join QMS_ANALYSIS_ITEM ai on ai.P_ID=r.ITEM_ID "
            + "join QMS_ANALYSIS a on a.P_ID=ai.ANALYSIS_P_ID join QMS_ITEM i on i.P_ID=ai.ITEM_P_ID ";

        /// <summary>
        /// 规则树（root 为 null 时新建）
        /// </summary>
        public NodeCollection InitMenuTree(NodeCollection root)
        {
            if (root == null)
            {
                root = new NodeCollection();
            }
            Node top = new Node { NodeID = "100000", Text = "检验规则", Expanded = true };
            DataTable rules = DbHelper.Query(RuleSql + "order by a.ANALYSIS_ID, i.ITEM_ID");
            foreach (DataRow section in DbHelper.Query("select SECTION_ID, SECTION_NAME from BOM_SECTION order by SECTION_ID").Rows)
            {
                string sectionId = section["SECTION_ID"].ToString();
                Node sectionNode = NewNode(sectionId, section["SECTION_NAME"].ToString(), "1", "100000", sectionId);
                foreach (DataRow process in DbHelper.Query("select p.PROCESS_ID, p.PROCESS_NAME from BOM_SECTION_PROCESS sp join BOM_PROCESS p on p.PROCESS_ID=sp.PROCESS_ID"
                    + " where sp.SECTION_ID=@ID order by sp.SEQ_NO", new { ID = sectionId }).Rows)
                {
                    string processId = process["PROCESS_ID"].ToString();
                    Node processNode = NewNode(sectionId + "_" + processId, process["PROCESS_NAME"].ToString(), "2", sectionId, sectionId);
                    processNode.CustomAttributes.Add(new ConfigItem("P_ID", processId, ParameterMode.Value));
                    foreach (DataRow rule in rules.Select("PROCESS_ID='" + processId.Replace("'", "''") + "'"))
                    {
                        string analysisPId = rule["ANALYSIS_P_ID"].ToString();
                        Node analysisNode = processNode.Children.Find(n => n.NodeID == processNode.NodeID + "_" + analysisPId);
                        if (analysisNode == null)
                        {
                            analysisNode = NewNode(processNode.NodeID + "_" + analysisPId, rule["ANALYSIS_NAME"].ToString(), "3", processId, sectionId);
                            analysisNode.CustomAttributes.Add(new ConfigItem("P_ID", analysisPId, ParameterMode.Value));
                            analysisNode.CustomAttributes.Add(new ConfigItem("ANALYSIS_ID", rule["ANALYSIS_ID"].ToString(), ParameterMode.Value));
                            processNode.Children.Add(analysisNode);
                        }
                        Node ruleNode = NewNode(rule["RULE_P_ID"].ToString(), rule["ITEM_NAME"].ToString(), "4", analysisPId, sectionId);
                        ruleNode.Leaf = true;
                        ruleNode.CustomAttributes.Add(new ConfigItem("P_ID", processId, ParameterMode.Value));
                        ruleNode.CustomAttributes.Add(new ConfigItem("RULE_P_ID", rule["RULE_P_ID"].ToString(), ParameterMode.Value));
                        ruleNode.CustomAttributes.Add(new ConfigItem("RELATION_ID", rule["RELATION_P_ID"].ToString(), ParameterMode.Value));
                        ruleNode.CustomAttributes.Add(new ConfigItem("ANALYSIS_ID", rule["ITEM_ID"].ToString(), ParameterMode.Value));
                        ruleNode.CustomAttributes.Add(new ConfigItem("TYPE", rule["ITEM_TYPE"].ToString(), ParameterMode.Value));
                        ruleNode.CustomAttributes.Add(new ConfigItem("UNIT", rule["ITEM_UNIT"].ToString(), ParameterMode.Value));
                        ruleNode.CustomAttributes.Add(new ConfigItem("RULE", rule["RULE_DETAIL"].ToString(), ParameterMode.Value));
                        analysisNode.Children.Add(ruleNode);
                    }
                    processNode.Leaf = processNode.Children.Count == 0;
                    sectionNode.Children.Add(processNode);
                }
                top.Children.Add(sectionNode);
            }
            root.Add(top);
            return root;
        }

        private static Node NewNode(string id, string name, string level, string parentId, string sectionId)
        {
            Node node = new Node { NodeID = id, Text = name, Expanded = true };
            node.CustomAttributes.Add(new ConfigItem("P_ID_NAME", name, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("PARENT_ID", parentId, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("P_LEVEL", level, ParameterMode.Value));
            node.CustomAttributes.Add(new ConfigItem("SECTION_ID", sectionId, ParameterMode.Value));
            return node;
        }

        public DataTable GetRuleMenuBystrRulePId(string rulePId)
        {
            return DbHelper.Query(RuleSql + "where r.P_ID=@ID", new { ID = rulePId });
        }

        public int UpdateRule(string rulePId, string rule, string ruleRemark, string userId)
        {
            return DbHelper.Execute("update QMS_RULE set RULE_DETAIL=@RULE, RULE_REMARK=@REMARK, MODIFY_USER=@USER, MODIFY_DATE=now() where P_ID=@ID",
                new { RULE = rule, REMARK = ruleRemark, USER = userId, ID = rulePId });
        }

        /// <summary>
        /// 分析的分析项关系（列 P_ID 为关系ID，即规则的分析项键）
        /// </summary>
        public DataTable GetRelationByAnalysis(string analysisPId)
        {
            return DbHelper.Query("select P_ID from QMS_ANALYSIS_ITEM where ANALYSIS_P_ID=@ID", new { ID = analysisPId });
        }

        public DataTable IsExistRelationByAnalysis(string analysisPId)
        {
            return GetRelationByAnalysis(analysisPId);
        }

        public DataTable IsExistRuleByAnalysis(string analysisPId, string processId)
        {
            return DbHelper.Query("select r.P_ID from QMS_RULE r join QMS_ANALYSIS_ITEM ai on ai.P_ID=r.ITEM_ID where ai.ANALYSIS_P_ID=@A and r.PROCESS_ID=@P",
                new { A = analysisPId, P = processId });
        }

        public void AddRule(string rulePId, string processId, string processName, string itemId, string userId)
        {
            DbHelper.Execute("insert into QMS_RULE (P_ID, PROCESS_ID, PROCESS_NAME, ITEM_ID, CREATE_USER, CREATE_DATE) values (@P_ID, @PROCESS_ID, @PROCESS_NAME, @ITEM_ID, @USER, now())",
                new { P_ID = rulePId, PROCESS_ID = processId, PROCESS_NAME = processName, ITEM_ID = itemId, USER = userId });
        }

        /// <summary>
        /// 删除工序上某一分析项关系的规则
        /// </summary>
        public int DelRule(string processPId, string relationPId)
        {
            return DbHelper.Execute("delete from QMS_RULE where PROCESS_ID=@P and ITEM_ID=@I", new { P = processPId, I = relationPId });
        }
    }
}
