/*
 * Tests master-page behaviour through the Visitor class: the anti-XSRF check on postbacks, logging
 * off from the home page, and the switch between mobile and desktop layout driven by user agent
 * and cookie.
 */
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

namespace MaskAsk.Tests
{
    public class SiteTests
    {
        [Fact]
        public void PostBackWithAnotherTokenOrUserFailsTheAntiXsrfCheck()
        {
            var user = new Visitor();
            string home = user.Get("Default.aspx");
            // A new Visitor has no cookies. Posting another visitor's hidden fields must therefore
            // fail the token check.
            Assert.Contains("Validation of Anti-XSRF token failed.", new Visitor { Page = home }.Post("Default.aspx"));

            user.SignUp();
            // These are fields fetched before logging in. After signing up, they no longer match
            // the user, so the check fails.
            user.Page = home;
            Assert.Contains("Validation of Anti-XSRF token failed.", user.Post("Default.aspx"));
            // A second post, made from the page the failed post returned, is expected to pass.
            Assert.DoesNotContain("Anti-XSRF", user.Post("Default.aspx"));
        }

        [Fact]
        public void LogOffOnTheHomePageEndsTheLogIn()
        {
            var user = new Visitor();
            Assert.Contains(">Log in</a>", user.Get("Default.aspx"));
            user.SignUp();
            string home = user.Get("Default.aspx");
            // This captures the postback target of the Log off link; &#39; is the HTML-encoded
            // apostrophe inside the __doPostBack call.
            string logOff = Regex.Match(home, @"__doPostBack\(&#39;([^&]*)&#39;,&#39;&#39;\)"">Log off</a>").Groups[1].Value;

            // Setting __EVENTTARGET to that target makes the post act as a click on Log off.
            user.Post("Default.aspx", "__EVENTTARGET", logOff);
            Assert.Equal("/", user.Location);
            Assert.Contains(">Log in</a>", user.Get("Default.aspx"));
            user.Get("questions.aspx");
            Assert.Equal("/login.aspx", user.Location);
        }

        [Fact]
        public void PhoneGetsTheMobileLayoutUntilItSwitches()
        {
            // This user agent matches the Mobi/iPhone pattern, so without a view cookie the mobile
            // master is used.
            var phone = new Visitor("Mozilla/5.0 (iPhone; CPU iPhone OS 17_0 like Mac OS X) Mobile/15E148");
            phone.Get("Default.aspx");
            Assert.Contains("MaskAsk mobile", phone.Page);
            Assert.Contains("Mobile view", phone.Page);

            // The href is HTML-encoded, so it is decoded before it is requested. The switch route
            // sets the view cookie and redirects back to the ReturnUrl.
            phone.Get(WebUtility.HtmlDecode(Regex.Match(phone.Page, "href=\"([^\"]*)\">Switch to Desktop").Groups[1].Value));
            Assert.Equal("/Default.aspx", phone.Location);
            // The cookie now picks the desktop view, whatever the user agent says.
            phone.Get(phone.Location);
            Assert.DoesNotContain("MaskAsk mobile", phone.Page);
            Assert.Contains("Desktop view", phone.Page);
        }
    }
}
