<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AppendPropertyEdit.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.AppendProperty.AppendPropertyEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>附加属性</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:FormPanel ID="fplProperty" runat="server" Title="附加属性">
            <ext:TextField ID="Property_ID" runat="server" FieldLabel="属性ID（字母、数字、下划线）" />
            <ext:TextField ID="Property_Name" runat="server" FieldLabel="属性名称" AllowBlank="false" />
            <ext:ComboBox ID="Property_Control_Type" runat="server" FieldLabel="控件类型" Value="1">
                <ext:ListItem runat="server" Text="文本框" Value="1" />
                <ext:ListItem runat="server" Text="下拉框" Value="2" />
                <ext:ListItem runat="server" Text="日期" Value="3" />
            </ext:ComboBox>
            <ext:ComboBox ID="Property_Control_Validator" runat="server" FieldLabel="验证方式" Value="None">
                <ext:ListItem runat="server" Text="不验证" Value="None" />
                <ext:ListItem runat="server" Text="必填" Value="NotNull" />
                <ext:ListItem runat="server" Text="整数" Value="Num" />
                <ext:ListItem runat="server" Text="数字" Value="Double" />
                <ext:ListItem runat="server" Text="电话" Value="Phone" />
                <ext:ListItem runat="server" Text="手机" Value="Mobile" />
                <ext:ListItem runat="server" Text="电子邮件" Value="Email" />
                <ext:ListItem runat="server" Text="IP地址" Value="IP" />
                <ext:ListItem runat="server" Text="网址" Value="Url" />
            </ext:ComboBox>
            <ext:TextField ID="Property_Control_DataSource" runat="server" FieldLabel="下拉框选项（以 | 分隔）" />
            <ext:Button ID="btnSaveProperty" runat="server" Text="保存" OnDirectClick="btnSaveProperty_DirectClick" />
        </ext:FormPanel>
    </form>
</body>
</html>
