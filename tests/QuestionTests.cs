/*
 * Drives the running site through Visitor objects to test logging in, asking an owner questions,
 * and replying to them. Each test signs up fresh users with unique names, because all runs share
 * one database. The tests check results in two places: in the HTML pages that come back, and with
 * direct queries through Visitor.Sql.
 */
using Xunit;

namespace MaskAsk.Tests
{
    public class QuestionTests
    {
        [Fact]
        public void LogInOpensTheInboxWithTheUsersLink()
        {
            var user = new Visitor();
            // A Guid in the name keeps this account from clashing with accounts that earlier runs
            // left in the database.
            string username = "login" + Guid.NewGuid().ToString("N");
            user.Register(username, "secret", "secret");

            // A failed log-in shows the page again with an error and does not redirect, so there
            // is no Location header.
            Assert.Contains("Wrong username or password", user.LogIn(username, "wrong"));
            Assert.Null(user.Location);

            user.LogIn(username, "secret");
            Assert.Equal("/questions.aspx", user.Location);
            string id = Visitor.Sql($"select id from acount where username='{username}'");
            // The inbox shows the owner's own ask link, which carries their acount id.
            Assert.Contains("writeQuestion.aspx?id=" + id, user.Get("questions.aspx"));
            Assert.Contains("No questions yet", user.Page);
        }

        [Fact]
        public void AskedQuestionsReachTheOwnersInbox()
        {
            var owner = new Visitor();
            string id = owner.SignUp();
            var asker = new Visitor();
            var other = new Visitor();
            asker.Ask(id, "first question");
            asker.Ask(id, "second question");
            other.Ask(id, "third question");

            // sqlite3 joins the columns with '|'. Three unanswered questions (reply=0) come from
            // two askers, because the asker's two posts share one anon_user through its cookies.
            // All three are dated today in local time.
            Assert.Equal("3|2|3", Visitor.Sql($"select count(*), count(distinct anon_user), sum(date(questionDate) = date('now', 'localtime')) from Questions where userId={id} and reply=0"));
            owner.Get("questions.aspx");
            Assert.Contains("<p>first question</p>", owner.Page);
            Assert.Contains("<p>second question</p>", owner.Page);
            Assert.Contains("<p>third question</p>", owner.Page);
            Assert.DoesNotContain("No questions yet", owner.Page);
            Assert.Contains("No Answers yet", asker.Get("writeQuestion.aspx?id=" + id));
            Assert.Contains("No Answers yet", other.Get("writeQuestion.aspx?id=" + id));
        }

        [Fact]
        public void ReplyMovesTheQuestionAndShowsOnlyToItsAsker()
        {
            var owner = new Visitor();
            string id = owner.SignUp();
            var asker = new Visitor();
            var other = new Visitor();
            asker.Ask(id, "why?");
            other.Ask(id, "how?");
            string question = Visitor.Sql($"select id from Questions where userId={id} and question='why?'");

            owner.Get("questions.aspx");
            // This fills the reply box named after the question's id and presses that question's
            // reply button.
            owner.Post("questions.aspx", "reply_" + question, "because", "btn_reply_" + question, ">>reply");
            // Once answered, the question loses its reply button and is listed as a
            // question/answer pair. The unanswered one stays as before.
            Assert.DoesNotContain("btn_reply_" + question, owner.Page);
            Assert.Contains("<li>question: why?</li><li>answer: because</li>", owner.Page);
            Assert.Contains("<p>how?</p>", owner.Page);

            // Only the visitor who asked sees the answer. Another asker on the same page still
            // sees none.
            Assert.Contains("reply >> :because", asker.Get("writeQuestion.aspx?id=" + id));
            Assert.Contains("No Answers yet", other.Get("writeQuestion.aspx?id=" + id));
        }

        [Fact]
        public void PagesSendToLoginAndAskForAQuestion()
        {
            var visitor = new Visitor();
            // Without a log-in, both the inbox and the ask page without an id send the visitor to
            // the log-in page.
            visitor.Get("questions.aspx");
            Assert.Equal("/login.aspx", visitor.Location);
            visitor.Get("writeQuestion.aspx");
            Assert.Equal("/login.aspx", visitor.Location);

            var owner = new Visitor();
            string id = owner.SignUp();
            owner.Get("writeQuestion.aspx?id=" + id);
            // The test expects a signed-in owner who opens their own ask page to be redirected to
            // log-in as well.
            Assert.Equal("/login.aspx", owner.Location);

            // An empty question is refused with a red validation message.
            Assert.Contains("style=\"color:Red;\">Write a question first", visitor.Ask(id, ""));
        }
    }
}
