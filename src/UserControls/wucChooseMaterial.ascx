<%@ Control Language="C#" AutoEventWireup="true" CodeBehind="wucChooseMaterial.ascx.cs" Inherits="ALSAREL.Site.UserControls.wucChooseMaterial" %>
<input id="<%= cbxMaterialId.ClientID %>_query" type="search" placeholder="输入物料ID或名称查找" oninput="wucChooseMaterialFind('<%= cbxMaterialId.ClientID %>', this.value)" />
<ext:ComboBox ID="cbxMaterialId" runat="server" FieldLabel="物料" Editable="true">
    <ext:DirectEvent runat="server" Name="Select" OnEvent="cbxMaterial_Event" />
</ext:ComboBox>
<ext:TextField ID="lblMaterialName" runat="server" FieldLabel="物料名称" ReadOnly="true" />
<ext:TextField ID="lblSpecDscr" runat="server" FieldLabel="规格" ReadOnly="true" />
<ext:TextField ID="lblTextureDscr" runat="server" FieldLabel="材质" ReadOnly="true" />
<script>
    // 物料选择：按输入从 Material.ashx 取前 50 个物料填入下拉框（显示物料ID，值为物料名称，如 InsertItem 所填）
    function wucChooseMaterialFind(id, q) {
        fetch('<%= ResolveUrl("~/UserControls/Material.ashx") %>?start=0&limit=50&query=' + encodeURIComponent(q || '*'), { credentials: 'same-origin' })
            .then(function (r) { return r.text(); })
            .then(function (t) {
                var d = (new Function('return ' + t))(), s = document.getElementById(id + '_input'), keep = s.value;
                s.innerHTML = '<option value=""></option>';
                d.material.forEach(function (m) { var o = document.createElement('option'); o.text = m.MATERIAL_ID; o.value = o.title = m.MATERIAL_NAME; s.appendChild(o); });
                s.value = keep;
            });
    }
    // 选定物料：服务器带出名称、规格、材质
    document.addEventListener('change', function (e) {
        if (e.target.id == '<%= cbxMaterialId.ClientID %>_input') Ext.net.directEvent('<%= cbxMaterialId.UniqueID %>', 'Select');
    });
</script>
