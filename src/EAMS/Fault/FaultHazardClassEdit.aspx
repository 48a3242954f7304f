<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultHazardClassEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultHazardClassEditPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障隐患分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultHazardClassEdit" runat="server" />
        <ext:Panel ID="pnlFaultHazardClassEdit" runat="server" Title="故障隐患分类">
            <ext:TextField ID="SORT_ID" runat="server" FieldLabel="分类编号" ReadOnly="true" />
            <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="分类名称" />
            <ext:TextArea ID="SORT_DSCR" runat="server" FieldLabel="分类描述" />
            <ext:Button ID="btnHazardClassEditSave" runat="server" Text="保存" OnDirectClick="btnHazardClassEditSave_Click" />
            <ext:Button ID="btnHazardClassEditCancle" runat="server" Text="取消" Handler="window.parent.window.App.topWindow.close();" />
        </ext:Panel>
    </form>
</body>
</html>
