namespace ALSAREL.Core.Bussiness.WELVALIA
{
    /// <summary>
    /// 新闻业务类（通知栏目页面持有其实例，未调用成员）
    /// </summary>
    public partial class bllNews
    {
    }
}
