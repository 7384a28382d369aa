// Drives the running site (SITE_URL, set by run.sh) as a browser does: cookies, redirects,
// the server form's fields with __VIEWSTATE and __EVENTVALIDATION, plain forms, file uploads.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ralvenia.Tests
{
    /// <summary>
    /// Holds one response as it was received: the address it ended on after any redirects, its
    /// status, its raw HTML and the parsed document. Only Browser.Send fills it, so every field is
    /// set on any Page a Browser returns.
    /// </summary>
    public class Page
    {
        public Uri Url;
        public HttpStatusCode Status;
        public string Html;
        public IHtmlDocument Doc;
        /// <summary>
        /// When the parsed document has no body, this returns an empty string rather than throwing.
        /// </summary>
        public string Text => Doc.Body?.TextContent ?? "";

        /// <summary>The posted name of the control with this id (in a content page ctl00$ContentPlaceHolder1$id).</summary>
        public string Name(string id) => Doc.QuerySelector($"[name='{id}'], [name$='${id}']").GetAttribute("name");
    }

    /// <summary>
    /// Each instance has its own cookie jar, so each Browser is a separate session. A login made in
    /// one Browser never carries over to another, and a new Browser() is anonymous.
    /// </summary>
    public class Browser
    {
        /// <summary>
        /// Read once when the type is first used. Every relative URL passed to Get, PostForm,
        /// PostFiles and form actions resolves against it. When the variable is unset, a fixed
        /// local address is used instead.
        /// </summary>
        public static readonly Uri Root = new Uri(Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080/");
        readonly HttpClient _http;

        public Browser()
        {
            // The cookie container keeps the session cookie set at login for all later requests.
            // Because redirects are followed, a redirect ends on its target page, and Send records
            // that target in Page.Url, which the role tests compare.
            var handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = true };
            // The long timeout covers pages that take a while to answer. A request slower than
            // this fails the test with an exception instead of returning a Page.
            _http = new HttpClient(handler) { BaseAddress = Root, Timeout = TimeSpan.FromMinutes(3) };
        }

        public Page Get(string url) => Send(new HttpRequestMessage(HttpMethod.Get, url));

        /// <summary>Posts a plain HTML form's fields to url.</summary>
        public Page PostForm(string url, params (string Name, string Value)[] fields)
        {
            // Fields are encoded in the order given. A name given twice is sent as two pairs;
            // nothing is merged.
            var content = new FormUrlEncodedContent(fields.Select(f => new KeyValuePair<string, string>(f.Name, f.Value)));
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
        }

        /// <summary>Posts files as (field, file name, bytes) to url, as a script's FormData does.</summary>
        public Page PostFiles(string url, params (string Name, string FileName, byte[] Data)[] files)
        {
            var content = new MultipartFormDataContent();
            // Each file becomes its own part, named by the field and carrying the file name.
            // ByteArrayContent sets no content type on the part.
            foreach (var f in files) content.Add(new ByteArrayContent(f.Data), f.Name, f.FileName);
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
        }

        /// <summary>A browser that opened Home and logged in there through the login box.</summary>
        public static Browser LoggedIn(string user, string password)
        {
            // Home is opened first, as a visitor would, and the login post then goes out on the
            // same cookie jar. The returned Browser keeps whatever session that login set.
            var browser = new Browser();
            browser.Get("module/Home.aspx");
            browser.LogIn(user, password);
            return browser;
        }

        /// <summary>Logs in through the login box's form.</summary>
        public Page LogIn(string user, string password) =>
            PostForm("module/ProcessLogin.aspx", ("txtUsername", user), ("txtPassword", password));

        /// <summary>Clicks the submit button named button (null: none) of the page's server form,
        /// with its current fields changed by fields, and files as (field, file name, bytes).</summary>
        public Page Submit(Page page, string button, (string Name, string Value)[] fields = null,
            (string Name, string FileName, byte[] Data)[] files = null)
        {
            // ServerForm fails the test at once when the page has no form carrying __VIEWSTATE.
            var form = ServerForm(page);
            var values = FormValues(form);
            // FormValues drops every submit input, so only the clicked button is added, as a
            // browser sends only the button that was pressed. A name not found in the form is
            // still sent, with an empty value.
            if (button != null) values.Add((button, form.QuerySelector($"[name='{button}']")?.GetAttribute("value") ?? ""));
            return Post(page, form, values, fields, files);
        }

        /// <summary>Posts back as a LinkButton's or an AutoPostBack control's __doPostBack does.</summary>
        public Page PostBack(Page page, string eventTarget, string eventArgument = "", (string Name, string Value)[] fields = null)
        {
            var form = ServerForm(page);
            // Any hidden __EVENTTARGET and __EVENTARGUMENT fields already in the form are removed
            // first, so each name goes out once with the new values.
            var values = FormValues(form).Where(v => v.Name != "__EVENTTARGET" && v.Name != "__EVENTARGUMENT").ToList();
            values.Add(("__EVENTTARGET", eventTarget));
            values.Add(("__EVENTARGUMENT", eventArgument));
            return Post(page, form, values, fields, null);
        }

        Page Post(Page page, IHtmlFormElement form, List<(string Name, string Value)> values,
            (string Name, string Value)[] fields, (string Name, string FileName, byte[] Data)[] files)
        {
            // Each override removes every current value with its name and appends the new one at
            // the end. A repeated name, such as several checked checkboxes, therefore collapses to
            // the single given value.
            foreach (var f in fields ?? Array.Empty<(string, string)>())
            {
                values.RemoveAll(v => v.Name == f.Name);
                values.Add(f);
            }
            // The action is resolved against the page's final URL. When the form has no action,
            // the empty relative URI resolves to that same URL, so the form posts back to its own
            // page.
            var url = new Uri(page.Url, form.GetAttribute("action") ?? "");
            HttpContent content;
            // Without files the form goes url-encoded. With files, every ordinary field is sent as
            // its own string part ahead of the file parts, as a browser does for a multipart form.
            if (files == null)
            {
                content = new FormUrlEncodedContent(values.Select(v => new KeyValuePair<string, string>(v.Name, v.Value)));
            }
            else
            {
                var multipart = new MultipartFormDataContent();
                foreach (var v in values) multipart.Add(new StringContent(v.Value), v.Name);
                foreach (var f in files) multipart.Add(new ByteArrayContent(f.Data), f.Name, f.FileName);
                content = multipart;
            }
            return Send(new HttpRequestMessage(HttpMethod.Post, url) { Content = content });
        }

        static IHtmlFormElement ServerForm(Page page)
        {
            // This takes the first form holding a __VIEWSTATE field, which is the server form. Any
            // plain forms on the page are passed over.
            var form = page.Doc.Forms.FirstOrDefault(f => f.QuerySelector("[name='__VIEWSTATE']") != null);
            Assert.True(form != null, "no server form on " + page.Url);
            return form;
        }

        static List<(string Name, string Value)> FormValues(IHtmlFormElement form)
        {
            var values = new List<(string, string)>();
            foreach (var e in form.Elements)
            {
                string name = e.GetAttribute("name");
                // Controls with no name, or with a disabled attribute, are left out, as browsers
                // leave them out.
                if (string.IsNullOrEmpty(name) || e.HasAttribute("disabled")) continue;
                switch (e)
                {
                    case IHtmlInputElement input:
                        // An input with no type attribute counts as text; the comparison ignores
                        // case.
                        string type = (input.GetAttribute("type") ?? "text").ToLowerInvariant();
                        if (type == "submit" || type == "button" || type == "image" || type == "file") continue;
                        // Only boxes marked checked in the served HTML are sent. To change that
                        // state, pass the value in Submit's fields.
                        if ((type == "checkbox" || type == "radio") && !input.HasAttribute("checked")) continue;
                        // A checked checkbox that has no value attribute posts "on", as browsers
                        // send it.
                        values.Add((name, input.GetAttribute("value") ?? (type == "checkbox" ? "on" : "")));
                        break;
                    case IHtmlTextAreaElement area:
                        values.Add((name, area.TextContent));
                        break;
                    case IHtmlSelectElement select:
                        // This takes the first option marked selected, or else the first option. A
                        // select with no options sends nothing, and a multiple select sends only
                        // one value.
                        var option = select.Options.FirstOrDefault(o => o.HasAttribute("selected")) ?? select.Options.FirstOrDefault();
                        // Without a value attribute, the option's text is posted, as browsers post
                        // it.
                        if (option != null) values.Add((name, option.GetAttribute("value") ?? option.TextContent));
                        break;
                }
            }
            return values;
        }

        Page Send(HttpRequestMessage request)
        {
            // This blocks on the async calls. A non-success status does not throw; it is returned
            // in Page.Status so tests can assert 404 or 403. The response is disposed after its
            // body is read.
            using var response = _http.SendAsync(request).GetAwaiter().GetResult();
            string html = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            // After redirects, HttpClient updates the request message's URI to the final address,
            // so Url is where the browser ended up.
            return new Page
            {
                Url = response.RequestMessage.RequestUri,
                Status = response.StatusCode,
                Html = html,
                Doc = new HtmlParser().ParseDocument(html),
            };
        }
    }
}
