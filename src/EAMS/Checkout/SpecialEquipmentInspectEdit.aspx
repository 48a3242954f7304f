<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SpecialEquipmentInspectEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Checkout.SpecialEquipmentInspectEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>特种设备检验</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
    </form>
</body>
</html>
