/*
 * Left (0) and right (1) values stored in WELVALIA_PAGECONTROL.CONTROL_POSITION.
 */
namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 页面按钮在工具栏中的位置（WELVALIA_PAGECONTROL.CONTROL_POSITION）
    /// </summary>
    public enum PageControlPosition
    {
        左侧 = 0,
        右侧 = 1
    }
}
