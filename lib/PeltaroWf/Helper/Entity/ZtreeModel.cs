namespace PeltaroWf.Helper.Entity
{
    /// <summary>
    /// 树节点（扁平列表，pId 指向父节点 id，顶层 pId 为 "0"）
    /// </summary>
    public class ZtreeModel
    {
        public string id { get; set; }

        public string pId { get; set; }

        public string name { get; set; }
    }
}
