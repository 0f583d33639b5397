/*
 * Runs the connection checks while the page is built. Only if they all pass does it load its XAML
 * and point Browser at the production site. Browser navigation that leaves the app or dials a
 * number is handed to Nav. If a check fails, OnAppearing shows the reason and exits.
 */
using ZenveVan.Utilities;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace ZenveVan
{
    public partial class MainPage : ContentPage
    {
        private Connection Connection;

        public MainPage()
        {
            Connection = new Connection();
            Connection.Url = Urls.Production;
            Connection.DebugEnabled = false;

            NavigationPage.SetHasNavigationBar(this, false);

            // Url must be set first, because the site request, the configuration fetch and the
            // certificate callback all read it.
            if (Connection.IsConnectable())
            {
                InitializeComponent();

                Browser.Source = Connection.Url;
                Browser.Navigating += (s, e) =>
                {
                  // tel: links and addresses outside the app's own pages go to NavigateUrl, which
                  // opens them externally and cancels the in-browser navigation.
                  if (Nav.isPhoneNumberClick(e) || !Nav.NavigationIsWithinApp(e)) Nav.NavigateUrl(e);
                };
            }
        }

        protected override async void OnAppearing()
        {
          if (!Connection.IsAllowed())
          {
            await Notifications.ReportConnectionErrors(Connection, this);
            // The process ends here even after the user accepts the update prompt.
            DependencyService.Get<PlatformSpecificInterface>().Exit();
          }
          
          base.OnAppearing(); 
        }
    }
}
