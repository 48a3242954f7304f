<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceSpotCheck.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceSpotCheck" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备点检</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlDeviceSpotCheck" runat="server" Title="设备点检">
            <ext:Store ID="srcDeviceSpotCheck" runat="server" OnReadData="InitDeviceSpotCheck" PageSize="20" />
            <ext:Column runat="server" DataIndex="DEVICE_NO" Text="设备编码" />
            <ext:Column runat="server" DataIndex="DEVICE_NAME" Text="设备名称" />
            <ext:Column runat="server" DataIndex="CHECK_ITEM" Text="点检项目" />
            <ext:Column runat="server" DataIndex="CHECK_STANDARD" Text="点检标准" />
            <ext:Column runat="server" DataIndex="CHECK_CYCLE" Text="点检周期" />
            <ext:Column runat="server" DataIndex="CHECK_PERSON" Text="点检人" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
            <ext:PagingToolbar ID="gridPaging" runat="server" />
        </ext:GridPanel>
        <ext:Window ID="winDeviceSpotCheck" runat="server" Title="点检" Hidden="true">
            <ext:FormPanel ID="fplDeviceSpotCheck" runat="server">
                <ext:Hidden ID="hidDeviceSpotCheck_ID" runat="server" />
                <ext:Button ID="Button1" runat="server" Text="保存" OnDirectClick="SaveDeviceSpotCheck_Click" />
                <ext:Button ID="btnclose" runat="server" Text="关闭" Handler="document.getElementById('winDeviceSpotCheck').style.display='none';" />
            </ext:FormPanel>
        </ext:Window>
    </form>
</body>
</html>
