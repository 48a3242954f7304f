<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SectionProcessRelationEdit.aspx.cs" Inherits="ALSAREL.Site.BOM.SectionProcessRelationEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>工段的工序</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:FormPanel ID="fpnl" runat="server" Title="工段的工序">
            <ext:TextField ID="tfdPID" runat="server" FieldLabel="行ID" ReadOnly="true" />
            <ext:TextField ID="tfdSectionID" runat="server" FieldLabel="工段ID" ReadOnly="true" />
            <ext:TextField ID="tfdTempSectionName" runat="server" FieldLabel="工段" ReadOnly="true" />
            <ext:TextField ID="tfdProcessID" runat="server" FieldLabel="工序ID" />
            <ext:Button runat="server" Text="选择工序" Handler="popup('SelectProcess.aspx')" />
            <ext:NumberField ID="tfdHour" runat="server" FieldLabel="工时" />
            <ext:NumberField ID="tfdHourCost" runat="server" FieldLabel="工时费用" />
            <ext:NumberField ID="tfdSeqNO" runat="server" FieldLabel="排序号" />
            <ext:TextField ID="tfdCreateUser" runat="server" FieldLabel="创建人" ReadOnly="true" />
            <ext:TextField ID="tfdCreateDate" runat="server" FieldLabel="创建时间" ReadOnly="true" />
            <ext:TextField ID="tfdModifyUser" runat="server" FieldLabel="修改人" ReadOnly="true" />
            <ext:TextField ID="tfdModifyDate" runat="server" FieldLabel="修改时间" ReadOnly="true" />
            <ext:TextField ID="tfdRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save(val('tfdPID'), val('tfdSectionID'), val('tfdProcessID'), val('tfdHour'), val('tfdHourCost'), val('tfdSeqNO'), val('tfdCreateUser'), val('tfdCreateDate'), val('tfdModifyUser'), val('tfdModifyDate'), val('tfdRemark'))" />
            <ext:Button ID="btnCancle" runat="server" Text="关闭" Handler="closeSelf()" />
        </ext:FormPanel>
    </form>
    <script src="Bom.js"></script>
    <script>
        function onProcessSelected(r) { document.getElementById('tfdProcessID_input').value = r.PROCESS_ID; }
    </script>
</body>
</html>
