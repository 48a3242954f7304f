<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultEncodeAdd.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultEncodeAddPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障代码</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultEncodeAdd" runat="server" />
        <ext:Panel ID="pnlFaultEncodeAdd" runat="server" Title="故障代码">
            <ext:TextField ID="P_ID" runat="server" FieldLabel="编号" />
            <ext:TextField ID="FAULTY_NAME" runat="server" FieldLabel="故障代码" />
            <ext:SelectBox ID="FAULTY_LEVEL" runat="server" FieldLabel="故障级别" DisplayField="NAME" ValueField="CODE">
                <ext:Store ID="sreFaultLevel" runat="server" AutoLoad="false" />
            </ext:SelectBox>
            <ext:TextArea ID="FAULTY_DSCR" runat="server" FieldLabel="故障描述" />
            <ext:TextArea ID="FAULTY_REASON" runat="server" FieldLabel="故障原因" />
            <ext:TextArea ID="FAULTY_HANDLE" runat="server" FieldLabel="处理方法" />
            <ext:NumberField ID="SEQ" runat="server" FieldLabel="序号" />
            <ext:Button ID="btnEncodeAddSave" runat="server" Text="保存" OnDirectClick="btnEncodeAddSave_Click" />
            <ext:Button ID="btnEncodeCancle" runat="server" Text="取消" Handler="window.parent.window.App.topWindow.close();" />
        </ext:Panel>
    </form>
</body>
</html>
