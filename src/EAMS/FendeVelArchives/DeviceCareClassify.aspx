<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceCareClassify.aspx.cs" Inherits="ALSAREL.Site.EAMS.FendeVelArchives.DeviceCareClassify" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>保养类型</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnFlag" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="tpnlDeviceCareClassify" runat="server" Title="保养类型">
            <ext:Store ID="sreDeviceCareClassify" runat="server" OnReadData="LoadDeviceCareClassify">
                <ext:Model runat="server" IDProperty="CARE_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="CARE_ID" Text="保养类型编号" />
            <ext:Column runat="server" DataIndex="CARE_NAME" Text="保养类型名称" />
            <ext:Column runat="server" DataIndex="CREATE_DATE" Text="创建时间" />
        </ext:GridPanel>
    </form>
    <script src="../eams.js"></script>
    <script>
        function refresh() { reload('sreDeviceCareClassify'); }
        function doAdd() { popup('DeviceCareClassifyAddForm.aspx'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('DeviceCareClassifyEditForm.aspx?CAREID=' + encodeURIComponent(r.CARE_ID)); }
        function doDelete() { deleteRows(); }
    </script>
</body>
</html>
