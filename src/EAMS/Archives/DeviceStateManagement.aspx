<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DeviceStateManagement.aspx.cs" Inherits="ALSAREL.Site.EAMS.Archives.DeviceStateManagement" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>设备状态</title></head>
<body>
    <form id="form1" runat="server">
        <table id="state" border="1">
            <tr><th></th><th>设备一</th><th>设备二</th><th>设备三</th><th>设备四</th></tr>
        </table>
    </form>
    <script>
        // 页面方法 getData：温度、状态、压力、开度，各 4 台设备
        fetch(location.pathname + '/getData', { method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' }, body: '{}', credentials: 'same-origin' })
            .then(function (r) { return r.json(); })
            .then(function (a) {
                ['温度', '状态', '压力', '开度'].forEach(function (name, i) {
                    document.getElementById('state').insertAdjacentHTML('beforeend', '<tr><th>' + name + '</th>' + a.d[i].map(function (v) { return '<td>' + v + '</td>'; }).join('') + '</tr>');
                });
            });
    </script>
</body>
</html>
