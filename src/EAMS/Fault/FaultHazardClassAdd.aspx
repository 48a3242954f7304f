<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="FaultHazardClassAdd.aspx.cs" Inherits="ALSAREL.Site.EAMS.Fault.FaultHazardClassAddPage" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>故障隐患分类</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="rscmagFaultHazardClassAdd" runat="server" />
        <ext:Panel ID="pnlFaultHazardClassAdd" runat="server" Title="故障隐患分类">
            <ext:TextField ID="PARNET_NAME" runat="server" FieldLabel="上级分类" ReadOnly="true" />
            <ext:TextField ID="SORT_ID" runat="server" FieldLabel="分类编号" />
            <ext:TextField ID="SORT_NAME" runat="server" FieldLabel="分类名称" />
            <ext:TextArea ID="SORT_DSCR" runat="server" FieldLabel="分类描述" />
            <ext:Button ID="btnHazardClassAddSave" runat="server" Text="保存" OnDirectClick="btnHazardClassAddSave_Click" />
            <ext:Button ID="btnHazardClassAddCancle" runat="server" Text="取消" Handler="window.parent.window.App.topWindow.close();" />
        </ext:Panel>
    </form>
</body>
</html>
