namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 组织机构（与 WELVALIA_ORGANIZATION 为同一实体）
    /// </summary>
    public class EIPS_ORGANIZATION : WELVALIA_ORGANIZATION
    {
    }
}
