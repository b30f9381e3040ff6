<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="DistTO.aspx.cs" Inherits="DistTO" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Distributor transfer out</title>
    <script type="text/javascript">
        var item = [];
        function val(id) { return document.getElementById(id).value; }
        function chosen(id) { var v = val(id); return v == "Select" ? "" : v; }
        function show(id, t) { document.getElementById(id).innerText = t; }
        function fail(e) { show("msg", e.get_message()); }
        function area() { return document.getElementById("txtAreaCode").innerText; }
        function offer(items) {
            var list = document.getElementById("offers");
            list.options.length = 0;
            list.add(new Option(items.length + " found", ""));
            items.forEach(function (s) { var p = s.split("#"); list.add(new Option(p[0], p[1])); });
        }
        function findByCode() { var v = val("itemCode"); if (/^\d+$/.test(v)) PageMethods.GetItems(parseInt(v, 10), area(), offer, fail); }
        function findByName() { var v = val("itemName"); if (v != "") PageMethods.GetItemsName(v, area(), offer, fail); }
        function checkItem(code) {
            document.getElementById("itemCode").value = code;
            document.getElementById("hfCustomerName").value = code;
            PageMethods.CheckItem(code, chosen("distDropDownList"), area(), function (answer) {
                item = answer.split(",");
                if (item.length < 9) item = [code, answer, "", "", "", "0", "", "", ""];
                document.getElementById("itemName").value = item[1];
                show("factor", item[2]); show("price", item[3]); show("stock", item[5]);
                show("itemClass", item[6]); show("subClass", item[7]); show("group", item[8]);
                show("itemMsg", item[3] == "" ? answer : "");
            }, fail);
        }
        function checkQty() {
            PageMethods.CheckQty(document.getElementById("stock").innerText || "0", val("qty"), function (answer) { show("itemMsg", answer); }, fail);
        }
        function add() {
            PageMethods.SaveImpTO(chosen("distDropDownList"), chosen("retailDropDownList"), item[0], item[1], val("qty"), val("samQty"),
                item[3], item[6], item[7], val("trnDate"), item[8], function (answer) {
                    show("msg", answer);
                    if (item[3] != "") checkItem(item[0]);
                    pageLoad();
                }, fail);
        }
        function pageLoad() {
            var tb = document.getElementById("lines");
            if (chosen("distDropDownList") == "" || chosen("retailDropDownList") == "") { tb.innerHTML = ""; return; }
            PageMethods.LoadDR(chosen("distDropDownList"), chosen("retailDropDownList"), "N", area(), function (rows) {
                tb.innerHTML = "";
                rows.forEach(function (r) {
                    var tr = tb.insertRow(-1), b = document.createElement("input");
                    [r.ITEM_ID, r.ITEM_NAME, r.QTY, r.SAM_QTY, r.LANDING_COST].forEach(function (t) { tr.insertCell(-1).innerText = t; });
                    b.type = "button"; b.value = "Delete";
                    b.onclick = function () { PageMethods.deleteTran(r.OID, function (a) { show("msg", a); pageLoad(); }, fail); };
                    tr.insertCell(-1).appendChild(b);
                });
            }, fail);
        }
        function saveAll() {
            PageMethods.SaveY(chosen("distDropDownList"), chosen("retailDropDownList"), val("refNo"), function (a) { show("msg", a); pageLoad(); }, fail);
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" EnablePageMethods="true" />
    <h2>Distributor transfer out</h2>
    <p>Country <asp:Label ID="txtAreaCode" runat="server" /></p>
    <asp:UpdatePanel ID="Upnl" runat="server">
        <ContentTemplate>
            <p><asp:Label ID="lblError" runat="server" ForeColor="Red" /></p>
            <p>Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
               Distributor <asp:DropDownList ID="distDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="distDropDownList_SelectedIndexChanged" />
               Retailer <asp:DropDownList ID="retailDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="retailDropDownList_SelectedIndexChanged" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
    <asp:HiddenField ID="hfCustomerName" runat="server" />
    <p>Item code <input type="text" id="itemCode" onkeyup="findByCode()" onchange="checkItem(this.value)" />
       Item name <input type="text" id="itemName" onkeyup="findByName()" />
       <select id="offers" onchange="if (this.value != '') checkItem(this.value)"></select> <span id="itemMsg"></span></p>
    <p>Factor <span id="factor"></span>, price <span id="price"></span>, stock <span id="stock"></span>,
       class <span id="itemClass"></span>, sub class <span id="subClass"></span>, group <span id="group"></span></p>
    <p>Qty <input type="text" id="qty" onchange="checkQty()" /> Sample qty <input type="text" id="samQty" />
       Date (DD/MM/YYYY, optional) <input type="text" id="trnDate" />
       <input type="button" value="Add" onclick="add()" /></p>
    <table border="1">
        <thead><tr><th>Item</th><th>Name</th><th>Qty</th><th>Sample qty</th><th>Landing cost</th><th></th></tr></thead>
        <tbody id="lines"></tbody>
    </table>
    <p>Ref no <input type="text" id="refNo" /> <input type="button" value="Save All" onclick="saveAll()" /> <span id="msg"></span></p>
</form>
</body>
</html>
