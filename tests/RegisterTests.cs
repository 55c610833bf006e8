/*
 * Registers through the log-in page and checks both the stored acount row and the page's error
 * messages.
 */
using Xunit;

namespace MaskAsk.Tests
{
    public class RegisterTests
    {
        [Fact]
        public void RegisterAddsTheAcountOrSaysWhatIsWrong()
        {
            var visitor = new Visitor();
            string username = "reg" + Guid.NewGuid().ToString("N");

            visitor.Register(username, "secret", "secret");
            Assert.Equal("/login.aspx", visitor.Location);
            // The stored password must differ from the typed one.
            Assert.Equal("1", Visitor.Sql($"select count(*) from acount where username='{username}' and password<>'secret'"));

            Assert.Contains("All fields are reqiured", visitor.Register(username + "x", "secret", "secret", fname: ""));
            Assert.Contains("Passwords don't match !", visitor.Register(username + "y", "secret", "other"));
            // In LIKE, '_' matches exactly one character, so this covers both the 'x' and 'y'
            // names. A count of 0 means neither refused form added a row.
            Assert.Equal("0", Visitor.Sql($"select count(*) from acount where username like '{username}_'"));
        }
    }
}
