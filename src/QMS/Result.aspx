<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Result.aspx.cs" Inherits="ALSAREL.Site.QMS.Result" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>分析项一览</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:GridPanel ID="AnalysisItemGrid" runat="server" Title="分析项">
            <ext:Store ID="AnalysisItemColumn" runat="server" OnReadData="AnalysisItemColumn_ReadData">
                <ext:Model runat="server" IDProperty="P_ID" />
            </ext:Store>
            <ext:Column runat="server" DataIndex="ITEM_ID" Text="分析项ID" />
            <ext:Column runat="server" DataIndex="ITEM_NAME" Text="分析项名称" />
            <ext:Column runat="server" DataIndex="TYPE" Text="类型" />
            <ext:Column runat="server" DataIndex="UNIT" Text="单位" />
            <ext:Column runat="server" DataIndex="REMARK" Text="备注" />
        </ext:GridPanel>
    </form>
</body>
</html>
