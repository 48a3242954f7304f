namespace ALSAREL.Core.Bussiness.DMS
{
    /// <summary>
    /// 公共文档（人员选择页只创建，不调用成员）
    /// </summary>
    public partial class bllPublicDocument
    {
    }
}
