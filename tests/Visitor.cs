using System.Diagnostics;
using System.Net;
using System.Text.RegularExpressions;

namespace MaskAsk.Tests
{
    // A visitor of the running site: keeps its cookies and posts the page's hidden fields back, as a browser does.
    public class Visitor
    {
        static readonly string Url = Environment.GetEnvironmentVariable("MASKASK_URL") ?? "http://127.0.0.1:8080/";
        readonly HttpClient client;
        public string Page, Location;

        public Visitor(string userAgent = null)
        {
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false }) { BaseAddress = new Uri(Url) };
            if (userAgent != null) client.DefaultRequestHeaders.UserAgent.ParseAdd(userAgent);
        }

        public string Get(string path) => Send(new HttpRequestMessage(HttpMethod.Get, path));

        // posts the hidden fields of the page last fetched, with these name/value pairs
        public string Post(string path, params string[] fields)
        {
            var form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(Page, "type=\"hidden\" name=\"([^\"]*)\" id=\"[^\"]*\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            for (int i = 0; i < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            return Send(new HttpRequestMessage(HttpMethod.Post, path) { Content = new FormUrlEncodedContent(form) });
        }

        string Send(HttpRequestMessage request)
        {
            var response = client.Send(request);
            Location = response.Headers.Location?.ToString();
            return Page = response.Content.ReadAsStringAsync().Result;
        }

        public string Register(string username, string password, string confirm, string fname = "Ann")
        {
            Get("login.aspx");
            return Post("login.aspx", "register_fname", fname, "register_lname", "Lee", "register_username", username,
                "register_password", password, "register_confirm", confirm, "Button1", "Register");
        }

        // runs a query on the site's database
        public static string Sql(string query)
        {
            var sqlite = Process.Start(new ProcessStartInfo("sqlite3", new[] { Environment.GetEnvironmentVariable("MASKASK_DB"), query }) { RedirectStandardOutput = true });
            string output = sqlite.StandardOutput.ReadToEnd().Trim();
            sqlite.WaitForExit();
            return output;
        }
    }
}
