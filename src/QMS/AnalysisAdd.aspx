<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AnalysisAdd.aspx.cs" Inherits="ALSAREL.Site.QMS.AnalysisAdd" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验方案</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
    </form>
</body>
</html>
