<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AfterSalesManage.aspx.cs" Inherits="ALSAREL.Site.PTM.AfterSalesManage" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>售后任务单</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hidTask_ID" runat="server" />
        <ext:Hidden ID="hidType" runat="server" />
        <ext:Hidden ID="hidObjectID" runat="server" />
        <ext:Hidden ID="hdnPackageName" runat="server" />
        <ext:Hidden ID="hidSaveType" runat="server" />
        <ext:Hidden ID="hdProcessGUID" runat="server" />
        <ext:Hidden ID="hdActivityGUID" runat="server" />
        <ext:Viewport ID="Viewport1" runat="server">
            <uc:wucButtonTools ID="buttonTools" runat="server" />
            <ext:Panel ID="Panel1" runat="server">
                <ext:Button runat="server" Text="申请维修" Handler="doRepair()" />
                <ext:Button runat="server" Text="查看" Handler="doView()" />
                <ext:Button runat="server" Text="新建(表单)" Handler="popup('CreateAfterSales.aspx')" />
                <ext:Button runat="server" Text="修改(表单)" Handler="doOpen('Manage/EditAfterSales.aspx')" />
                <ext:Button runat="server" Text="附件" Handler="doOpen('Manage/AfterSalesFile.aspx')" />
                <ext:GridPanel ID="MainAfterSaled" runat="server" Title="售后任务单">
                    <ext:Store ID="AfterSaledStore" runat="server" OnReadData="AfterSaledStore_ReadData">
                        <ext:ModelField runat="server" Name="TASK_ID" />
                        <ext:ModelField runat="server" Name="CUSTOM_ID" />
                        <ext:ModelField runat="server" Name="CUSTOM_CONTACTOR" />
                        <ext:ModelField runat="server" Name="BATCH_CODE" />
                        <ext:ModelField runat="server" Name="ORDER_ID" />
                        <ext:ModelField runat="server" Name="PROBLEM_DSCR" />
                        <ext:ModelField runat="server" Name="TASK_STATUS" />
                        <ext:ModelField runat="server" Name="HANDLE_PERSON" />
                        <ext:ModelField runat="server" Name="CREATE_DATE" />
                    </ext:Store>
                    <ext:Column runat="server" DataIndex="TASK_ID" Text="任务单号" />
                    <ext:Column runat="server" DataIndex="CUSTOM_ID" Text="客户" />
                    <ext:Column runat="server" DataIndex="CUSTOM_CONTACTOR" Text="联系人" />
                    <ext:Column runat="server" DataIndex="BATCH_CODE" Text="生产批号" />
                    <ext:Column runat="server" DataIndex="PROBLEM_DSCR" Text="问题描述" />
                    <ext:Column runat="server" DataIndex="TASK_STATUS" Text="状态" />
                    <ext:Column runat="server" DataIndex="HANDLE_PERSON" Text="处理人" />
                    <ext:RowSelectionModel runat="server" Mode="Single" />
                </ext:GridPanel>
            </ext:Panel>
            <ext:TabPanel ID="TabPanel1" runat="server" Hidden="true">
                <ext:Panel ID="Panel2" runat="server" Title="任务单">
                    <ext:Button ID="btnSave" runat="server" Text="保存" OnDirectClick="btnSave_Click" />
                    <ext:Button ID="btnClear" runat="server" Text="重置" OnDirectClick="btnClear_Click" />
                    <ext:TextField ID="txtTaskId" runat="server" FieldLabel="任务单号" ReadOnly="true" />
                    <ext:TextField ID="txtCUSTOMER" runat="server" FieldLabel="客户" />
                    <ext:ComboBox ID="cbxBATCH_CODE" runat="server" FieldLabel="生产批号" DisplayField="Brand" ValueField="Brand">
                        <ext:Store ID="StoreBATCH_CODE" runat="server">
                            <ext:ModelField runat="server" Name="Brand" />
                            <ext:ModelField runat="server" Name="Name" />
                            <ext:ModelField runat="server" Name="Color" />
                        </ext:Store>
                    </ext:ComboBox>
                    <ext:TextField ID="txtCONTACTOR" runat="server" FieldLabel="联系人" />
                    <ext:TextField ID="txtTelPhone" runat="server" FieldLabel="电话" />
                    <ext:TextField ID="txtHANDLE_PERSON" runat="server" FieldLabel="处理人" />
                    <ext:ComboBox ID="cbxGuaranteeFlag" runat="server" FieldLabel="保修期内">
                        <ext:ListItem runat="server" Text="否" Value="0" />
                        <ext:ListItem runat="server" Text="是" Value="1" />
                    </ext:ComboBox>
                    <ext:NumberField ID="txtTaskValue" runat="server" FieldLabel="本体编号" />
                    <ext:ComboBox ID="cbxHandleMethod" runat="server" FieldLabel="处理方式">
                        <ext:ListItem runat="server" Text="现场维修" Value="1" />
                        <ext:ListItem runat="server" Text="返厂维修" Value="2" />
                        <ext:ListItem runat="server" Text="更换备件" Value="3" />
                        <ext:ListItem runat="server" Text="其他" Value="4" />
                    </ext:ComboBox>
                    <ext:ComboBox ID="cbxSatisfactionType" runat="server" FieldLabel="满意度">
                        <ext:ListItem runat="server" Text="很满意" Value="1" />
                        <ext:ListItem runat="server" Text="满意" Value="2" />
                        <ext:ListItem runat="server" Text="一般" Value="3" />
                        <ext:ListItem runat="server" Text="未评价" Value="4" />
                    </ext:ComboBox>
                    <ext:DateField ID="DateHandleDate" runat="server" FieldLabel="处理日期" />
                    <ext:Panel ID="Panel6" runat="server">
                        <ext:TextField ID="txtProblemDscr" runat="server" FieldLabel="问题描述" />
                        <ext:TextField ID="txtReason" runat="server" FieldLabel="原因" />
                        <ext:TextField ID="txtHandleResult" runat="server" FieldLabel="处理结果" />
                        <ext:TextArea ID="txtCustomerEvaluation" runat="server" FieldLabel="客户评价" />
                        <ext:TextField ID="txtCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
                        <ext:TextField ID="txtCreateDate" runat="server" FieldLabel="创建时间" ReadOnly="true" />
                    </ext:Panel>
                </ext:Panel>
                <ext:Panel ID="Panel3" runat="server" Title="费用">
                    <ext:GridPanel ID="SaleAfterCost" runat="server">
                        <ext:Button runat="server" Text="添加费用" Handler="document.getElementById('CostPanel').style.display=''" />
                        <ext:Button runat="server" Text="修改费用" Handler="var r=selectedRecords('SaleAfterCost'); if(r.length) App.direct.FileEdit(JSON.stringify(r))" />
                        <ext:Button runat="server" Text="删除费用" Handler="var r=selectedRecords('SaleAfterCost'); if(r.length) App.direct.FileDel(JSON.stringify(r))" />
                        <ext:Store ID="StoreSaleCost" runat="server" OnReadData="StoreSaleCost_ReadData" OnBeforeStoreChanged="StoreSaleCost_BeforeStoreChanged">
                            <ext:Model ID="Model3" runat="server" IDProperty="COST_ID">
                                <ext:ModelField runat="server" Name="COST_ID" />
                                <ext:ModelField runat="server" Name="TASK_ID" />
                                <ext:ModelField runat="server" Name="ITEM_ID" />
                                <ext:ModelField runat="server" Name="ITEM_NAME" />
                                <ext:ModelField runat="server" Name="COST_NUM" />
                                <ext:ModelField runat="server" Name="COST_PERSON" />
                                <ext:ModelField runat="server" Name="START_DATE" />
                                <ext:ModelField runat="server" Name="END_DATE" />
                            </ext:Model>
                        </ext:Store>
                        <ext:Column runat="server" DataIndex="ITEM_NAME" Text="费用项目" />
                        <ext:Column runat="server" DataIndex="COST_NUM" Text="金额" />
                        <ext:Column runat="server" DataIndex="COST_PERSON" Text="人员" />
                        <ext:Column runat="server" DataIndex="START_DATE" Text="开始日期" />
                        <ext:Column runat="server" DataIndex="END_DATE" Text="结束日期" />
                        <ext:RowSelectionModel runat="server" Mode="Single" />
                        <ext:GridView ID="GridView3" runat="server" />
                    </ext:GridPanel>
                    <ext:Panel ID="CostPanel" runat="server" Title="费用明细" Hidden="true">
                        <ext:ComboBox ID="item_id" runat="server" FieldLabel="费用项目" DisplayField="ITEM_NAME" ValueField="P_ID">
                            <ext:Store ID="storeUserInfo" runat="server" OnLoad="storeUserInfo_Load">
                                <ext:ModelField runat="server" Name="P_ID" />
                                <ext:ModelField runat="server" Name="ITEM_NAME" />
                            </ext:Store>
                        </ext:ComboBox>
                        <ext:NumberField ID="cost_num" runat="server" FieldLabel="金额" />
                        <ext:TextField ID="cost_person" runat="server" FieldLabel="人员" />
                        <ext:DateField ID="start_date" runat="server" FieldLabel="开始日期" />
                        <ext:DateField ID="end_date" runat="server" FieldLabel="结束日期" />
                        <ext:Hidden ID="COST_ID" runat="server" />
                        <ext:Hidden ID="hidCreateUser" runat="server" />
                        <ext:Hidden ID="hidCreateDate" runat="server" />
                        <ext:Button ID="btnSaveCost" runat="server" Text="保存费用" OnDirectClick="btnSaveCost_Click" />
                        <ext:Button ID="btnCanel" runat="server" Text="取消" OnDirectClick="btnCanel_Click" />
                    </ext:Panel>
                </ext:Panel>
                <ext:Panel ID="Panel4" runat="server" Title="备件发货">
                    <ext:GridPanel ID="gpAfterSaleMaterial" runat="server">
                        <ext:Button ID="Button1" runat="server" Text="发货" Handler="var r=selectedRecords('gpAfterSaleMaterial'); if(r.length) App.direct.SaveDelivery(JSON.stringify(r))" />
                        <ext:Store ID="storeMaterial" runat="server">
                            <ext:ModelField runat="server" Name="TASK_ID" />
                            <ext:ModelField runat="server" Name="P_ID" />
                            <ext:ModelField runat="server" Name="MATERIAL_ID" />
                            <ext:ModelField runat="server" Name="MATERIAL_NAME" />
                            <ext:ModelField runat="server" Name="SPEC_DSCR" />
                            <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                            <ext:ModelField runat="server" Name="MATERIAL_NUM" />
                        </ext:Store>
                        <ext:Column runat="server" DataIndex="MATERIAL_ID" Text="物料编号" />
                        <ext:Column runat="server" DataIndex="MATERIAL_NAME" Text="物料名称" />
                        <ext:Column runat="server" DataIndex="SPEC_DSCR" Text="规格" />
                        <ext:Column runat="server" DataIndex="TEXTURE_DSCR" Text="材质" />
                        <ext:Column runat="server" DataIndex="MATERIAL_NUM" Text="数量" />
                        <ext:RowSelectionModel runat="server" Mode="Multi" />
                    </ext:GridPanel>
                </ext:Panel>
                <ext:Panel ID="Panel5" runat="server" Title="附件">
                    <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
                </ext:Panel>
            </ext:TabPanel>
        </ext:Viewport>
        <iframe id="popup" style="width:100%;height:420px;border:0;display:none"></iframe>
    </form>
    <script src="../MKM/mkm.js"></script>
    <script>
        function onPopupClosed() { readStore('AfterSaledStore'); }
        function doAdd() { App.direct.showS(); }
        function doEdit() { var r = selectedOne('MainAfterSaled', '请选择一个任务单'); if (r) App.direct.show(JSON.stringify([r])); }
        function doDelete() { var r = selectedOne('MainAfterSaled', '请选择一个任务单'); if (r && confirm('确定删除？')) App.direct.DeleteLine(JSON.stringify([r])); }
        function doRepair() { var r = selectedOne('MainAfterSaled', '请选择一个任务单'); if (r) App.direct.RepairRequest(r.TASK_ID, ''); }
        function doOpen(page) { var r = selectedOne('MainAfterSaled', '请选择一个任务单'); if (r) popup(page + '?TaskId=' + encodeURIComponent(r.TASK_ID)); }
        function doView() { doOpen('Manage/AfterSalesFilter.aspx'); }
    </script>
</body>
</html>
