<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceEditForm.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceEditForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>编辑设备</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="MainResourceMgr" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnParaJson" runat="server" />
        <ext:FormPanel ID="fpnlBasicInfo" runat="server" Title="基本信息">
            <ext:Hidden ID="hdnPID" runat="server" Name="P_ID" />
            <ext:Hidden ID="hdnDepartment" runat="server" Name="DEPT_ID" />
            <ext:Hidden ID="hdnClassification" runat="server" Name="SORT_ID" />
            <ext:DropDownField ID="ddfDepartment" runat="server" FieldLabel="所属单位" Name="DEPT_NAME">
                <ext:TreePanel ID="tpnlDepartment" runat="server" Listeners-ItemClick-Handler="pick('ddfDepartment', 'hdnDepartment', record.data);" />
            </ext:DropDownField>
            <ext:DropDownField ID="ddlClassification" runat="server" FieldLabel="设备分类" Name="SORT_NAME">
                <ext:TreePanel ID="tpnlSort" runat="server" Listeners-ItemClick-Handler="pick('ddlClassification', 'hdnClassification', record.data); showParas();" />
            </ext:DropDownField>
            <ext:ComboBox ID="cbxStatusName" runat="server" FieldLabel="使用状态">
                <ext:ListItem runat="server" Text="在役" Value="0" />
                <ext:ListItem runat="server" Text="备用" Value="1" />
                <ext:ListItem runat="server" Text="停用" Value="2" />
                <ext:ListItem runat="server" Text="报废" Value="3" />
            </ext:ComboBox>
                <ext:TextField ID="DEVICE_NO" runat="server" FieldLabel="设备编码" />
                <ext:TextField ID="DEVICE_NAME" runat="server" FieldLabel="设备名称" />
                <ext:TextField ID="DEVICE_DSCR" runat="server" FieldLabel="设备描述" />
                <ext:TextField ID="MANAGER" runat="server" FieldLabel="设备负责人" />
                <ext:TextField ID="SPEC" runat="server" FieldLabel="规格型号" />
                <ext:TextField ID="MANUFACTURER" runat="server" FieldLabel="制造商" />
                <ext:TextField ID="SUPPLIER" runat="server" FieldLabel="供应商" />
                <ext:TextField ID="MANUFACTURING_NO" runat="server" FieldLabel="出厂编号" />
                <ext:DateField ID="PRODUCTION_DATE" runat="server" FieldLabel="出厂日期" />
                <ext:DateField ID="INSTALLATION_DATE" runat="server" FieldLabel="安装日期" />
                <ext:DateField ID="ENABLE_DATE" runat="server" FieldLabel="投用日期" />
                <ext:TextField ID="ASSET_CODE" runat="server" FieldLabel="资产代码" />
                <ext:TextField ID="DEVICE_TAG" runat="server" FieldLabel="设备位号" />
                <ext:NumberField ID="DEVICE_WEIGHT" runat="server" FieldLabel="设备重量" />
                <ext:NumberField ID="PURCHASE_PRICE" runat="server" FieldLabel="采购价格" />
                <ext:NumberField ID="INSPECTION_CYCLE" runat="server" FieldLabel="检验周期（月）" />
                <ext:TextField ID="POSITION" runat="server" FieldLabel="位置" />
                <ext:NumberField ID="SEQ_NO" runat="server" FieldLabel="序号" />
                <ext:TextArea ID="REMARK" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存基本信息" Handler="fillJson();" OnDirectClick="btnSave_Click" />
        </ext:FormPanel>
        <div id="paras"><b>设备参数</b>
<% foreach (System.Data.DataRow r in new ALSAREL.Core.Bussiness.EAMS.bllDeviceClassification().GetDeviceParaAndValue(hdnClassification.Text, Request["PID"]).Rows) { %>
            <div data-sort="<%= r["SORT_ID"] %>"><label><%: r["PARA_NAME"] %></label>
                <input data-para="<%: r["PARA_ID"] %>" type="<%= r["DATA_TYPE"].ToString() == "0" ? "number" : "text" %>" value="<%: r.Table.Columns.Contains("PARA_VALUE") ? r["PARA_VALUE"] : "" %>" /></div>
<% } %>
        </div>
        <ext:Button ID="btnSaveParaInfo" runat="server" Text="保存参数" Handler="fillParaJson();" OnDirectClick="btnSaveParaInfo_Click" />
        <ext:Button ID="btnClose" runat="server" Text="关闭" Handler="window.parent.window.App.topWindow.close();" />
    </form>
    <script>
        function pick(field, hidden, node) { document.getElementById(field + '_input').value = node.text; document.getElementById(hidden).value = node.id; }
        // 表单各字段（ID 即台账的列名）与部门、分类、使用状态合为 JSON
        function fillJson() {
            var o = {};
            [].forEach.call(document.querySelectorAll('#fpnlBasicInfo input[name], #fpnlBasicInfo textarea'), function (i) { if (i.value !== '') o[i.name] = i.value; });
            o.P_ID = document.getElementById('hdnPID').value;
            o.DEPT_ID = document.getElementById('hdnDepartment').value; o.DEPT_NAME = document.getElementById('ddfDepartment_input').value;
            o.SORT_ID = document.getElementById('hdnClassification').value; o.SORT_NAME = document.getElementById('ddlClassification_input').value;
            document.getElementById('hdnJson').value = JSON.stringify(o);
        }
        // 所选分类的参数：{参数ID: 值}
        function showParas() { var s = document.getElementById('hdnClassification').value; [].forEach.call(document.querySelectorAll('#paras [data-sort]'), function (d) { d.style.display = d.dataset.sort == s || !d.dataset.sort ? '' : 'none'; }); }
        function fillParaJson() { var o = {}; [].forEach.call(document.querySelectorAll('#paras [data-sort]'), function (d) { if (d.style.display != 'none') { var i = d.querySelector('input'); o[i.dataset.para] = i.value; } }); document.getElementById('hdnParaJson').value = JSON.stringify(o); }
        showParas();
    </script>
</body>
</html>
