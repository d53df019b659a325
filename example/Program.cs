// The start: does the host application's part. It creates the real MyPlugin classes of both
// plug-ins, registers the disc-label designer service, hands the plug-ins to the host window
// stand-in and shows it.
using System;
using System.Windows;
using Sonic.PluginFramework;
using Valletra.RCPlugin.RcLabellerSupport;
using ValletraCentralFx;

namespace HostExample
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application application = new Application();
            PluginMgr.Current.EnableAnimations = true;
            PluginMgr.Current.ServiceList["RcLabeller"] = new Service(new DiscLabeller());
            MainWindow window = new MainWindow(new Valletra.RCPlugin.Copy.MyPlugin(), new Valletra.RCPlugin.RcCinePlayerLauncher.MyPlugin());
            application.Run(window);
        }
    }
}
