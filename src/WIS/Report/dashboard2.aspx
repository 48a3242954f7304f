<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="dashboard2.aspx.cs" Inherits="ALSAREL.Site.WIS.Report.dashboard2" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>车间看板</title></head>
<body>
    <form id="form1" runat="server">
        <ext:ResourceManager ID="ResourceManager1" runat="server" />
        <marquee id="rollText"></marquee>
        <table id="plan" border="1"></table>
        <div id="pie"></div>
        <table id="bar" border="1"><tr><th>日期</th><th>完工数</th></tr></table>
        <table id="line" border="1"><tr><th>日期</th><th>完工数</th></tr></table>
    </form>
    <script>
        // 页面方法以 JSON 提交，答复为 {"d": 结果}
        function call(name, args) {
            return fetch(location.pathname + "/" + name, { method: "POST", headers: { "Content-Type": "application/json; charset=utf-8" }, body: JSON.stringify(args), credentials: "same-origin" })
                .then(function (r) { return r.json(); }).then(function (a) { return a.d; });
        }
        function rows(id, d) {
            d[0].forEach(function (v, i) { document.getElementById(id).insertAdjacentHTML("beforeend", "<tr><td>" + v + "</td><td>" + d[1][i] + "</td></tr>"); });
        }
        App.direct.getRollText().then(function (t) { document.getElementById("rollText").textContent = t; });
        call("getTable", { num: 10 }).then(function (s) {
            JSON.parse(s).forEach(function (r) { document.getElementById("plan").insertAdjacentHTML("beforeend", "<tr><td>" + Object.keys(r).map(function (k) { return r[k]; }).join("</td><td>") + "</td></tr>"); });
        });
        call("getPie", { num: 10 }).then(function (s) {
            document.getElementById("pie").textContent = JSON.parse(s).map(function (r) { return Object.keys(r).map(function (k) { return k + ": " + r[k]; }).join(" "); }).join("; ");
        });
        call("getBar", { num: 30 }).then(function (d) { rows("bar", d); });
        call("getLine", { num: 30 }).then(function (d) { rows("line", d); });
    </script>
</body>
</html>
