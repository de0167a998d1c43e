/*
 * Launcher activity that starts Xamarin.Forms and then loads the shared App with the path of its
 * local database file.
 */
using System;
using System.IO;
using Android.App;
using Android.OS;

namespace PeltaRo.Droid
{
    [Activity(Label = "PeltaRo", Icon = "@drawable/icon_about", MainLauncher = true)]
    public class MainActivity : global::Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Forms must be initialised before the App is built and loaded.
            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);

            // The local settings database lives in the app's own data folder.
            string dbPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "PeltaRo.db3");
            LoadApplication(new App(dbPath));
        }
    }
}
