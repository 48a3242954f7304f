<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="QualityInspectionSetting.aspx.cs" Inherits="ALSAREL.Site.WIS.QualityInspectionSetting" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验项目设置</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="gpnl" runat="server" Title="检验项目">
            <ext:Store ID="gpnllist" runat="server" OnReadData="InitStore">
                <ext:ModelField runat="server" Name="checktype_id" />
                <ext:ModelField runat="server" Name="typecode" />
                <ext:ModelField runat="server" Name="typename" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="typecode" Text="编号" />
            <ext:Column runat="server" DataIndex="typename" Text="检验项目" />
            <ext:GridView ID="GridView" runat="server" />
        </ext:GridPanel>
    </form>
    <script src="wis.js"></script>
    <script>
        function refresh() { reload('gpnllist'); }
        function doAdd() { popup('QualityInspectionEdit.aspx?checktype_id=null'); }
        function doEdit() { var r = selectedRecord(); if (r) popup('QualityInspectionEdit.aspx?checktype_id=' + r.checktype_id); }
        function doDelete() { var r = selectedRecord(); if (r && confirm('确定删除？')) App.direct.DeleteCheckType(r.checktype_id); }
    </script>
</body>
</html>
