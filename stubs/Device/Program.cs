// Stand-in for the Android device: starts the app as Android does (the activity marked MainLauncher,
// its OnCreate, then the main page on screen) and runs the screen on standard output and input.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.OS;

namespace Device
{
  public static class Program
  {
    public static void Main()
    {
      using var screen = new Screen(Console.In);
      var launcher = Assembly.Load("ZenveVan.Droid").GetTypes().Single(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
      var activity = (Activity)Activator.CreateInstance(launcher);
      typeof(Activity).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(activity, new object[] { new Bundle() });
      screen.Show(Xamarin.Forms.Application.Current.MainPage);
    }
  }
}
