/*
 * Android entry activity: hosts the Xamarin.Forms app, marks its window secure, and asks Google
 * Play services to update the device's security provider, showing a notification when that fails.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Gms.Common;
using Android.Gms.Security;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace ZenveVan.Droid
{
    [Activity(Label = "PRINOTRA Mobile", Icon = "@drawable/icon", Theme = "@style/Theme.InterstitialZygote", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsApplicationActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // Window features must be requested before content is set, so this comes ahead of
            // base.OnCreate and LoadApplication.
            Window.RequestFeature(WindowFeatures.ActionBar);

            base.OnCreate(bundle);

            // The secure flag keeps the window out of screenshots and non-secure displays.
            Window.SetFlags(WindowManagerFlags.Secure, WindowManagerFlags.Secure);

            global::Xamarin.Forms.Forms.Init(this, bundle);
            LoadApplication(new App());
            
            try
            {
                ProviderInstaller.InstallIfNeeded(ApplicationContext);
            }
            catch (GooglePlayServicesRepairableException e)
			{
				// Play services shows its own notification for the status code; the next catch
				// does the same with its error code.
				GoogleApiAvailability.Instance.ShowErrorNotification(this.ApplicationContext, e.ConnectionStatusCode);
			}
			catch (GooglePlayServicesNotAvailableException e)
			{
				GoogleApiAvailability.Instance.ShowErrorNotification(this.ApplicationContext, e.ErrorCode);
			}
        }
    }
}
