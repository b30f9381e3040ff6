<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Summary_SRWise.aspx.cs" Inherits="Summary_SRWise" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SR-wise sales summary</title></head>
<body>
<form id="form1" runat="server">
    <h2>SR-wise sales summary</h2>
    <asp:Label ID="lblError" runat="server" />
    <table border="1">
        <tr><th>Importer</th><th>Base</th><th>SR ID</th><th>SR name</th><th>Quantity</th><th>Value</th></tr>
        <asp:Repeater ID="rpt2" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ic") %></td>
                    <td><%# Eval("base_name") %></td>
                    <td><%# Eval("sr_id") %></td>
                    <td><%# Eval("sr_name") %></td>
                    <td><%# Eval("qty") %></td>
                    <td><%# Eval("value") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</form>
</body>
</html>
