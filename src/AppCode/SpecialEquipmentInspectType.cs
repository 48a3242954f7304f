namespace ALSAREL.Site.AppCode
{
    /// <summary>
    /// 特种设备检验类型（字典 EAM_INSPECT / INSPECT_TYPE 的编码）
    /// </summary>
    public static class SpecialEquipmentInspectType
    {
        /// <summary>
        /// 定期检验
        /// </summary>
        public const string INSPECT_NORMAL = "0";
    }
}
