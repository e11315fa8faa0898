// 替身（stand-in）：Office Web Components 11 的电子表格是只有 IE 加载的 ActiveX 控件。
// 这里给页面的 object id="Spreadsheet" 一个 ActiveSheet，只有服务器脚本调用的成员：
// Cells(行, 列).Value、Range('B3').Value 与 .Locked、Cells.Locked、Protection.Enabled；
// 显示为 40 行 12 列的输入框，并填入 XMLURL 所指报表文件（XML 电子表格）中各单元格的文字。
(function () {
    var obj = document.getElementById('Spreadsheet'), grid = [], table = document.createElement('table');
    function cell(input) {
        var c = { Locked: false, input: input };
        Object.defineProperty(c, 'Value', { get: function () { return input.value; }, set: function (v) { input.value = v; } });
        return c;
    }
    for (var r = 1; r <= 40; r++) {
        var tr = table.insertRow(-1);
        grid[r] = [];
        for (var c = 1; c <= 12; c++) {
            var input = document.createElement('input');
            input.title = String.fromCharCode(64 + c) + r;
            input.size = 8;
            tr.insertCell(-1).appendChild(input);
            grid[r][c] = cell(input);
        }
    }
    function each(f) {
        for (var r = 1; r <= 40; r++) for (var c = 1; c <= 12; c++) f(grid[r][c]);
    }
    var cells = function (r, c) { return grid[r][c]; };
    Object.defineProperty(cells, 'Locked', { set: function (v) { each(function (x) { x.Locked = v; }); } });
    var sheet = {
        Cells: cells,
        Range: function (a) {
            var col = 0, letters = a.replace(/\d/g, '').toUpperCase();
            for (var i = 0; i < letters.length; i++) col = col * 26 + letters.charCodeAt(i) - 64;
            return grid[parseInt(a.replace(/\D/g, ''), 10)][col];
        },
        Protection: {}
    };
    Object.defineProperty(sheet.Protection, 'Enabled', { set: function (v) { each(function (x) { x.input.readOnly = v && x.Locked; }); } });
    obj.ActiveSheet = sheet;
    obj.style.display = 'none';
    obj.parentNode.insertBefore(table, obj.nextSibling);
    //报表文件：Row、Cell（ss:Index 可跳过空行、空列）、Data
    var url = obj.querySelector('param[name=XMLURL]');
    if (!url || !url.value) return;
    var xhr = new XMLHttpRequest();
    xhr.open('GET', url.value, false);
    xhr.send();
    if (!xhr.responseXML) return;
    var rows = xhr.responseXML.getElementsByTagNameNS('*', 'Row'), ri = 0;
    for (var i = 0; i < rows.length; i++) {
        ri = parseInt(rows[i].getAttribute('ss:Index') || ri + 1, 10);
        var cs = rows[i].getElementsByTagNameNS('*', 'Cell'), ci = 0;
        for (var j = 0; j < cs.length; j++) {
            ci = parseInt(cs[j].getAttribute('ss:Index') || ci + 1, 10);
            if (grid[ri] && grid[ri][ci]) grid[ri][ci].Value = cs[j].textContent;
        }
    }
})();
