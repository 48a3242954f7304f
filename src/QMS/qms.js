// 质量检验页面共用：判定窗口（winDetail）与表格行之间的取值、填值
// fields：{表单字段ID: 行数据键}
function fillForm(fields, rec) { for (var id in fields) { var e = document.getElementById(id + '_input') || document.getElementById(id); if (e) e.value = rec[fields[id]] == null ? '' : rec[fields[id]]; } }
function readForm(fields, rec) { for (var id in fields) rec[fields[id]] = val(id); return rec; }
function showWin(id, show) { document.getElementById(id).style.display = show ? '' : 'none'; }
