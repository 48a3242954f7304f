<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Wischecknum.aspx.cs" Inherits="ALSAREL.Site.WIS_pad.Wischecknum" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>检验数量</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager" runat="server" />
        <ext:Hidden ID="hidTask_ID" runat="server" />
        <ext:TextField ID="pgdid" runat="server" FieldLabel="工单" ReadOnly="true" />
        <ext:TextField ID="check1" runat="server" FieldLabel="质检数" ReadOnly="true" />
        <ext:TextField ID="oknum" runat="server" FieldLabel="良品数" ReadOnly="true" />
        <ext:TextField ID="ngnum" runat="server" FieldLabel="不良数" ReadOnly="true" />
        <table id="ngrows">
            <tr><th>不良原因</th><th>不良类型</th><th>数量</th></tr>
            <tr>
                <td><asp:DropDownList ID="DropDownList" runat="server" /></td>
                <td><asp:DropDownList ID="DropDownList1" runat="server">
                    <asp:ListItem Text="" Value="" />
                    <asp:ListItem Text="可返工" Value="可返工" />
                    <asp:ListItem Text="工废" Value="工废" />
                    <asp:ListItem Text="料废" Value="料废" />
                </asp:DropDownList></td>
                <td><input id="num" runat="server" type="text" inputmode="numeric" oninput="count()" /></td>
            </tr>
        </table>
        <button type="button" onclick="addRow()">添加不良</button>
        <ext:Panel ID="btnbutton" runat="server">
            <ext:Button ID="btnsave" runat="server" Text="保存" OnDirectClick="check_click" />
        </ext:Panel>
    </form>
    <script>
        // 一行一个不良：复制首行，提交时同名字段以逗号连接
        function addRow() {
            var t = document.getElementById('ngrows'), r = t.rows[1].cloneNode(true);
            [].forEach.call(r.querySelectorAll('select,input'), function (e) { e.value = e.tagName == 'SELECT' ? e.options[0].value : ''; e.removeAttribute('id'); });
            t.tBodies[0].appendChild(r);
        }
        function count() {
            var ng = [].reduce.call(document.querySelectorAll('[name=num]'), function (s, e) { return s + (+e.value || 0); }, 0);
            document.querySelector('#ngnum input, input#ngnum').value = ng;
            document.querySelector('#oknum input, input#oknum').value = (+document.querySelector('#check1 input, input#check1').value || 0) - ng;
        }
    </script>
</body>
</html>
