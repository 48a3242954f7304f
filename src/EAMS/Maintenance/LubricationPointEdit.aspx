<%@ Page Language="C#" AutoEventWireup="true" CodeFile="LubricationPointEdit.aspx.cs" Inherits="ALSAREL.Site.EAMS.Maintenance.LubricationPointEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>润滑点</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnDeviceID" runat="server" />
        <ext:Hidden ID="hdnPID" runat="server" />
        <ext:DisplayField ID="dpfDeviceNo" runat="server" FieldLabel="设备编号" />
        <ext:DisplayField ID="dpfDeviceName" runat="server" FieldLabel="设备名称" />
        <ext:TextField ID="tfdPointNo" runat="server" FieldLabel="润滑点编号" IsRemoteValidation="true" OnRemoteValidation="CheckField" onchange="if (!field('hdnPID')) Ext.net.directEvent('tfdPointNo', 'RemoteValidation')" />
        <ext:TextField ID="tfdPosition" runat="server" FieldLabel="部位" />
        <ext:TextField ID="tfdDescription" runat="server" FieldLabel="描述" />
        <ext:ComboBox ID="cbxLubricationType" runat="server" FieldLabel="润滑类型" DisplayField="NAME" ValueField="CODE"><ext:Store ID="sreLubricationType" runat="server" /></ext:ComboBox>
        <ext:ComboBox ID="cbxLubricationWay" runat="server" FieldLabel="润滑方式" DisplayField="NAME" ValueField="CODE"><ext:Store ID="sreLubricationWay" runat="server" /></ext:ComboBox>
        <ext:ComboBox ID="cbxMeterUnit" runat="server" FieldLabel="计量单位" DisplayField="NAME" ValueField="CODE"><ext:Store ID="sreMeterUnit" runat="server" /></ext:ComboBox>
        <ext:DropDownField ID="ddfOilID" runat="server" FieldLabel="标准油品（点击下表选择）">
            <ext:GridPanel ID="gpnlOil" runat="server">
                <ext:Store ID="sreOil" runat="server" OnReadData="BindOil" />
                <ext:Column runat="server" DataIndex="OIL_ID" Text="油品编号" />
                <ext:Column runat="server" DataIndex="OIL_NAME" Text="油品名称" />
            </ext:GridPanel>
        </ext:DropDownField>
        <ext:NumberField ID="nfdStandardAddAmount" runat="server" FieldLabel="标准加油量" />
        <ext:NumberField ID="nfdAddCycle" runat="server" FieldLabel="加油周期（小时）" />
        <ext:NumberField ID="nfdAdddAdvanceHour" runat="server" FieldLabel="加油提前（小时）" />
        <ext:NumberField ID="nfdStandardChangeAmount" runat="server" FieldLabel="标准换油量" />
        <ext:NumberField ID="nfdChangeCycle" runat="server" FieldLabel="换油周期（小时）" />
        <ext:NumberField ID="nfdChangeAdvanceHour" runat="server" FieldLabel="换油提前（小时）" />
        <ext:DropDownField ID="ddfManagePerson" runat="server" FieldLabel="负责人（点击下方人员选择）">
            <ext:TreePanel ID="tpnlUser" runat="server" Listeners-ItemClick-Handler="if (record.data.leaf) { setField('ddfManagePerson', '[' + record.data.text + ']'); setField('ddfManagePerson_value', record.data.id); }" />
        </ext:DropDownField>
        <ext:NumberField ID="nfdSeqNo" runat="server" FieldLabel="顺序" />
        <ext:Button ID="btnSave" runat="server" Text="保存" Handler="App.direct.Save(JSON.stringify(pointJson())).then(function () { if (window.parent.App && window.parent.App.topWindow) window.parent.App.topWindow.close(); })" />
    </form>
    <script>
        function field(id) { var e = document.forms[0].elements[id]; return e ? e.value : ''; }
        function setField(id, v) { var e = document.forms[0].elements[id]; if (e) e.value = v == null ? '' : v; }
        function num(id) { return field(id) === '' ? null : Number(field(id)); }
        function pointJson() {
            return { P_ID: field('hdnPID'), POINT_NO: field('tfdPointNo'), POSITION: field('tfdPosition'), DESCRIPTION: field('tfdDescription'),
                LUBRICATION_TYPE: field('cbxLubricationType'), LUBRICATION_WAY: field('cbxLubricationWay'), METER_UNIT: field('cbxMeterUnit'),
                STANDARD_ADD_AMOUNT: num('nfdStandardAddAmount'), ADD_CYCLE: num('nfdAddCycle'), ADD_ADVANCE_HOUR: num('nfdAdddAdvanceHour'),
                STANDARD_CHANGE_AMOUNT: num('nfdStandardChangeAmount'), CHANGE_CYCLE: num('nfdChangeCycle'), CHANGE_ADVANCE_HOUR: num('nfdChangeAdvanceHour'), SEQ_NO: num('nfdSeqNo') };
        }
        document.addEventListener('click', function (e) { var tr = e.target.closest && e.target.closest('#gpnlOil tr[data-record]'); if (tr) setField('ddfOilID', JSON.parse(tr.dataset.record).OIL_ID); });
    </script>
</body>
</html>
