<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Workyieldbydep.aspx.cs" Inherits="ALSAREL.Site.WIS_report.Workyieldbydep" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车间产量</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="jhMaterialId" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:Hidden ID="status" runat="server" />
        <ext:TabPanel ID="ygyj" runat="server">
            <ext:ComboBox ID="cbxorganization" runat="server" FieldLabel="加工车间" DisplayField="ORGANIZATION_NAME" ValueField="ORGANIZATION_ID">
                <ext:Store ID="Store1" runat="server" />
            </ext:ComboBox>
            <ext:DateField ID="dfStart1" runat="server" FieldLabel="报工开始" />
            <ext:DateField ID="dfStart2" runat="server" FieldLabel="至" />
            <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store2', 'Read')" />
            <ext:Button ID="btnExcel" runat="server" Text="导出Excel" OnClick="Excel" />
            <ext:GridPanel ID="gpTask" runat="server" Title="车间产量">
                <ext:Store ID="Store2" runat="server" OnReadData="GetworYieldbydep" AutoLoad="false" />
                <ext:Column runat="server" DataIndex="dept_name" Text="加工车间" />
                <ext:Column runat="server" DataIndex="pg_material_id" Text="零件编号" />
                <ext:Column runat="server" DataIndex="pg_material_name" Text="零件名称" />
                <ext:Column runat="server" DataIndex="pplan_code" Text="计划单号" />
                <ext:Column runat="server" DataIndex="process_code" Text="工序号" />
                <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
                <ext:Column runat="server" DataIndex="complete_num" Text="产量" />
                <ext:Column runat="server" DataIndex="good_num" Text="合格数" />
                <ext:Column runat="server" DataIndex="process_dust" Text="工废数" />
                <ext:Column runat="server" DataIndex="material_dust" Text="料废数" />
                <ext:Column runat="server" DataIndex="good_rate" Text="合格率" />
                <ext:Column runat="server" DataIndex="bad_rate" Text="不合格率" />
                <ext:Column runat="server" DataIndex="material_dust_rate" Text="料废率" />
                <ext:Column runat="server" DataIndex="process_dust_rate" Text="工废率" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:TabPanel>
    </form>
</body>
</html>
