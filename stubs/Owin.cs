// Stand-in for OWIN's sign-in (Microsoft.Owin), which NuGet does not serve here: SignOut ends this
// visitor's sign-in, the session that holds the log-in and the forms ticket.
using System.Web;
using System.Web.Security;

namespace Microsoft.Owin
{
    public class OwinContext
    {
        public OwinContext(HttpContext context)
        {
            Authentication = new AuthenticationManager(context);
        }

        public AuthenticationManager Authentication { get; private set; }
    }

    public class AuthenticationManager
    {
        private readonly HttpContext context;

        public AuthenticationManager(HttpContext context)
        {
            this.context = context;
        }

        public void SignOut()
        {
            context.Session.Abandon();
            FormsAuthentication.SignOut();
        }
    }
}

namespace System.Web
{
    public static class HttpContextExtensions
    {
        public static Microsoft.Owin.OwinContext GetOwinContext(this HttpContext context)
        {
            return new Microsoft.Owin.OwinContext(context);
        }
    }
}
