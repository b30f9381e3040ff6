<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="AdjusmentImptoDist.aspx.cs" Inherits="AdjusmentImptoDist" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Adjust importer transfer</title></head>
<body>
<form id="form1" runat="server">
    <h2>Adjust importer transfer</h2>
    Importer <asp:DropDownList ID="impDropDownList" runat="server" />
    Transaction no <asp:TextBox ID="txtTransactionNo" runat="server" />
    <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
    <asp:Label ID="lblError" runat="server" ForeColor="Red" />
    <asp:Panel ID="Panel1" runat="server">
        Item id <asp:TextBox ID="txtItemId" runat="server" />
        Item name <asp:TextBox ID="txtItemName" runat="server" />
        Qty <asp:TextBox ID="txtQty" runat="server" />
        Landing cost <asp:TextBox ID="txtLandingCost" runat="server" />
        <asp:Label ID="chkQty" runat="server" Visible="false" />
        <asp:Label ID="ChkImpCode" runat="server" Visible="false" />
        <asp:Button ID="btnEdit" runat="server" Text="Save" OnClick="btnEdit_Click" />
    </asp:Panel>
    <asp:Panel ID="Panel2" runat="server" />
    <table border="1">
        <tr><th>Item id</th><th>Item name</th><th>Qty</th><th>Landing cost</th><th>Date</th><th>Group</th><th>OID</th><th></th><th></th></tr>
        <asp:Repeater ID="rpt" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ITEM_ID") %></td>
                    <td><%# Eval("ITEM_NAME") %></td>
                    <td><%# Eval("QTY") %></td>
                    <td><%# Eval("LANDING_COST") %></td>
                    <td><%# Eval("UDT") %></td>
                    <td><%# Eval("GROUP_NAME") %></td>
                    <td><%# Eval("OID") %></td>
                    <td><asp:Button ID="btnEdit" runat="server" Text="Edit" OnCommand="btnEdit_Command" CommandArgument='<%# Eval("ITEM_ID") %>' /></td>
                    <td><asp:Button ID="btnDelete" runat="server" Text="Delete" OnCommand="btnDelete_Command" CommandArgument='<%# Eval("ITEM_ID") %>' /></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Label ID="txttotalqty" runat="server" Text="Total qty" />
    <asp:Label ID="lbltotalqty" runat="server" />
</form>
</body>
</html>
