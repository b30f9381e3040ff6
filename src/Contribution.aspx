<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="Contribution.aspx.cs" Inherits="Contribution" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Contribution</title></head>
<body>
<form id="form1" runat="server">
    <h2>Contribution</h2>
    <p>User <asp:Label ID="txtAreaCode" runat="server" /> <asp:Label ID="TxtUserName" runat="server" /></p>
    Importer <asp:DropDownList ID="impDropDownList" runat="server" AutoPostBack="true" OnSelectedIndexChanged="impDropDownList_SelectedIndexChanged" />
    <asp:Label ID="txtImporterCode" runat="server" />
    From (DD/MM/YYYY) <asp:TextBox ID="txtfromdate" runat="server" />
    To (DD/MM/YYYY) <asp:TextBox ID="txttodate" runat="server" />
    <asp:Button ID="btnShow" runat="server" Text="Show" OnClick="btnShow_Click" />
    <asp:Label ID="lblError" runat="server" />
    <asp:Label ID="lblmsg" runat="server" />
    <asp:Panel ID="Panel1" runat="server">
        <asp:Chart ID="crtClassWise" runat="server">
            <Series>
                <asp:Series Name="Series1" ChartType="Pie" />
            </Series>
        </asp:Chart>
    </asp:Panel>
</form>
</body>
</html>
