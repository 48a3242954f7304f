<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LubricationRecordEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.LubricationRecordEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>润滑记录</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnPointID" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <ext:DisplayField ID="tfdDeviceNo" runat="server" FieldLabel="设备编号" />
        <ext:DisplayField ID="tfdDeviceName" runat="server" FieldLabel="设备名称" />
        <ext:DisplayField ID="tfdPointNo" runat="server" FieldLabel="润滑点编号" />
        <ext:DisplayField ID="tfdPosition" runat="server" FieldLabel="部位" />
        <ext:DisplayField ID="tfdDescription" runat="server" FieldLabel="描述" />
        <ext:DisplayField ID="tfdLubricationType" runat="server" FieldLabel="润滑类型" />
        <ext:DisplayField ID="tfdLubricationWay" runat="server" FieldLabel="润滑方式" />
        <ext:DisplayField ID="tfdMeterUnit" runat="server" FieldLabel="计量单位" />
        <ext:DisplayField ID="tfdStandardAddAmount" runat="server" FieldLabel="标准加油量" />
        <ext:DisplayField ID="tfdAddCycle" runat="server" FieldLabel="加油周期（小时）" />
        <ext:DisplayField ID="tfdAdddAdvanceHour" runat="server" FieldLabel="加油提前（小时）" />
        <ext:DisplayField ID="tfdRecentAddTime" runat="server" FieldLabel="最近加油" />
        <ext:DisplayField ID="tfdNextAddTime" runat="server" FieldLabel="下次加油" />
        <ext:DisplayField ID="tfdStandardChangeAmount" runat="server" FieldLabel="标准换油量" />
        <ext:DisplayField ID="tfdChangeCycle" runat="server" FieldLabel="换油周期（小时）" />
        <ext:DisplayField ID="tfdChangeAdvanceHour" runat="server" FieldLabel="换油提前（小时）" />
        <ext:DisplayField ID="tfdRecentChangeTime" runat="server" FieldLabel="最近换油" />
        <ext:DisplayField ID="tfdNextChangeTime" runat="server" FieldLabel="下次换油" />
        <ext:DropDownField ID="ddfStandardOilID" runat="server" FieldLabel="标准油品" ReadOnly="true" />
        <ext:ComboBox ID="cbxOperateType" runat="server" FieldLabel="操作">
            <ext:ListItem runat="server" Text="加油" Value="1" />
            <ext:ListItem runat="server" Text="换油" Value="2" />
        </ext:ComboBox>
        <ext:DropDownField ID="ddfActuralOilID" runat="server" FieldLabel="实际油品（点击下表选择）">
            <ext:GridPanel ID="gpnlOil" runat="server">
                <ext:Store ID="sreOil" runat="server" OnReadData="BindOil" />
                <ext:Column runat="server" DataIndex="OIL_ID" Text="油品编号" />
                <ext:Column runat="server" DataIndex="OIL_NAME" Text="油品名称" />
            </ext:GridPanel>
        </ext:DropDownField>
        <ext:NumberField ID="nfdActualAmount" runat="server" FieldLabel="实际用量" />
        <ext:DateField ID="dfdLubricationDate" runat="server" FieldLabel="润滑日期" />
        <ext:TimeField ID="tmdLubricationTime" runat="server" FieldLabel="润滑时间" />
        <ext:TextArea ID="txaRemark" runat="server" FieldLabel="备注" />
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save().then(function () { if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); })" />
    </form>
    <script>
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnlOil tr[data-record]'); if (tr) document.forms[0].elements['ddfActuralOilID'].value = JSON.parse(tr.dataset.record).OIL_NAME; });
    </script>
</body>
</html>
