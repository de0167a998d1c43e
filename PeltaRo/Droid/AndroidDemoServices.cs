using PeltaRo.Services;
using Xamarin.Forms;

[assembly: Dependency(typeof(PeltaRo.Droid.AndroidDemoServices))]
namespace PeltaRo.Droid
{
    /// <summary>
    /// The app's background service on this platform: it runs the app's own start and stop of the
    /// accelerometer.
    /// </summary>
    public class AndroidDemoServices : IDemoServices
    {
        public void Start()
        {
            App.OnStartAccelerador();
        }

        public void Stop()
        {
            App.OnStopAccelerador();
        }
    }
}
