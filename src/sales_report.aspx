<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="sales_report.aspx.cs" Inherits="sales_report" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sales report</title></head>
<body>
<form id="form1" runat="server">
    <asp:ScriptManager runat="server" />
    <h2>Sales report</h2>
    <asp:UpdatePanel ID="Upnl" runat="server">
        <Triggers>
            <asp:PostBackTrigger ControlID="btnExport" />
        </Triggers>
        <ContentTemplate>
            Area <asp:Label ID="txtAreaCode" runat="server" />
            <asp:Label ID="lblError" runat="server" />
            <br />
            Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
            From (DD/MM/YYYY) <asp:TextBox ID="txtfromdate" runat="server" />
            To (DD/MM/YYYY) <asp:TextBox ID="txttodate" runat="server" />
            <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
            <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
            <br />
            <asp:Label ID="lblmsg" runat="server" />
            <asp:Panel ID="Panel1" runat="server">
                <asp:GridView ID="GridView1" runat="server" />
                <asp:Label ID="txttotalqty" runat="server" Text="Total quantity" />
                <asp:Label ID="lbltotalqty" runat="server" />
                <asp:Label ID="Label9" runat="server" />
                <asp:Label ID="txttotalvalue" runat="server" Text="Total value" />
                <asp:Label ID="lbltotalvalue" runat="server" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</form>
</body>
</html>
