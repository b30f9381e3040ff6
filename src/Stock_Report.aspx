<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Stock_Report.aspx.cs" Inherits="Stock_Report" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Stock report</title></head>
<body>
<form id="form1" runat="server">
    <h2>Stock report</h2>
    Area <asp:Label ID="txtAreaCode" runat="server" />
    <asp:Label ID="lblError" runat="server" />
    <br />
    Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
    Distributor <asp:DropDownList ID="distDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="distDropDownList_SelectedIndexChanged" />
    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
    <br />
    <asp:Label ID="lblmsg" runat="server" />
    <asp:Label ID="lblmsg1" runat="server" />
    <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" AllowPaging="true" OnPageIndexChanging="OnPageIndexChanging">
        <Columns>
            <asp:BoundField DataField="COMPANY" HeaderText="Company" />
            <asp:BoundField DataField="ITEM_CODE" HeaderText="Item code" />
            <asp:BoundField DataField="ITEM_NAME" HeaderText="Item name" />
            <asp:BoundField DataField="UNIT" HeaderText="Unit" />
            <asp:BoundField DataField="QTY" HeaderText="Qty" />
            <asp:BoundField DataField="RATE" HeaderText="Rate" />
            <asp:BoundField DataField="VALUE" HeaderText="Value" />
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
