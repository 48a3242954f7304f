<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AuditPostPage.aspx.cs" Inherits="ALSAREL.Site.PTM.SearchMaterial.AuditPostPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后备件审核</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidTask_id" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel ID="Panel6" runat="server" Title="售后任务单">
                <ext:Button runat="server" Text="提交" Handler="App.direct.RepairRequest(document.forms[0].elements['hidTask_id'].value)" />
                <ext:Panel ID="Panel4" runat="server">
                    <ext:TextField ID="txtTASK_ID" runat="server" FieldLabel="任务单号" ReadOnly="true" />
                    <ext:TextField ID="txtMATERIAL_NAME" runat="server" FieldLabel="产品" ReadOnly="true" />
                    <ext:TextField ID="txtBATCH_CODE" runat="server" FieldLabel="生产批号" ReadOnly="true" />
                    <ext:TextField ID="txtORDER_ID" runat="server" FieldLabel="订单号" ReadOnly="true" />
                </ext:Panel>
                <ext:Panel ID="Panel5" runat="server">
                    <ext:TextArea ID="txtPROBLEM_DSCR" runat="server" FieldLabel="问题描述" ReadOnly="true" />
                    <ext:TextArea ID="txtREASON" runat="server" FieldLabel="原因" ReadOnly="true" />
                </ext:Panel>
            </ext:Panel>
            <ext:Panel ID="Panel9" runat="server">
                <ext:GridPanel ID="gpAfterSaleMaterial" runat="server" Title="备件">
                    <ext:Store ID="storeMaterial" runat="server" OnReadData="storeMaterial_ReadData">
                        <ext:ModelField runat="server" Name="P_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_ID" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="SPEC_DSCR" />
                        <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                        <ext:ModelField runat="server" Name="INVENTORY_NUM" />
                        <ext:ModelField runat="server" Name="INVENTORY_STATUS" />
                        <ext:ModelField runat="server" Name="PURCHASE_NUM" />
                        <ext:ModelField runat="server" Name="REMARK2" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                    <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
                    <ext:Column runat="server" DataIndex="INVENTORY_NUM" Text="库存" />
                    <ext:Column runat="server" DataIndex="INVENTORY_STATUS" Text="足量(1)" />
                    <ext:Column runat="server" DataIndex="PURCHASE_NUM" Text="采购数量" />
                    <ext:Column runat="server" DataIndex="REMARK2" Text="交货日期" />
                </ext:GridPanel>
            </ext:Panel>
        </ext:Viewport>
    </form>
</body>
</html>
