<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ContractView.aspx.cs" Inherits="ALSAREL.Site.MKM.FinanceManage.ContractView" %>
<%@ Register TagPrefix="uc" Src="~/UserControls/wucAttachmentUploaderExtend.ascx" TagName="wucAttachmentUploaderExtend" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>合同</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <ext:Hidden ID="hdnJson" runat="server" />
        <ext:Hidden ID="hdnPIDPram" runat="server" />
        <ext:FormPanel ID="fpnlContract" runat="server" Title="合同">
            <ext:Hidden ID="hidPID" runat="server" />
            <ext:Hidden ID="hidContractType" runat="server" />
            <ext:TextField ID="tfdContractID" runat="server" FieldLabel="合同编号" />
            <ext:TextField ID="tfdProjectName" runat="server" FieldLabel="项目名称" />
            <ext:DateField ID="dfdContractDate" runat="server" FieldLabel="签订日期" />
            <ext:TextField ID="tfdCustomerName" runat="server" FieldLabel="客户名称" />
            <ext:NumberField ID="nfdContractPrice" runat="server" FieldLabel="合同金额" />
            <ext:TextField ID="tfdOwnerName" runat="server" FieldLabel="业主名称" />
            <ext:TextField ID="tfdShelfCode" runat="server" FieldLabel="存放位置" />
            <ext:TextField ID="tfdOrderID" runat="server" FieldLabel="订单号" ReadOnly="true" />
            <ext:TextArea ID="txaPaymentDscr" runat="server" FieldLabel="付款方式" />
            <ext:TextArea ID="txaRemark" runat="server" FieldLabel="备注" />
            <ext:Button ID="btnSave" runat="server" Text="保存" Handler="saveContract()" />
        </ext:FormPanel>
        <uc:wucAttachmentUploaderExtend ID="wucAttachmentUploaderExtend" runat="server" Type="0" />
    </form>
    <script src="../mkm.js"></script>
    <script>
        // 合同字段与表单控件
        var map = { CONTRACT_ID: 'tfdContractID', PROJECT_NAME: 'tfdProjectName', CONTRACT_DATE: 'dfdContractDate', CUSTOMER_NAME: 'tfdCustomerName', CONTRACT_PRICE: 'nfdContractPrice',
            CONTRACT_UNIT: 'cbxUnit', OWNER_NAME: 'tfdOwnerName', SHELF_CODE: 'tfdShelfCode', ORDER_ID: 'tfdOrderID', PAYMENT_DSCR: 'txaPaymentDscr', REMARK: 'txaRemark', CONTRACT_TYPE: 'hidContractType' };
        function el(id) { return document.forms[0].elements[id]; }
        // hdnJson 为合同及其订单（数组），填入表单
        window.addEventListener('load', function () {
            var rows = JSON.parse(el('hdnJson').value || '[]'); if (!rows.length) return;
            var r = rows[0]; el('hidPID').value = r.P_ID;
            for (var k in map) if (el(map[k]) && r[k] != null) el(map[k]).value = map[k].indexOf('dfd') == 0 ? String(r[k]).substring(0, 10) : r[k];
        });
        // 表单写成合同 JSON 放入 hdnJson 后保存
        function saveContract() {
            var o = { P_ID: el('hidPID').value || el('hdnPIDPram').value };
            for (var k in map) if (el(map[k]) && k != 'ORDER_ID') o[k] = el(map[k]).value;
            el('hdnJson').value = JSON.stringify(o);
            App.direct.SaveContract().then(function () { el('hidPID').value = o.P_ID; });
        }
        function chooseOrder() { document.getElementById('winOrderSelect').style.display = ''; readStore('sreOrder'); }
        document.addEventListener('click', function (e) {
            var tr = e.target.closest && e.target.closest('#gpnlOrder tr[data-record]'); if (!tr) return;
            el('tfdOrderID').value = JSON.parse(tr.dataset.record).ORDER_ID; document.getElementById('winOrderSelect').style.display = 'none';
        });
    </script>
</body>
</html>
