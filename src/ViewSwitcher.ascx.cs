/*
 * Builds a link that toggles between desktop and mobile rendering. Page_Load asks the friendly-URL
 * resolver which view is active and records that view and its opposite for the markup. It then
 * builds SwitchUrl from the switch-view route, adding the current raw URL as an encoded ReturnUrl.
 */
using Microsoft.AspNet.FriendlyUrls.Resolvers;
using System;
using System.Web;
using System.Web.Routing;
using System.Web.UI;

namespace MaskAsk
{
    public partial class ViewSwitcher : UserControl
    {
        protected string CurrentView { get; private set; }
        protected string AlternateView { get; private set; }
        protected string SwitchUrl { get; private set; }

        protected void Page_Load(object sender, EventArgs e)
        {
            bool isMobile = WebFormsFriendlyUrlResolver.IsMobileView(new HttpContextWrapper(Context));
            CurrentView = isMobile ? "Mobile" : "Desktop";
            AlternateView = isMobile ? "Desktop" : "Mobile";

            const string routeName = "AspNet.FriendlyUrls.SwitchView";
            RouteBase route = RouteTable.Routes[routeName];
            // Without the registered route the control hides itself, and SwitchUrl stays null.
            if (route == null)
            {
                Visible = false;
                return;
            }

            string url = GetRouteUrl(routeName, new { newView = AlternateView, useFriendlyUrls = true });
            url += "?ReturnUrl=" + HttpUtility.UrlEncode(Request.RawUrl);
            SwitchUrl = url;
        }
    }
}
