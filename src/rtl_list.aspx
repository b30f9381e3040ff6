<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="rtl_list.aspx.cs" Inherits="rtl_list" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Retailer list</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h2>Retailer list</h2>
    <asp:UpdatePanel ID="Upnl" runat="server">
        <ContentTemplate>
            <asp:Label ID="Label2" runat="server" Text="Importer" />
            <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
            <asp:Label ID="Label11" runat="server" Text="Distributor" />
            <asp:DropDownList ID="DistDropDownList" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" OnClick="btnSearch_Click" />
            <asp:Label ID="lblError" runat="server" />
            <asp:Panel ID="Panel1" runat="server">
                <table border="1">
                    <tr><th>Code</th><th>Distributor</th><th>Name</th><th>Address 1</th><th>Address 2</th><th>Address 3</th><th>Contact person</th><th>Contact number</th><th>Email</th><th>Region</th><th>Zone</th></tr>
                    <asp:Repeater ID="rpt1" runat="server">
                        <ItemTemplate>
                            <tr>
                                <td><%# Eval("retl_code") %></td>
                                <td><%# Eval("dist_name") %></td>
                                <td><%# Eval("retl_name") %></td>
                                <td><%# Eval("addr1") %></td>
                                <td><%# Eval("addr2") %></td>
                                <td><%# Eval("addr3") %></td>
                                <td><%# Eval("contact_person") %></td>
                                <td><%# Eval("contact_number") %></td>
                                <td><%# Eval("email") %></td>
                                <td><%# Eval("rgn_name") %></td>
                                <td><%# Eval("zone_name") %></td>
                            </tr>
                        </ItemTemplate>
                    </asp:Repeater>
                </table>
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</form>
</body>
</html>
