/*
 * Defines a plugin type whose construction just runs component initialization.
 */
using Sonic.PluginFramework;

namespace Valletra.RCPlugin.RcCinePlayerLauncher
{
    public partial class MyPlugin : Plugin
    {
        public MyPlugin()
        {
            InitializeComponent();
        }
    }
}
