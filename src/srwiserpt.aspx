<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="srwiserpt.aspx.cs" Inherits="srwiserpt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>SR-wise report</title></head>
<body>
<form id="form1" runat="server">
    <h2>SR-wise report</h2>
    Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
    Base <asp:DropDownList ID="baseDropDownList" runat="server" />
    From (DD/MM/YYYY) <asp:TextBox ID="txtfromdate" runat="server" />
    To (DD/MM/YYYY) <asp:TextBox ID="txttodate" runat="server" />
    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
    <asp:Label ID="lblError" runat="server" />
    <asp:Label ID="lblmsg" runat="server" />
    <table border="1">
        <tr><th>Base</th><th>Group</th><th>SR name</th><th>SR id</th><th>Qty</th><th>Value</th><th></th></tr>
        <asp:Repeater ID="rpt2" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ADDR2") %></td>
                    <td><%# Eval("GROUP_NAME") %></td>
                    <td><%# Eval("SR_NAME") %></td>
                    <td><%# Eval("SR_ID") %></td>
                    <td><%# Eval("qty") %></td>
                    <td><%# Eval("value") %></td>
                    <td><asp:Button ID="btnSelect" runat="server" Text="Select" CommandArgument='<%# Eval("SR_ID") %>' OnCommand="btnSelect_Command" /></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Label ID="txttotalqty" runat="server" Text="Total quantity" />
    <asp:Label ID="lbltotalqty" runat="server" />
    <asp:Label ID="txttotalvalue" runat="server" Text="Total value" />
    <asp:Label ID="lbltotalvalue" runat="server" />
    <asp:GridView ID="GridView2" runat="server" />
    <asp:Label ID="txtDtotalqty" runat="server" Text="Total quantity" />
    <asp:Label ID="lblDtotalqty" runat="server" />
    <asp:Label ID="txtDtotalvalue" runat="server" Text="Total value" />
    <asp:Label ID="lblDtotalvalue" runat="server" />
</form>
</body>
</html>
