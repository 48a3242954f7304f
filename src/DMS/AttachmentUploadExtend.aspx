<%@ Page Language="C#" AutoEventWireup="true" Inherits="ALSAREL.Site.PageBase" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<%-- 附件页（框架内）：对象ID取地址参数 ObjectID，没有时取上级页面的 hidObjectID；类型取参数 Type --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        wucAttachmentUploaderExtend.ObjectID = Request["ObjectID"] ?? "";
        if (Request["Type"] != null) wucAttachmentUploaderExtend.Type = Convert.ToInt32(Request["Type"]);
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>附件</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="30" />
    </form>
    <script>
        if (!/[?&]ObjectID=/.test(location.search) && window.parent !== window) {
            var h = window.parent.document.getElementsByName('hidObjectID')[0];
            if (h && h.value) location.replace(location.pathname + '?ObjectID=' + encodeURIComponent(h.value) + location.search.replace(/^\?/, '&'));
        }
    </script>
</body>
</html>
