<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AllotProcessEdit.aspx.cs" Inherits="ALSAREL.Site.QMS.AllotProcessEdit" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>分配工序</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidChosePostion" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnlProcess" runat="server" Title="未分配的工序">
            <ext:Button runat="server" Text="保存" Handler="App.direct.SavePostionProcess(JSON.stringify(selectedRecords('gpnlProcess')))" />
            <ext:Button runat="server" Text="关闭" Handler="closeSelf()" />
            <ext:Store ID="srcProcess" runat="server" OnReadData="InitProcess">
                <ext:Model runat="server" IDProperty="PROCESS_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="PROCESS_ID" Text="工序ID" />
            <ext:Column runat="server" DataIndex="PROCESS_NAME" Text="工序名称" />
            <ext:Column runat="server" DataIndex="PROCESS_DSCR" Text="工序描述" />
            <ext:GroupingSummary ID="GroupingSummary1" runat="server" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="../BOM/Bom.js"></script>
</body>
</html>
