using System.Configuration;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

using Sonic.PluginFramework;
using Valletra.RCPlugin.Copy.Properties;
using ValletraCentralFx.Framework;

namespace Valletra.RCPlugin.Copy
{
	/// <summary>
	/// The plugin class for copy. Edit the Settings.settings file
	/// if you need to add default values for new settings.
	/// </summary>
	public partial class MyPlugin : Plugin, ISettingsProvider
	{
		// Show this component by default?
		const bool _ShowDefault = true;
		/// <summary>
		/// Hides each task whose flag is false. Tasks are matched by fixed key strings compared
		/// ignoring case, and tasks with any other key keep their state.
		/// </summary>
		public MyPlugin()
		{
			InitializeComponent();

			// Modify the visibilty of tasks and options
			foreach (Task task in TaskItems)
			{
				if (0 == string.Compare (task.Key, "20C35DAF-3B5B-4c2d-9DCD-5C866838F5CC", true))
				{
					// Determine in settings whether to disable copy button
					if (!ShowCopyTask)
					{
						// Remove the copy button
						task.State = Task.TaskState.Hidden;
					}
				}
				if (0 == string.Compare(task.Key, "F4D07FB2-9D67-424d-AB22-27C72F4EB9AD", true))
				{
					// Determine in settings whether to disable copy audio button
					if (!ShowCopyAudioTask)
					{
						// Remove the copy button
						task.State = Task.TaskState.Hidden;
					}

				}
				if (0 == string.Compare (task.Key, "34F91C80-769D-4d57-8972-1F67D15DF51D", true))
				{
					if (!ShowBurnImageTask)
					{
						// Remove the burn image button
						task.State = Task.TaskState.Hidden;
					}
						
				}
				if (0 == string.Compare (task.Key, "7109073D-2204-43f2-A440-635C58F338AD", true))
				{
					if (!ShowCreateImageTask)
					{
						// Remove the create image button
						task.State = Task.TaskState.Hidden;
					}
				}
			}
			foreach (OptionTask task in OptionItems)
			{
				// Hide option button if copy, burn image and create image are all disabled
				if (0 == string.Compare (task.Key, "b5a27b52-b368-4609-9859-03c942e31ab1", true))
				{
					// The shared options button stays visible while copy, burn image or create
					// image is shown. Copy audio is not counted, so it alone does not keep the
					// button.
					if (!(ShowCopyTask || ShowBurnImageTask || ShowCreateImageTask))
					{
						task.State = Task.TaskState.Hidden;
					}
				}
			}


		}

		#region ISettingsProvider Members

		public ApplicationSettingsBase Settings
		{
			get { return Properties.Settings.Default; }
		}
        #endregion

        /// <summary>
        /// Static, so CopyOptions can read it without a plugin instance. This flag and the ones
        /// below are looked up in RxCertificates on every read, with _ShowDefault (true) as the
        /// second argument, and none is cached.
        /// </summary>
        public static bool EnableCopyVerify
        {
            get
            {
                return RxCertificates.GetCertificateBool("Copy_EnableCopyVerify", _ShowDefault);
            }
        }
        bool ShowCopyTask
        {
            get
            {
                return RxCertificates.GetCertificateBool("Copy_ShowCopyTask", _ShowDefault);
            }
        }
        bool ShowCopyAudioTask
        {
            get
            {
                return RxCertificates.GetCertificateBool("Audio_ShowCopyTask", _ShowDefault);
            }
        }
        bool ShowBurnImageTask
        {
            get
            {
                return RxCertificates.GetCertificateBool("Copy_ShowBurnImageTask", _ShowDefault);
            }
        }
        bool ShowCreateImageTask
        {
            get
            {
                return RxCertificates.GetCertificateBool("Copy_ShowCreateImageTask", _ShowDefault);
            }
        }
    }
}
