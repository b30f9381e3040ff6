/*
 * Drives the site's sign-in gate through SiteClient. It checks that a request without a session is
 * redirected, that a wrong password leaves no signed-in session, and that the sample admin reaches
 * the menu and the importer list.
 */
using System.Net;
using Xunit;

namespace RindsWeb.Tests
{
    public class SignInTests
    {
        [Fact]
        public void PageWithoutSessionRedirectsToSignIn()
        {
            WebPage page = new SiteClient().Get("importer_list.aspx");
            Assert.Equal(HttpStatusCode.Found, page.Status);
            Assert.Contains("signin.aspx", page.Location);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            var client = new SiteClient();
            WebPage page = client.Get("signin.aspx");
            // Posting back the fetched page sends its hidden fields with the typed credentials,
            // and the button's name makes the server treat the post as a click.
            page = client.Post(page, ("txtUserId", "admin"), ("txtPassword", "wrong"), ("btnSignIn", "Sign in"));
            Assert.Equal("Invalid user id or password", page.Text("lblMessage"));
            Assert.DoesNotContain("Menu", page.Html);
            // The same client keeps its cookies, so a redirect here shows that the refused post
            // left no signed-in session.
            Assert.Equal(HttpStatusCode.Found, client.Get("importer_list.aspx").Status);
        }

        [Fact]
        public void AdminSignsInAndSeesTheMenu()
        {
            WebPage page = SiteClient.SignIn().Get("");
            Assert.Contains("href=\"sales_report.aspx\"", page.Html);
            Assert.Contains("action=\"PrintBill.aspx\"", page.Html);
        }

        [Fact]
        public void ImporterListShowsImportersWithRegionAndZone()
        {
            WebPage page = SiteClient.SignIn().Get("importer_list.aspx");
            Assert.Equal(HttpStatusCode.OK, page.Status);
            Assert.Matches("(?s)Alpha Imports.*Dhaka Region.*Dhaka North", page.Html);
            Assert.Matches("(?s)Beta Traders.*Chattogram Region.*Chattogram City", page.Html);
        }
    }
}
