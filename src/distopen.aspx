<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="distopen.aspx.cs" Inherits="distopen" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Open distributor</title></head>
<body>
<form id="form1" runat="server">
    <h2>Open distributor</h2>
    <asp:Label ID="lblmsg" runat="server" />
    <table>
        <tr><td>Region</td><td><asp:DropDownList ID="regionDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="regionDropDownList_SelectedIndexChanged" /></td></tr>
        <tr><td>Zone</td><td><asp:DropDownList ID="zoneDropDownList" runat="server" /></td></tr>
        <tr><td>Importer</td><td><asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" /></td></tr>
        <tr><td>Location</td><td><asp:DropDownList ID="locationDropDownList" runat="server" /></td></tr>
        <tr><td>Distributor code</td><td><asp:TextBox ID="txtdistcode" runat="server" /></td></tr>
        <tr><td>Distributor name</td><td><asp:TextBox ID="txtdistname" runat="server" /></td></tr>
        <tr><td>Address 1</td><td><asp:TextBox ID="txtaddress1" runat="server" /></td></tr>
        <tr><td>Base (address 2)</td><td><asp:DropDownList ID="BaseDropDownList" runat="server" /></td></tr>
        <tr><td>Address 3</td><td><asp:TextBox ID="txtaddress3" runat="server" /></td></tr>
        <tr><td>Contact person</td><td><asp:TextBox ID="txtcontactperson" runat="server" /></td></tr>
        <tr><td>Email</td><td><asp:TextBox ID="txtemail" runat="server" /></td></tr>
        <tr><td>PAN card no</td><td><asp:TextBox ID="txtPanCard" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btnsave" runat="server" Text="Save" OnClick="btnsave_Click" />
</form>
</body>
</html>
