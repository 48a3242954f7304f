namespace ALSAREL.Core.Model
{
    /// <summary>
    /// 是否
    /// </summary>
    public enum YesOrNo
    {
        Yes = 1
    }
}
