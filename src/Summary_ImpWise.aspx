<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Summary_ImpWise.aspx.cs" Inherits="Summary_ImpWise" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Importer-wise sales summary</title></head>
<body>
<form id="form1" runat="server">
    <h2>Importer-wise sales summary</h2>
    <asp:Label ID="lblError" runat="server" />
    <table border="1">
        <tr><th>Code</th><th>Importer</th><th>Quantity</th><th>Value</th></tr>
        <asp:Repeater ID="rpt2" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ic") %></td>
                    <td><%# Eval("importer_name") %></td>
                    <td><%# Eval("qty") %></td>
                    <td><%# Eval("value") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</form>
</body>
</html>
