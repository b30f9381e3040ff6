<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="ClassWiseRpt.aspx.cs" Inherits="ClassWiseRpt" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Class-wise report</title></head>
<body>
<form id="form1" runat="server">
    <h2>Class-wise report</h2>
    Zone <asp:DropDownList ID="zoneDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="zoneDownList_SelectedIndexChanged" />
    Importer <asp:DropDownList ID="impDropDownList" runat="server" />
    From (DD/MM/YYYY) <asp:TextBox ID="txtfromdate" runat="server" />
    To (DD/MM/YYYY) <asp:TextBox ID="txttodate" runat="server" />
    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
    <asp:Label ID="lblError" runat="server" />
    <table border="1">
        <tr><th>Class name</th><th>Class code</th><th>Qty</th><th>Value</th></tr>
        <asp:Repeater ID="rpt2" runat="server">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ClassName") %></td>
                    <td><%# Eval("ClassCode") %></td>
                    <td><%# Eval("Qty") %></td>
                    <td><%# Eval("Value") %></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Label ID="txttotalqty" runat="server" Text="Total quantity" />
    <asp:Label ID="lbltotalqty" runat="server" />
    <asp:Label ID="txttotalvalue" runat="server" Text="Total value" />
    <asp:Label ID="lbltotalvalue" runat="server" />
</form>
</body>
</html>
