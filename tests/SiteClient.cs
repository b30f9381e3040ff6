/*
 * Drives the running site the way a browser would, without using one. SiteClient sends every
 * request through one HttpClient, whose cookie container carries the session from call to call and
 * which leaves redirects unfollowed so tests can inspect them. Each answer becomes a WebPage,
 * whose regex readers pull element text, list options and the postable form fields out of the
 * returned HTML. Post rebuilds a submission from an earlier page's Fields plus overrides, so a
 * page must be fetched before it can be posted back; Call and Answer post JSON to a page's web
 * methods instead. Test parallelization is turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Script.Serialization;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RindsWeb.Tests
{
    /// <summary>A page as the site answered it.</summary>
    public class WebPage
    {
        public HttpStatusCode Status;
        /// <summary>
        /// The absolute address the request went to; Post resolves the form's action against it.
        /// </summary>
        public Uri Url;
        /// <summary>
        /// Null when the answer has no Location header, so it is set on redirects such as a 302.
        /// </summary>
        public string Location;
        public string ContentType;
        /// <summary>
        /// All values of the header joined with ";", or null when the header is absent.
        /// </summary>
        public string Disposition;
        /// <summary>
        /// The body as text whatever its type, including the JSON that web method calls return.
        /// </summary>
        public string Html;

        /// <summary>The decoded text of the element with this id (a Label's span, say).</summary>
        public string Text(string id)
        {
            // The id must follow whitespace inside the opening tag and match exactly, and the
            // closing tag must repeat the opening tag's name through the backreference; the lazy
            // match stops at the first such closing tag.
            Match m = Regex.Match(Html, "<(\\w+)[^>]*\\sid=\"" + Regex.Escape(id) + "\"[^>]*>(.*?)</\\1>", RegexOptions.Singleline);
            // Inner tags are stripped before decoding: <span id="x"><b>A &amp; B</b></span> gives
            // "A & B". A page without the element gives null rather than "", which is how tests
            // assert that an element is absent.
            return m.Success ? HttpUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, "<[^>]*>", "")).Trim() : null;
        }

        /// <summary>The option values of the list with this name.</summary>
        public List<string> Options(string name)
        {
            // When no list of that name exists the match fails, Groups[1] is empty, and the result
            // is an empty list instead of an exception.
            Match m = Regex.Match(Html, "<select[^>]*name=\"" + Regex.Escape(name) + "\"[^>]*>(.*?)</select>", RegexOptions.Singleline);
            return Regex.Matches(m.Groups[1].Value, "<option[^>]*value=\"([^\"]*)\"").Cast<Match>()
                .Select(o => HttpUtility.HtmlDecode(o.Groups[1].Value)).ToList();
        }

        /// <summary>The form's fields as a browser would post them: inputs, checked boxes, each list's selection.</summary>
        public Dictionary<string, string> Fields()
        {
            var fields = new Dictionary<string, string>();
            // Only the first form whose method is post, in any case, is read; a page without one
            // is scanned whole.
            Match form = Regex.Match(Html, "<form[^>]*method=\"post\"[^>]*>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            string html = form.Success ? form.Groups[1].Value : Html;
            foreach (Match input in Regex.Matches(html, "<input[^>]*>"))
            {
                var a = Attributes(input.Value);
                string type = a.ContainsKey("type") ? a["type"] : "text";
                // Nameless, disabled and button-like inputs are left out, because a browser sends
                // a button only when it is clicked; callers add the clicked button through Post.
                if (!a.ContainsKey("name") || a.ContainsKey("disabled") || type == "submit" || type == "button" || type == "image") continue;
                if ((type == "checkbox" || type == "radio") && !a.ContainsKey("checked")) continue;
                // A later input of the same name overwrites an earlier one. A checked box without
                // a value posts "on", as browsers do.
                fields[a["name"]] = a.ContainsKey("value") ? a["value"] : (type == "checkbox" ? "on" : "");
            }
            foreach (Match select in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                var a = Attributes(select.Groups[1].Value);
                if (!a.ContainsKey("name") || a.ContainsKey("disabled")) continue;
                var options = Regex.Matches(select.Groups[2].Value, "<option[^>]*>").Cast<Match>().Select(o => Attributes(o.Value)).ToList();
                // A list posts its first option marked selected, otherwise its first option, and a
                // list with no options posts nothing.
                var chosen = options.FirstOrDefault(o => o.ContainsKey("selected")) ?? options.FirstOrDefault();
                if (chosen != null) fields[a["name"]] = chosen.ContainsKey("value") ? chosen["value"] : "";
            }
            foreach (Match area in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                var a = Attributes(area.Groups[1].Value);
                // The line break right after <textarea> is dropped, as HTML parsing drops it.
                if (a.ContainsKey("name")) fields[a["name"]] = HttpUtility.HtmlDecode(area.Groups[2].Value).TrimStart('\r', '\n');
            }
            return fields;
        }

        /// <summary>
        /// Maps lowercased attribute names to their decoded double-quoted values; a bare attribute
        /// such as checked maps to "", so a ContainsKey test finds it.
        /// </summary>
        private static Dictionary<string, string> Attributes(string tag)
        {
            var a = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(tag, "([\\w:-]+)(?:\\s*=\\s*\"([^\"]*)\")?"))
            {
                // Skips the tag name: the word that starts the string or follows '<'. For <input
                // type="text" checked> this leaves type="text" and checked="".
                if (m.Index == 0 || tag[m.Index - 1] == '<') continue;
                a[m.Groups[1].Value.ToLowerInvariant()] = HttpUtility.HtmlDecode(m.Groups[2].Value);
            }
            return a;
        }
    }

    /// <summary>A browser session against the running site (SITE_URL, default http://127.0.0.1:8080/).</summary>
    public class SiteClient
    {
        /// <summary>
        /// Read once per test run, from SITE_URL when that variable is set.
        /// </summary>
        public static readonly Uri BaseUrl = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
        private readonly HttpClient http;

        public SiteClient()
        {
            // Each client gets its own cookie container, so each SiteClient is a separate session;
            // with redirects off, a 302 and its Location reach the test.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            http = new HttpClient(handler) { BaseAddress = BaseUrl, Timeout = TimeSpan.FromMinutes(3) };
        }

        /// <summary>A client signed in as the given sample user.</summary>
        public static SiteClient SignIn(string userId = "admin", string password = "admin123")
        {
            var client = new SiteClient();
            WebPage page = client.Get("signin.aspx");
            page = client.Post(page, ("txtUserId", userId), ("txtPassword", password), ("btnSignIn", "Sign in"));
            // A failed sign-in fails the calling test here, before any page under test is touched.
            Assert.Contains("Menu", page.Html);
            return client;
        }

        public WebPage Get(string path)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, path));
        }

        /// <summary>Posts the page's form back with its fields, the given ones set: a button's name
        /// for a click, ("__EVENTTARGET", list name) with the list's new value for an AutoPostBack.</summary>
        public WebPage Post(WebPage page, params (string name, string value)[] set)
        {
            // The overrides are applied on top of the page's own fields, so a named field replaces
            // the value the page showed.
            var fields = page.Fields();
            foreach (var f in set) fields[f.name] = f.value;
            Match action = Regex.Match(page.Html, "<form[^>]*method=\"post\"[^>]*action=\"([^\"]*)\"", RegexOptions.IgnoreCase);
            // With no action attribute the group is empty, and the post resolves to the page's own
            // address.
            var url = new Uri(page.Url, HttpUtility.HtmlDecode(action.Groups[1].Value));
            var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(fields) };
            return Send(request);
        }

        /// <summary>Chooses a value in an AutoPostBack list, as a browser's change of the list posts it back.</summary>
        public WebPage Pick(WebPage page, string list, string value)
        {
            // __EVENTTARGET is the WebForms postback field that names the control raising the
            // event; setting it with the list's new value does what an AutoPostBack list's script
            // does.
            return Post(page, ("__EVENTTARGET", list), (list, value));
        }

        /// <summary>Calls a page's web method as the PageMethods proxy does; returns its "d".</summary>
        public object Call(string path, string method, object args)
        {
            WebPage answer = Answer(path, method, args);
            Assert.Equal(HttpStatusCode.OK, answer.Status);
            // ASP.NET wraps a web method's result in an object under "d". JavaScriptSerializer
            // turns JSON objects into Dictionary<string, object> and arrays into object[]. The
            // status is asserted first, so a refused call fails here and not in the cast.
            return ((Dictionary<string, object>)new JavaScriptSerializer().DeserializeObject(answer.Html))["d"];
        }

        /// <summary>The site's whole answer to a web method call, refusals included.</summary>
        public WebPage Answer(string path, string method, object args)
        {
            // The method name is appended to the page path, and the arguments travel as a JSON
            // body, the same shape the PageMethods proxy posts.
            var request = new HttpRequestMessage(HttpMethod.Post, path + "/" + method)
            {
                Content = new StringContent(new JavaScriptSerializer().Serialize(args), Encoding.UTF8, "application/json")
            };
            return Send(request);
        }

        private WebPage Send(HttpRequestMessage request)
        {
            // Blocks on .Result, so every call is synchronous and a stalled server waits out the
            // three-minute timeout.
            HttpResponseMessage response = http.SendAsync(request).Result;
            var content = response.Content;
            // A relative request address is resolved against BaseUrl, as the client's BaseAddress
            // resolved it when sending.
            return new WebPage
            {
                Status = response.StatusCode,
                Url = request.RequestUri.IsAbsoluteUri ? request.RequestUri : new Uri(BaseUrl, request.RequestUri),
                Location = response.Headers.Location == null ? null : response.Headers.Location.ToString(),
                ContentType = content.Headers.ContentType == null ? null : content.Headers.ContentType.MediaType,
                Disposition = content.Headers.TryGetValues("Content-Disposition", out var disposition) ? string.Join(";", disposition) : null,
                Html = content.ReadAsStringAsync().Result
            };
        }
    }
}
