// Stand-in for Microsoft.AspNet.FriendlyUrls, which NuGet does not serve here: the mobile view and
// the route that switches it. Only what the site calls.
using System;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Routing;
using System.Web.UI;
using Microsoft.AspNet.FriendlyUrls.Resolvers;

namespace Microsoft.AspNet.FriendlyUrls
{
    public static class RouteCollectionExtensions
    {
        public static void EnableFriendlyUrls(this RouteCollection routes)
        {
            routes.Add("AspNet.FriendlyUrls.SwitchView", new Route("__FriendlyUrls_SwitchView/{newView}",
                new RouteValueDictionary { { "useFriendlyUrls", true } }, new SwitchViewHandler()));
        }
    }

    // records the visitor's choice of view and goes back to the page the switch was made on
    public class SwitchViewHandler : IRouteHandler, IHttpHandler
    {
        public IHttpHandler GetHttpHandler(RequestContext requestContext)
        {
            return this;
        }

        public bool IsReusable
        {
            get { return true; }
        }

        public void ProcessRequest(HttpContext context)
        {
            context.Response.Cookies.Set(new HttpCookie(WebFormsFriendlyUrlResolver.ViewCookie,
                (string)context.Request.RequestContext.RouteData.Values["newView"]));
            context.Response.Redirect(context.Request.QueryString["ReturnUrl"] ?? "~/");
        }
    }

    // shows a page whose master is ~/Site.Master with ~/Site.Mobile.Master in mobile view
    public class MobileViewModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.PreRequestHandlerExecute += (sender, e) =>
            {
                var page = application.Context.Handler as Page;
                if (page != null && WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(application.Context)))
                {
                    page.PreInit += (s, a) =>
                    {
                        if (String.Equals(VirtualPathUtility.ToAppRelative(page.MasterPageFile), "~/Site.Master", StringComparison.OrdinalIgnoreCase))
                        {
                            page.MasterPageFile = "~/Site.Mobile.Master";
                        }
                    };
                }
            };
        }

        public void Dispose()
        {
        }
    }
}

namespace Microsoft.AspNet.FriendlyUrls.Resolvers
{
    public static class WebFormsFriendlyUrlResolver
    {
        internal const string ViewCookie = "FriendlyUrls.View";

        // the visitor's switch first, else a phone's browser by its user agent
        public static bool IsMobileView(HttpContextBase httpContext)
        {
            HttpCookie view = httpContext.Request.Cookies[ViewCookie];
            if (view != null)
            {
                return view.Value == "Mobile";
            }
            return Regex.IsMatch(httpContext.Request.UserAgent ?? "", "Mobi|Android|iPhone");
        }
    }
}
