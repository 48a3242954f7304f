namespace ALSAREL.Core.Bussiness
{
    /// <summary>
    /// 工艺版本业务类：工艺版本即 BOM 版本（WIS_bomversion，见 bllBomVersin）
    /// </summary>
    public class bllProcessVersion
    {
    }
}
