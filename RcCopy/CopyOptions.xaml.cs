/*
 * Shows the copy options page: two checkboxes bound to the verify and stage flags in
 * Settings.Default, plus an embedded advanced-options control. The bindings use an explicit update
 * trigger, so ticking a box changes nothing until OnSave pushes the values into Settings, saves
 * the advanced control and then persists the settings. OnRestoreDefaults resets both the plugin
 * settings and the advanced control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Valletra.RCPlugin.Copy.Properties;
using Valletra.RCPlugin.RcBurnSupport;
using ValletraCentralFx.Framework;
using Sonic.PluginFramework;

namespace Valletra.RCPlugin.Copy
{
	/// <summary>
	/// Interaction logic for CopyOptions.xaml
	/// </summary>
	public partial class CopyOptions : RcTaskUI, ISettingsCallback
	{
		/// <summary>
		/// Created in the constructor and hosted in BurnAdvanced; OnSave and OnRestoreDefaults
		/// forward to it.
		/// </summary>
		AdvancedOptions _BurnAdvancedOptions;
		public CopyOptions()
		{
			InitializeComponent();

            // Hook up the VerifyDiscs checkbox
            Binding verifyBindings = new Binding("VerifyEnabled");
            // Runs before the binding is set, so the box starts checked whenever EnableCopyVerify
            // is true; the forced value is persisted only if OnSave runs.
            if (MyPlugin.EnableCopyVerify)
                Settings.Default.VerifyEnabled = true;
            verifyBindings.Source = Settings.Default;
            verifyBindings.Mode = BindingMode.TwoWay;
            // With Explicit, the checkbox writes back only through UpdateSource in OnSave.
            verifyBindings.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            VerifyDiscsCheckBox.SetBinding(CheckBox.IsCheckedProperty, verifyBindings);

            // Hook up StageImageCheckBox
            Binding stageBindings = new Binding("StageEnabled");
            stageBindings.Source = Settings.Default;
            stageBindings.Mode = BindingMode.TwoWay;
            stageBindings.UpdateSourceTrigger = UpdateSourceTrigger.Explicit;
            StageImageCheckBox.SetBinding(CheckBox.IsCheckedProperty, stageBindings);

			// Create and load burn advanced. It really only has UDF, but in the future, who knows?
			this._BurnAdvancedOptions = new AdvancedOptions();
			this._BurnAdvancedOptions.Margin = new Thickness(10, 10, 10, 0);
			BurnAdvanced.Content = this._BurnAdvancedOptions;
		}

		private void cmdBindingHelp_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// Call Help
			if (null != e.Parameter && e.Parameter is HelpArgs)
			{
				// The BurnDiscImage flag selects the burn-image help page instead of the copy help
				// page.
				if ((e.Parameter as HelpArgs).BurnDiscImage)
					(e.Parameter as HelpArgs).Handled = Valletra.WPF.Utils.Help.LaunchHelp("data_copy_options.chm::/RC_image_burn_options.html");
				else
					(e.Parameter as HelpArgs).Handled = Valletra.WPF.Utils.Help.LaunchHelp("data_copy_options.chm::/RC_copy_options.html");
			}
		}

		public void OnSave()
		{
			// Flush the UI to the selected option value
			VerifyDiscsCheckBox.GetBindingExpression(CheckBox.IsCheckedProperty).UpdateSource();
            // Both bindings must be flushed before Settings.Default.Save, or the old checkbox
            // values would be persisted.
            StageImageCheckBox.GetBindingExpression(CheckBox.IsCheckedProperty).UpdateSource();

			this._BurnAdvancedOptions.OnSave();

			Settings.Default.Save();
		}

		public void OnRestoreDefaults()
		{
			// Restore Defaults
			PluginMgr.Current.RestoreDefaultSettings(Settings.Default);
			this._BurnAdvancedOptions.OnRestoreDefaults();
		}
	}
}
