<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Summary_DistWiseSales.aspx.cs" Inherits="Summary_DistWiseSales" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Distributor-wise sales summary</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h2>Distributor-wise sales summary</h2>
    <asp:UpdatePanel ID="Upnl" runat="server">
        <ContentTemplate>
            <asp:Label ID="Label1" runat="server" Text="Importer" />
            <asp:DropDownList ID="impDropDownList" runat="server" />
            <asp:Button ID="btnShowMonth" runat="server" Text="Show" OnClick="btnShowMonth_Click" />
            <asp:Label ID="lblError" runat="server" />
            <table border="1">
                <tr><th>Importer</th><th>Distributor</th><th>Quantity</th><th>Value</th></tr>
                <asp:Repeater ID="rpt2" runat="server">
                    <ItemTemplate>
                        <tr>
                            <td><%# Eval("ic") %></td>
                            <td><%# Eval("distributor_name") %></td>
                            <td><%# Eval("qty") %></td>
                            <td><%# Eval("value") %></td>
                        </tr>
                    </ItemTemplate>
                </asp:Repeater>
            </table>
        </ContentTemplate>
    </asp:UpdatePanel>
</form>
</body>
</html>
