namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 流程实例 WfProcessInstance（工作流引擎的表）：业务页面按流程实例 ID 取其业务记录主键
    /// </summary>
    public class WfProcessInstance
    {
        /// <summary>流程实例 ID</summary>
        public int ID { get; set; }

        /// <summary>业务记录主键，如订单号、询价单号</summary>
        public string RECORDGUID { get; set; }
    }
}
