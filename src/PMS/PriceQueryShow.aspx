<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceQueryShow.aspx.cs" Inherits="ALSAREL.Site.PMS.PriceQueryShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>询价展示</title></head>
<body>
    <form id="form1" runat="server">
        <h3>采购询价</h3>
    </form>
</body>
</html>
