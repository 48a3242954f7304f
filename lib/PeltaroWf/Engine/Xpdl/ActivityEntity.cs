/*
 * Data classes of a process definition, filled by ProcessModel's parser from XML: a step with its
 * performers, and a transition that joins two step codes and may carry one variable=value
 * condition, checked against form variables at run time.
 */
using System;
using System.Collections.Generic;

namespace PeltaroWf.Engine.Xpdl
{
    /// <summary>
    /// 流程定义中的一个步骤（活动）
    /// </summary>
    public class ActivityEntity
    {
        /// <summary>步骤 GUID</summary>
        public Guid ActivityGUID { get; internal set; }

        /// <summary>步骤编码（业务状态码，如 J3、F2），流程内唯一</summary>
        public string ActivityCode { get; internal set; }

        /// <summary>步骤名称</summary>
        public string ActivityName { get; internal set; }

        /// <summary>办理该步骤的表单（站点根下的相对地址），以 ?ProcessInstanceID=…&amp;ActivityGUID=… 打开；没有时为 null</summary>
        public string FormUrl { get; internal set; }

        /// <summary>步骤由业务页面自己运行（料单确认表单、生产与订单主流程的模块页面），待办中不再提交或退回</summary>
        public bool RunByPage { get; internal set; }

        /// <summary>是否结束步骤：到达即流程结束</summary>
        internal bool IsEnd { get; set; }

        /// <summary>定义中指定的办理人</summary>
        internal List<PerformerEntity> Performers { get; } = new List<PerformerEntity>();
    }

    /// <summary>
    /// 办理人：用户编号（USER_NUM）与姓名
    /// </summary>
    internal class PerformerEntity
    {
        public string UserID { get; set; }

        public string UserName { get; set; }
    }

    /// <summary>
    /// 步骤间的流转；Condition 为空时总是可走，否则为“变量名=值”，与运行时传入的表单变量比较
    /// </summary>
    internal class TransitionEntity
    {
        public string FromCode { get; set; }

        public string ToCode { get; set; }

        public string ConditionName { get; set; }

        public string ConditionValue { get; set; }

        /// <summary>
        /// 条件是否成立；没有变量时带条件的流转不成立
        /// </summary>
        public bool Holds(IDictionary<string, string> variables)
        {
            // A null name means the transition had no condition attribute, or an empty one, so it
            // holds even when variables is null.
            if (ConditionName == null)
            {
                return true;
            }
            string value;
            // Exact, case-sensitive match: "result=pass" holds for {"result":"pass"} but not for
            // "Pass" or " pass", because only the definition side was trimmed during parsing.
            return variables != null && variables.TryGetValue(ConditionName, out value) && value == ConditionValue;
        }
    }
}
