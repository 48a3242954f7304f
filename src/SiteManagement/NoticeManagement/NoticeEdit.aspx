<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="NoticeEdit.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.NoticeManagement.NoticeEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>修改通知</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="fplNotice" runat="server" Title="修改通知">
            <ext:TextField ID="txtTitle" runat="server" FieldLabel="标题" AllowBlank="false" />
            <ext:DropDownField ID="ddfManagePerson" runat="server" FieldLabel="接收人" ReadOnly="true">
                <ext:TreePanel ID="tpnlUser" runat="server" />
            </ext:DropDownField>
            <ext:ComboBox ID="cbType" runat="server" FieldLabel="类型" Value="1">
                <ext:ListItem runat="server" Text="通知" Value="1" />
                <ext:ListItem runat="server" Text="公告" Value="2" />
                <ext:ListItem runat="server" Text="看板公告一" Value="3" />
                <ext:ListItem runat="server" Text="看板公告二" Value="4" />
            </ext:ComboBox>
            <ext:ComboBox ID="cbDegree" runat="server" FieldLabel="紧急程度" Value="1">
                <ext:ListItem runat="server" Text="一般" Value="1" />
                <ext:ListItem runat="server" Text="重要" Value="2" />
                <ext:ListItem runat="server" Text="紧急" Value="3" />
            </ext:ComboBox>
            <ext:HtmlEditor ID="htmlText" runat="server" FieldLabel="内容" />
            <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_DirectClick" />
        </ext:FormPanel>
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
    </form>
    <script>
        // 勾选接收人：所选用户的ID与姓名写入接收人下拉框
        function pickUsers() {
            var boxes = [].filter.call(document.querySelectorAll('input[name="tpnlUser_checked"]:checked'), function (b) { return JSON.parse(b.parentNode.dataset.record).TYP == 'USER'; });
            document.forms[0].elements['ddfManagePerson_value'].value = boxes.map(function (b) { return b.value; }).join(',');
            document.getElementById('ddfManagePerson_input').value = boxes.map(function (b) { return b.nextSibling.textContent; }).join(',');
        }
        document.addEventListener('change', function (e) { if (e.target.name == 'tpnlUser_checked') pickUsers(); });
        window.addEventListener('load', function () { var v = ',' + document.forms[0].elements['ddfManagePerson_value'].value + ','; [].forEach.call(document.querySelectorAll('input[name="tpnlUser_checked"]'), function (b) { b.checked = v.indexOf(',' + b.value + ',') >= 0; }); });
    </script>
</body>
</html>
