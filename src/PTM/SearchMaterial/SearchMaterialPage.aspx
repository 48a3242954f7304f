<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SearchMaterialPage.aspx.cs" Inherits="ALSAREL.Site.PTM.SearchMaterial.SearchMaterialPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>备件放行</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidTask_id" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <ext:Panel ID="Panel6" runat="server">
                <ext:GridPanel ID="StateAfterSaled" runat="server" Title="待放行的任务单">
                    <ext:Button runat="server" Text="备件" Handler="var r=selectedOne('StateAfterSaled','请选择一个任务单'); if(r) App.direct.LoadMaterial(JSON.stringify([r]))" />
                    <ext:Button runat="server" Text="放行" Handler="var r=selectedOne('StateAfterSaled','请选择一个任务单'); if(r) App.direct.RepairRequest(r.TASK_ID)" />
                    <ext:Store ID="stateStore" runat="server" OnReadData="stateStore_ReadData">
                        <ext:ModelField runat="server" Name="TASK_ID" />
                        <ext:ModelField runat="server" Name="CUSTOM_ID" />
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                        <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                        <ext:ModelField runat="server" Name="TASK_STATUS" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="TASK_ID" Text="任务单号" />
                    <ext:Column runat="server" DataIndex="CUSTOM_ID" Text="客户" />
                    <ext:Column runat="server" DataIndex="BATCH_CODE" Text="生产批号" />
                    <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="产品" />
                    <ext:Column runat="server" DataIndex="TASK_STATUS" Text="状态" />
                    <ext:RowSelectionModel runat="server" Mode="Single" />
                </ext:GridPanel>
            </ext:Panel>
            <ext:Panel ID="Panel9" runat="server">
                <ext:GridPanel ID="gpAfterSaleMaterial" runat="server" Title="备件">
                    <ext:Store ID="storeMaterial" runat="server">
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
    <script src="../../MKM/mkm.js"></script>
</body>
</html>
