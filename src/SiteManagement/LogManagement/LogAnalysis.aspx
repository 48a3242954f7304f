<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="LogAnalysis.aspx.cs" Inherits="ALSAREL.Site.SiteManagement.LogManagement.LogAnalysis" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>日志统计</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Panel ID="pnlCount" runat="server" Title="概况">
            登录人数 <ext:Label ID="lblUserTimes" runat="server" />
            登录次数 <ext:Label ID="lblSysTimes" runat="server" />
            页面访问 <ext:Label ID="lblPageTimes" runat="server" />
            数据操作 <ext:Label ID="lblDataTimes" runat="server" />
        </ext:Panel>
        <ext:Panel ID="pnlUserRank" runat="server" Title="人员排行">
            <ext:RadioGroup ID="radioUserRank" runat="server">
                <ext:Radio ID="radioUserAll" runat="server" BoxLabel="总排行" Checked="true" />
                <ext:Radio ID="radioUserWeek" runat="server" BoxLabel="本周" />
                <ext:Radio ID="radioUserMonth" runat="server" BoxLabel="本月" />
                <ext:Radio ID="radioUserYear" runat="server" BoxLabel="本年" />
                <ext:DirectEvent runat="server" Name="Change" OnEvent="radioUserRank_DirectChange" />
            </ext:RadioGroup>
            <ext:CartesianChart ID="chartUserRank" runat="server">
                <ext:Store ID="storeUserRank" runat="server">
                    <ext:ModelField runat="server" Name="USER_NAME" />
                    <ext:ModelField runat="server" Name="NUM" />
                </ext:Store>
            </ext:CartesianChart>
        </ext:Panel>
        <ext:Panel ID="pnlPageRank" runat="server" Title="功能访问排行">
            <ext:RadioGroup ID="radioPageRank" runat="server">
                <ext:Radio ID="radioPageAll" runat="server" BoxLabel="总排行" Checked="true" />
                <ext:Radio ID="radioPageWeek" runat="server" BoxLabel="本周" />
                <ext:Radio ID="radioPageMonth" runat="server" BoxLabel="本月" />
                <ext:Radio ID="radioPageYear" runat="server" BoxLabel="本年" />
                <ext:DirectEvent runat="server" Name="Change" OnEvent="radioPageRank_DirectChange" />
            </ext:RadioGroup>
            <ext:CartesianChart ID="chartPageRank" runat="server">
                <ext:Store ID="storePageRank" runat="server">
                    <ext:ModelField runat="server" Name="PAGE_NAME" />
                    <ext:ModelField runat="server" Name="NUM" />
                </ext:Store>
            </ext:CartesianChart>
        </ext:Panel>
        <ext:Panel ID="pnlDataRank" runat="server" Title="数据操作排行">
            <ext:RadioGroup ID="radioDataRank" runat="server">
                <ext:Radio ID="radioDataAll" runat="server" BoxLabel="总排行" Checked="true" />
                <ext:Radio ID="radioDataWeek" runat="server" BoxLabel="本周" />
                <ext:Radio ID="radioDataMonth" runat="server" BoxLabel="本月" />
                <ext:Radio ID="radioDataYear" runat="server" BoxLabel="本年" />
                <ext:DirectEvent runat="server" Name="Change" OnEvent="radioDataRank_DirectChange" />
            </ext:RadioGroup>
            <ext:CartesianChart ID="chartDataRank" runat="server">
                <ext:Store ID="storeDataRank" runat="server">
                    <ext:ModelField runat="server" Name="PAGE_NAME" />
                    <ext:ModelField runat="server" Name="ADD_NUM" />
                    <ext:ModelField runat="server" Name="MODIFY_NUM" />
                    <ext:ModelField runat="server" Name="DELETE_NUM" />
                    <ext:ModelField runat="server" Name="NUM" />
                </ext:Store>
            </ext:CartesianChart>
        </ext:Panel>
        <ext:Panel ID="pnlDataTime" runat="server" Title="数据操作时间分布">
            <ext:CartesianChart ID="CartesianChart1" runat="server">
                <ext:Store ID="storeDataTimeDistribution" runat="server">
                    <ext:ModelField runat="server" Name="HOUR" />
                    <ext:ModelField runat="server" Name="NUM" />
                </ext:Store>
            </ext:CartesianChart>
        </ext:Panel>
        <ext:Panel ID="pnlUserTime" runat="server" Title="用户操作时间分布">
            <ext:CartesianChart ID="CartesianChart4" runat="server">
                <ext:Store ID="storeUserTimeDistribution" runat="server">
                    <ext:ModelField runat="server" Name="HOUR" />
                    <ext:ModelField runat="server" Name="NUM" />
                </ext:Store>
            </ext:CartesianChart>
        </ext:Panel>
    </form>
    <script>
        // 切换时间范围：提交所在单选组的选择
        document.addEventListener('change', function (e) { if (e.target.type == 'radio') Ext.net.directEvent(e.target.name, 'Change'); });
    </script>
</body>
</html>
