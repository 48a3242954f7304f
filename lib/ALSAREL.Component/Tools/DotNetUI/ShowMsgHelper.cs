/*
 * Wraps Ext.Net's X.Msg so server-side event handlers can queue an alert box or a notification in
 * the current response. The two alert methods behave identically.
 */
using Ext.Net;

namespace ALSAREL.Component.Tools.DotNetUI
{
    /// <summary>
    /// 提示信息：在 DirectEvent / DirectMethod 的应答中显示消息框或通知。
    /// </summary>
    public static class ShowMsgHelper
    {
        public static void ShowMessageBoxAlert(string title, string msg)
        {
            X.Msg.Alert(title, msg).Show();
        }

        public static void ShowMessageBoxAlertNoResult(string title, string msg)
        {
            X.Msg.Alert(title, msg).Show();
        }

        public static void ShowMessageBoxNotifyNoResult(string title, string msg)
        {
            X.Msg.Notify(title, msg).Show();
        }
    }
}
