<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PriceEstimate.aspx.cs" Inherits="ALSAREL.Site.FMS.PriceEstimate" %>
<%@ Register Src="~/UserControls/wucButtonTools.ascx" TagName="wucButtonTools" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>成材信息</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <uc:wucButtonTools ID="buttonTools" runat="server" />
        <ext:SelectBox ID="sbxTerminalBlockSpec" runat="server" FieldLabel="终端铸铝规格" DisplayField="SPEC_DSCR" ValueField="SPEC_DSCR">
            <ext:Store ID="sreTerminalBlockSpec" runat="server" OnReadData="LoadTerminalBlockSpec">
                <ext:Model ID="mdlTerminalBlockSpec" runat="server">
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxTerminalBlockTexture" runat="server" FieldLabel="终端铸铝材质" DisplayField="TEXTURE_DSCR" ValueField="TEXTURE_DSCR">
            <ext:Store ID="sreTerminalBlockTexture" runat="server" OnReadData="LoadTerminalBlockTexture">
                <ext:Model ID="mdlTerminalBlockTexture" runat="server">
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxFlangeTexture" runat="server" FieldLabel="法兰材质" DisplayField="TEXTURE_DSCR" ValueField="TEXTURE_DSCR">
            <ext:Store ID="sreFlangeTexture" runat="server" OnReadData="LoadFlangeTexture">
                <ext:Model ID="mdlFlangeTexture" runat="server">
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxHeaterTexture" runat="server" FieldLabel="加热棒材质" DisplayField="TEXTURE_DSCR" ValueField="TEXTURE_DSCR">
            <ext:Store ID="sreHeaterTexture" runat="server" OnReadData="LoadHeaterTexture">
                <ext:Model ID="mdlHeaterTexture" runat="server">
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxHeaterSpec" runat="server" FieldLabel="加热棒规格" DisplayField="SPEC_DSCR" ValueField="SPEC_DSCR">
            <ext:Store ID="sreHeaterSpec" runat="server" OnReadData="LoadHeaterSpec">
                <ext:Model ID="mdlHeaterSpec" runat="server">
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxProtectSleevePipeTexture" runat="server" FieldLabel="保护套管材质" DisplayField="TEXTURE_DSCR" ValueField="TEXTURE_DSCR">
            <ext:Store ID="sreProtectSleevePipeTexture" runat="server" OnReadData="LoadProtectSleevePipeTexture">
                <ext:Model ID="mdlProtectSleevePipeTexture" runat="server">
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxProtectSleevePipeSpec" runat="server" FieldLabel="保护套管规格" DisplayField="SPEC_DSCR" ValueField="SPEC_DSCR">
            <ext:Store ID="sreProtectSleevePipeSpec" runat="server" OnReadData="LoadProtectSleevePipeSpec">
                <ext:Model ID="mdlProtectSleevePipeSpec" runat="server">
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxTemperatureTubeTexture" runat="server" FieldLabel="温度管材质" DisplayField="TEXTURE_DSCR" ValueField="TEXTURE_DSCR">
            <ext:Store ID="sreTemperatureTubeTexture" runat="server" OnReadData="LoadTemperatureTubeTexture">
                <ext:Model ID="Model1" runat="server">
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxSpacerPipeTexture" runat="server" FieldLabel="隔热管材质" DisplayField="TEXTURE_DSCR" ValueField="TEXTURE_DSCR">
            <ext:Store ID="sreSpacerPipeTexture" runat="server" OnReadData="LoadSpacerPipeTexture">
                <ext:Model ID="mdlSpacerPipeTexture" runat="server">
                    <ext:ModelField runat="server" Name="TEXTURE_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
        <ext:SelectBox ID="sbxSpacerPipeSpec" runat="server" FieldLabel="隔热管规格" DisplayField="SPEC_DSCR" ValueField="SPEC_DSCR">
            <ext:Store ID="sreSpacerPipeSpec" runat="server" OnReadData="LoadSpacerPipeSpec">
                <ext:Model ID="mdlSpacerPipeSpec" runat="server">
                    <ext:ModelField runat="server" Name="SPEC_DSCR" />
                </ext:Model>
            </ext:Store>
        </ext:SelectBox>
    </form>
    <script>
        window.addEventListener('load', function () {
            [['sreTerminalBlockSpec', '终端铸铝'], ['sreTerminalBlockTexture', '终端铸铝'], ['sreFlangeTexture', '法兰'], ['sreHeaterTexture', '加热棒'], ['sreHeaterSpec', '加热棒'], ['sreProtectSleevePipeTexture', '保护套管'], ['sreProtectSleevePipeSpec', '保护套管'], ['sreTemperatureTubeTexture', '温度管'], ['sreSpacerPipeTexture', '隔热管'], ['sreSpacerPipeSpec', '隔热管']].forEach(function (s) { Ext.net.directEvent(s[0], 'Read', { Value: s[1] }); });
        });
    </script>
</body>
</html>
