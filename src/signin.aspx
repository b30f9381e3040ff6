<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="signin.aspx.cs" Inherits="signin" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
<form id="form1" runat="server">
    <asp:Panel ID="pnlSignIn" runat="server">
        <h2>Sign in</h2>
        User ID <asp:TextBox ID="txtUserId" runat="server" />
        Password <asp:TextBox ID="txtPassword" runat="server" TextMode="Password" />
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" OnClick="btnSignIn_Click" />
        <asp:Label ID="lblMessage" runat="server" ForeColor="Red" />
    </asp:Panel>
    <asp:Panel ID="pnlMenu" runat="server" Visible="false">
        <h2>Menu</h2>
        <p>Signed in as <asp:Label ID="lblUser" runat="server" /></p>
        <ul>
            <li><a href="importer_list.aspx">Importer list</a></li>
            <li><a href="rtl_list.aspx">Retailer list</a></li>
            <li><a href="distopen.aspx">Open distributor</a></li>
            <li><a href="RTLopen.aspx">Open retailer</a></li>
            <li><a href="SSTI.aspx">SS transfer in</a></li>
            <li><a href="SSTO.aspx">SS transfer out</a></li>
            <li><a href="DistTO.aspx">Distributor transfer out</a></li>
            <li><a href="AdjusmentImptoDist.aspx">Adjust importer transfer</a></li>
            <li><a href="sales_report.aspx">Sales report</a></li>
            <li><a href="Stock_Report.aspx">Stock report</a></li>
            <li><a href="ClassWiseRpt.aspx">Class-wise report</a></li>
            <li><a href="srwiserpt.aspx">SR-wise report</a></li>
            <li><a href="Contribution.aspx">Contribution</a></li>
            <li><a href="Summary_ImpWise.aspx">Importer-wise sales summary</a></li>
            <li><a href="SummarySR.aspx">SR-wise sales</a></li>
            <li><a href="Summary_SRWise.aspx">SR-wise sales summary</a></li>
            <li><a href="Summary_DistWiseSales.aspx">Distributor-wise sales summary</a></li>
        </ul>
    </asp:Panel>
</form>
<asp:PlaceHolder ID="phPrintBill" runat="server" Visible="false">
    <form method="get" action="PrintBill.aspx">
        Print bill, transfer no <input type="text" name="TrnNo" /> <input type="submit" value="Print" />
    </form>
</asp:PlaceHolder>
</body>
</html>
