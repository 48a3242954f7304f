<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="UnqualifiedRecord.aspx.cs" Inherits="ALSAREL.Site.QMS.UnqualifiedRecord" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>不合格记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hidTestId" runat="server" />
        <ext:Hidden ID="hidBodyId" runat="server" />
        <ext:Hidden ID="hidSHOPCD" runat="server" />
        <ext:Hidden ID="hidAnalysisName" runat="server" />
        <ext:Hidden ID="hidOldAnalysis" runat="server" />
        <ext:Hidden ID="hidHincd" runat="server" />
        <ext:Hidden ID="hidType" runat="server" />
        <ext:FormPanel ID="ResultForm" runat="server" Title="检验结果">
            <ext:Toolbar ID="Toolbar3" runat="server">
                <ext:Button ID="btnCompleteAllTest" runat="server" Text="全部完成" OnDirectClick="btnCompleteAllTest_Click" />
                <ext:Button ID="btnCompleteAllTest1" runat="server" Text="合格完成" OnDirectClick="btnCompleteAllTest1_Click" />
                <ext:Button ID="btnCompleteAllTest2" runat="server" Text="不合格完成" OnDirectClick="btnCompleteAllTest2_Click" />
                <ext:DateField ID="dtFinishDate" runat="server" FieldLabel="完成日期" />
                <ext:ComboBox ID="cmbTyp" runat="server" FieldLabel="类型">
                    <ext:ListItem runat="server" Text="到货" Value="1" />
                    <ext:ListItem runat="server" Text="生产" Value="2" />
                    <ext:DirectEvent runat="server" Name="Select" OnEvent="ChangeType" />
                </ext:ComboBox>
            </ext:Toolbar>
            <ext:Panel ID="Panel1" runat="server">
                <ext:DisplayField ID="disOrderId" runat="server" FieldLabel="订单号" />
                <ext:DisplayField ID="disLEVEL_TYPE" runat="server" FieldLabel="检验水平" />
            </ext:Panel>
            <ext:Panel ID="Panel2" runat="server">
                <ext:DisplayField ID="disHINCD" runat="server" FieldLabel="物料编号" />
                <ext:DisplayField ID="disARRIVE_NUM" runat="server" FieldLabel="到货数量" />
            </ext:Panel>
            <ext:Panel ID="Panel3" runat="server">
                <ext:DisplayField ID="disHINMEI" runat="server" FieldLabel="物料名称" />
            </ext:Panel>
        </ext:FormPanel>
        <ext:Panel ID="pSummary" runat="server" Title="检验体">
            <ext:Panel ID="pCell" runat="server">
                <ext:Toolbar ID="Toolbar2" runat="server">
                    <ext:Button ID="btnAddBadBody" runat="server" Text="添加检验体" Handler="document.getElementById('WinBodyAdd').style.display=''" />
                    <ext:Button ID="btnSaveBadInfo" runat="server" Text="保存" Handler="App.direct.SaveBodyInfo(val('hidBodyId'), val('hidAnalysisName'))" />
                    <ext:Button ID="Button1" runat="server" Text="刷新" Handler="readStore('GridBodyInfoStore')" />
                </ext:Toolbar>
                <ext:GridPanel ID="GridBodyInfo" runat="server">
                    <ext:Store ID="GridBodyInfoStore" runat="server" OnReadData="BodyInfoBind" />
                    <ext:ImageCommandColumn ID="cmdDelete" runat="server" Text="删除" />
                    <ext:GridView ID="GridView2" runat="server" />
                    <ext:PagingToolbar ID="PagingToolBar2" runat="server" />
                    <ext:DirectEvent runat="server" Name="Command" OnEvent="DeleteBadBody" />
                </ext:GridPanel>
                <ext:GridPanel ID="GridBadInfo" runat="server" Title="不良信息">
                    <ext:Store ID="GridBadInfoStore" runat="server" OnReadData="BadInfoBind" />
                    <ext:GridView ID="GridView5" runat="server" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Panel>
        <ext:Panel ID="pHincd" runat="server" Title="不良品">
            <ext:Toolbar ID="Toolbar4" runat="server">
                <ext:ComboBox ID="cmbType" runat="server" FieldLabel="类型" />
                <ext:ComboBox ID="cmbBodyId" runat="server" FieldLabel="检验体" />
                <ext:Button ID="btnSaveBadHincd" runat="server" Text="保存" OnDirectClick="SaveBadHincd" />
                <ext:Button ID="Button2" runat="server" Text="刷新" Handler="readStore('GridBadHincdStore')" />
            </ext:Toolbar>
            <ext:GridPanel ID="GridBadHincd" runat="server">
                <ext:Store ID="GridBadHincdStore" runat="server" OnReadData="BadHINCDBind" />
                <ext:GridView ID="GridView3" runat="server" />
            </ext:GridPanel>
            <ext:GridPanel ID="GridHincdBadItem" runat="server">
                <ext:Store ID="GridHincdBadItemStore" runat="server" OnReadData="HincdBadItemBind" />
                <ext:GridView ID="GridView4" runat="server" />
            </ext:GridPanel>
        </ext:Panel>
        <ext:Window ID="WinBodyAdd" runat="server" Title="添加检验体" Hidden="true">
            <ext:GridPanel ID="GridTestBody" runat="server">
                <ext:Toolbar ID="Toolbar1" runat="server">
                    <ext:Button ID="btnSaveBadBody" runat="server" Text="确定" Handler="App.direct.InsertBadBody(JSON.stringify(selectedRecords('GridTestBody')))" />
                </ext:Toolbar>
                <ext:Store ID="GridTestBodyStore" runat="server" OnReadData="TestBodyInfo" />
                <ext:GridView ID="GridView1" runat="server" />
            </ext:GridPanel>
        </ext:Window>
    </form>
    <script src="../BOM/Bom.js"></script>
</body>
</html>
