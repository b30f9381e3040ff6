<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="SSTI.cs" Inherits="SSTI" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SS transfer in</title>
    <script type="text/javascript">
        function val(id) { return document.getElementById(id).value; }
        function chosen(id) { var v = val(id); return v == "Select" ? "" : v; }
        function fail(e) { document.getElementById("msg").innerText = e.get_message(); }
        function pageLoad() {
            var tb = document.getElementById("lines");
            tb.innerHTML = "";
            if (chosen("ssDropDownList") == "" || chosen("TrnNoDropDownList") == "") return;
            PageMethods.LoadDR(chosen("ssDropDownList"), chosen("TrnNoDropDownList"), function (rows) {
                for (var i = 0; i < rows.length; i++) {
                    var r = rows[i], tr = tb.insertRow(-1);
                    [r.TRN_NO, r.impcode, r.ITEM_ID, r.ITEM_NAME, r.QTY, r.SAM_QTY, r.LANDING_COST].forEach(function (t) { tr.insertCell(-1).innerText = t; });
                }
            }, fail);
        }
        function receive() {
            PageMethods.SaveY(chosen("TrnNoDropDownList"), chosen("ssDropDownList"), function (answer) {
                document.getElementById("msg").innerText = answer;
                var list = document.getElementById("TrnNoDropDownList");
                list.remove(list.selectedIndex);
                pageLoad();
            }, fail);
        }
    </script>
</head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" EnablePageMethods="true" />
    <h2>SS transfer in</h2>
    <p>User <asp:Label ID="txtAreaCode" runat="server" /></p>
    <p><asp:Label ID="lblError" runat="server" ForeColor="Red" /></p>
    <p>SS <asp:DropDownList ID="ssDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ssDropDownList_SelectedIndexChanged" />
       Transfer no <asp:DropDownList ID="TrnNoDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="TrnNoDropDownList_SelectedIndexChanged" /></p>
    <table border="1">
        <thead><tr><th>Transfer no</th><th>Importer</th><th>Item</th><th>Name</th><th>Qty</th><th>Sample qty</th><th>Landing cost</th></tr></thead>
        <tbody id="lines"></tbody>
    </table>
    <p><input type="button" id="btnReceive" value="Receive" onclick="receive()" /> <span id="msg"></span></p>
</form>
</body>
</html>
