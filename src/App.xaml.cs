/*
 * Builds the app's root page. The constructor makes the Android keyboard resize the window instead
 * of covering content, then wraps a new MainPage in a NavigationPage. GoHome swaps in a fresh
 * MainPage, so its constructor's connection checks run again.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml; 

namespace ZenveVan
{
    public partial class App : Xamarin.Forms.Application
    {
        public App()
        {
            InitializeComponent();
            Xamarin.Forms.PlatformConfiguration.AndroidSpecific.Application.SetWindowSoftInputModeAdjust(this, WindowSoftInputModeAdjust.Resize);

            MainPage = new NavigationPage(new MainPage());
        }   

        protected override void OnStart()
        {
            // Handle when your app starts
        }

        protected override void OnSleep()
        {
            // Handle when your app sleeps
        }

        protected override void OnResume()
        {
            // Handle when your app resumes
        }

        private void GoHome(object sender, EventArgs e)
        {
            MainPage = new NavigationPage(new MainPage());
        }
    }
}
