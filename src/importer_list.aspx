<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="importer_list.aspx.cs" Inherits="importer_list" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Importer list</title></head>
<body>
<form id="form1" runat="server">
    <h2>Importer list</h2>
    <asp:Label ID="lblMessage" runat="server" />
    <asp:Panel ID="Panel1" runat="server">
        <table border="1">
            <tr><th>Code</th><th>Name</th><th>Address 1</th><th>Address 2</th><th>Address 3</th><th>Contact person</th><th>Contact number</th><th>Email</th><th>Region</th><th>Zone</th></tr>
            <asp:Repeater ID="rpt2" runat="server">
                <ItemTemplate>
                    <tr>
                        <td><%# Eval("impcode") %></td>
                        <td><%# Eval("impname") %></td>
                        <td><%# Eval("addr1") %></td>
                        <td><%# Eval("addr2") %></td>
                        <td><%# Eval("addr3") %></td>
                        <td><%# Eval("contact_person") %></td>
                        <td><%# Eval("contact_number") %></td>
                        <td><%# Eval("email") %></td>
                        <td><%# Eval("regn_name") %></td>
                        <td><%# Eval("zone_name") %></td>
                    </tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
    </asp:Panel>
</form>
</body>
</html>
