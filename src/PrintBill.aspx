<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="PrintBill.aspx.cs" Inherits="PrintBill" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Invoice</title></head>
<body>
<form id="form1" runat="server">
    <h2><asp:Label ID="lblImporterName" runat="server" /></h2>
    <p>
        <asp:Label ID="lblImpAddrs1" runat="server" />, <asp:Label ID="lblImpAddrs2" runat="server" />, <asp:Label ID="lblImpAddrs3" runat="server" /><br />
        Phone <asp:Label ID="lblImpPhone" runat="server" /> Email <asp:Label ID="lblImpEmail" runat="server" /><br />
        Tax no <asp:Label ID="lblImpTax" runat="server" />
    </p>
    <p>
        Invoice date <asp:Label ID="lblInvoiceDate" runat="server" /> Invoice no <asp:Label ID="lblInvoiceNo" runat="server" /><br />
        Party <asp:Label ID="lblPartyName" runat="server" /> Phone <asp:Label ID="lblPartyPhone" runat="server" /><br />
        Address <asp:Label ID="lblPartyAddrs" runat="server" />
    </p>
    <table border="1">
        <tr><th>SL</th><th>Item id</th><th>Item name</th><th>Qty</th><th>Landing cost</th><th>Discount</th><th>Value</th></tr>
        <asp:Repeater ID="rptItems" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("SL") %></td>
                    <td><%# Eval("ITEM_ID") %></td>
                    <td><%# Eval("ITEM_NAME") %></td>
                    <td><%# Eval("QTY") %></td>
                    <td><%# Eval("LANDING_COST") %></td>
                    <td><%# Eval("Disc") %></td>
                    <td><%# Eval("VALUE") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>
        Subtotal <asp:Label ID="lblSubTotal" runat="server" /><br />
        Total <asp:Label ID="lblTotal" runat="server" /><br />
        In words <asp:Label ID="lblTakaInword" runat="server" />
    </p>
</form>
</body>
</html>
