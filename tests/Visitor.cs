/*
 * Acts as one browser session against the site that MASKASK_URL points to. Every request goes
 * through Send, which records the response body in Page and any redirect target in Location. Post
 * builds its form from the hidden fields of the last Page, so a Get of the same page must come
 * first; the helpers below keep this order. Sql reads the database directly through the sqlite3
 * command-line tool, so tests can check stored rows.
 */
using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace MaskAsk.Tests
{
    // A visitor of the running site: keeps its cookies and posts the page's hidden fields back, as a browser does.
    public class Visitor
    {
        /// <summary>
        /// If MASKASK_URL is not set, requests go to a local server on port 8080.
        /// </summary>
        static readonly string Url = Environment.GetEnvironmentVariable("MASKASK_URL") ?? "http://127.0.0.1:8080/";
        readonly HttpClient client;
        /// <summary>
        /// Send overwrites both on every request. Location is null when the response has no
        /// Location header.
        /// </summary>
        public string Page, Location;

        public Visitor(string userAgent = null)
        {
            // Redirects are not followed, so tests can read Location themselves. The handler keeps
            // cookies between requests, which holds the log-in and the per-visitor identity.
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
            if (userAgent != null) client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        }

        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

        // posts the hidden fields of the page last fetched, with these name/value pairs
        public string Post(string path, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            // The pattern matches hidden inputs only when their attributes come in the order type,
            // name, id, value. Values are HTML-decoded before they are posted back.
            foreach (Match m in Regex.Matches(Page, "type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            // Arguments come in name/value pairs and override any hidden field of the same name;
            // an odd count reads past the end of the array and throws.
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(form) });
        }

        string Send(HttpRequestMessage request)
        {
            var response = client.Send(request);
            Location = response.Headers.Location?.ToString();
            // The body is read synchronously, so each call returns only after the full page has
            // arrived.
            return Page = response.Content.ReadAsStringAsync().Result;
        }

        public string Register(string username, string password, string confirm, string fname = "Ann")
        {
            // Fetching the page first supplies the view state and token fields that the post
            // carries back.
            Get("login.aspx");
            return Post("login.aspx", "register_fname", fname, "register_lname", "Lee", "register_username", username,
                "register_password", password, "register_confirm", confirm, "Button1", "Register");
        }

        public string LogIn(string username, string password)
        {
            Get("login.aspx");
            return Post("login.aspx", "login_username", username, "login_password", password, "Button2", "Log in");
        }

        // registers and logs in a new user; returns their id
        public string SignUp()
        {
            string username = "user" + Guid.NewGuid().ToString("N");
            Register(username, "secret", "secret");
            LogIn(username, "secret");
            // Returns the new user's id as sqlite3 prints it, or an empty string if no row
            // matched.
            return Sql($"select id from acount where username='{username}'");
        }

        public string Ask(string id, string question)
        {
            Get("writeQuestion.aspx?id=" + id);
            // Setting __EVENTTARGET to the send link's id posts the form as a click on that link.
            return Post("writeQuestion.aspx?id=" + id, "text_question", question, "__EVENTTARGET", "link_send_ques");
        }

        // runs a query on the site's database
        public static string Sql(string query)
        {
            // MASKASK_DB gives the database path. Several columns come back joined by '|' and
            // several rows one per line, with the output trimmed.
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", new[] { Environment.GetEnvironmentVariable("MASKASK_DB"), query }) { RedirectStandardOutput = true });
            string output = sqlite.StandardOutput.ReadToEnd().Trim();
            sqlite.WaitForExit();
            return output;
        }
    }
}
