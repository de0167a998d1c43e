using System;
using Xamarin.Forms.Platform.Android;

namespace PeltaRo.Droid
{
    /// <summary>
    /// The start on this machine: the Android stand-in runs the launcher activity and takes the
    /// user's commands from the console.
    /// </summary>
    public static class Program
    {
        public static int Main() => ConsoleHost.Run(new MainActivity(), Console.In, Console.Out);
    }
}
