<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wishgl.aspx.cs" Inherits="ALSAREL.Site.WIS_report.Wishgl" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>合格率</title></head>
<body>
    <form id="form2" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidJson" runat="server" />
        <ext:Hidden ID="hidOrderAddPageID" runat="server" />
        <ext:Hidden ID="jhMaterialId" runat="server" />
        <ext:Hidden ID="jhPplanCode" runat="server" />
        <ext:Hidden ID="status" runat="server" />
        <ext:TabPanel ID="ygyj" runat="server">
        <ext:Panel ID="Panel1" runat="server" Title="工序合格率">
            <ext:Panel ID="GridPanel1" runat="server">
                <ext:DateField ID="dfEnd1" runat="server" FieldLabel="报工开始" />
                <ext:DateField ID="dfEnd2" runat="server" FieldLabel="至" />
                <ext:ComboBox ID="cbxorganization" runat="server" FieldLabel="加工部门" DisplayField="dept_name" ValueField="dept_name">
                    <ext:Store ID="deptinfo" runat="server" OnLoad="deptload" />
                </ext:ComboBox>
                <ext:ComboBox ID="cbxprocessinfo" runat="server" FieldLabel="工序" DisplayField="process_name" ValueField="process_name">
                    <ext:Store ID="processinfo" runat="server" OnLoad="processload" />
                </ext:ComboBox>
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store1', 'Read')" />
                <ext:Button ID="btnExcel1" runat="server" Text="导出Excel" OnClick="Excel_1" />
            </ext:Panel>
            <ext:GridPanel ID="gpTask" runat="server">
                <ext:Store ID="Store1" runat="server" OnReadData="getprocess" />
                <ext:Column runat="server" DataIndex="process_name" Text="工序名称" />
                <ext:Column runat="server" DataIndex="dept_name" Text="加工部门" />
                <ext:Column runat="server" DataIndex="pg_num" Text="派工数" />
                <ext:Column runat="server" DataIndex="bg_num" Text="完工数" />
                <ext:Column runat="server" DataIndex="uncheck_num" Text="未检数量" />
                <ext:Column runat="server" DataIndex="check_num" Text="已检数量" />
                <ext:Column runat="server" DataIndex="good_num" Text="合格数量" />
                <ext:Column runat="server" DataIndex="good_rate" Text="合格率" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Panel ID="Panel2" runat="server" Title="部门合格率">
            <ext:Panel ID="Panel3" runat="server">
                <ext:DateField ID="dfEnd3" runat="server" FieldLabel="报工开始" />
                <ext:DateField ID="dfEnd4" runat="server" FieldLabel="至" />
                <ext:ComboBox ID="cbxorganization2" runat="server" FieldLabel="加工部门" DisplayField="dept_name" ValueField="dept_name">
                    <ext:Store ID="deptinfo1" runat="server" OnLoad="deptload1" />
                </ext:ComboBox>
                <ext:Button runat="server" Text="查询" Handler="Ext.net.directEvent('Store2', 'Read')" />
                <ext:Button ID="btnExcel2" runat="server" Text="导出Excel" OnClick="Excel_2" />
            </ext:Panel>
            <ext:GridPanel ID="gpTaskSubmit" runat="server">
                <ext:Store ID="Store2" runat="server" OnReadData="getdept" />
                <ext:Column runat="server" DataIndex="dept_name" Text="加工部门" />
                <ext:Column runat="server" DataIndex="pg_num" Text="派工数" />
                <ext:Column runat="server" DataIndex="bg_num" Text="完工数" />
                <ext:Column runat="server" DataIndex="uncheck_num" Text="未检数量" />
                <ext:Column runat="server" DataIndex="check_num" Text="已检数量" />
                <ext:Column runat="server" DataIndex="good_num" Text="合格数量" />
                <ext:Column runat="server" DataIndex="good_rate" Text="合格率" />
                <ext:GridView ID="GridView4" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        </ext:TabPanel>
    </form>
</body>
</html>
