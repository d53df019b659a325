/*
 * A WPF task panel lets the user pick a reader drive and an image file path, then runs a
 * create-image disc task that saves the disc as an image file. The constructor wires the engine's
 * media events to refresh the disc type text and subscribes the task's events. A Burn click checks
 * the drive, disables the controls and calls StartJob, which runs ConfigureJob, locks the path and
 * starts the task. Task events move TaskUIState through Progress, Complete, Error or None. The
 * command handlers return the panel to None and call EnableControls, which clears Busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.ComponentModel;
using Sonic.PluginFramework;
using RCEngineLib;

using Valletra.RCPlugin.Copy.Properties;
using ValletraCentralFx.Framework;
using ValletraCentralFx.Properties;
using Valletra.RCPlugin.RcBurnSupport;
using Valletra.WPF.Windows;
using Valletra.WPF.Utils;

using UTrace = Sonic.PluginFramework.UTrace;
using Path = System.IO.Path;

namespace Valletra.RCPlugin.Copy
{
    /// <summary>
    /// Interaction logic for SaveImageTask.xaml
    /// </summary>
    public partial class SaveImageTask : RcTaskUI
    {
        #region Private Fields

        /// <summary>
        /// Backing field for DiscTypeInfo; write it through the property so the change notification
        /// is raised.
        /// </summary>
        private string _DiscTypeInfo;

        /// <summary>
        /// Set when the user cancels during progress. ConfigureJob clears it before each run, and
        /// while it is set, discTask_OnProgress shows the canceling text instead of the phase text.
        /// </summary>
        public bool _cancelBurn = false;
        /// <summary>
        /// The engine's reading, new-media and no-media events feed the disc type text, and the
        /// same engine is passed to both DriveList and CreateImageTaskPx.
        /// </summary>
        private EnginePx _engine = null;
        /// <summary>
        /// Refers to the same object as _createImageTask, seen as DiscTaskPx. Event wiring, Start,
        /// cancel and the drive go through this reference, while ImageFilePath and NeededKB use the
        /// derived one.
        /// </summary>
        public DiscTaskPx _discTask;
        private CreateImageTaskPx _createImageTask;
        
        /// <summary>
        /// Fills _DriveSelection with the engine's drives and answers which drive is selected.
        /// </summary>
        private DriveList _DriveList;

        #endregion

        public SaveImageTask()
        {
            InitializeComponent();

            _engine = new EnginePx();
            _engine.OnReading += _engine_OnReading;
            _engine.OnNewMedia += _engine_OnNewMedia;
            _engine.OnNoMedia += _engine_OnNoMedia;

            // DriveList must exist before SelectDefaultDrive and UpdateDiscTypeInfo, because both
            // read from it.
            _DriveList = new DriveList(_engine, _DriveSelection);
            SelectDefaultDrive();
            // Attached only after the default drive is chosen, so that selection raises no
            // handler. The text is then filled by the direct call below.
            _DriveSelection.SelectionChanged += _DriveSelection_SelectionChanged;
            UpdateDiscTypeInfo();

            // The create-image task needs the engine, so it is built after it. Its handlers are
            // subscribed through the base reference.
            _createImageTask = new CreateImageTaskPx(_engine);
            _discTask = _createImageTask;
            _discTask.OnStart += _discTask_OnStart;
            _discTask.OnCheckMedia += _discTask_OnCheckMedia;
            _discTask.OnInsertMedia += discTask_OnInsertMedia;
            _discTask.OnError += discTask_OnError;
            _discTask.OnComplete += discTask_OnComplete;
            _discTask.OnCancelled += discTask_OnCancelled;
            _discTask.OnProgress += discTask_OnProgress;
            _discTask.OnEnd += _discTask_OnEnd;

            _BurnButton.Click += _BurnButton_Click;
            _BrowseForImage.Click += _BrowseForImage_Click;

            UpdateDefaultImageName();
        }

        #region Private Event Handlers

        private void _DriveSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateDiscTypeInfo();
        }

        /// <summary>
        /// Only a reading event for the selected drive changes the text. Events from other drives
        /// are ignored here.
        /// </summary>
        private void _engine_OnReading(DrivePx drive)
        {
            if (_DriveList != null && _DriveList.GetSelectedDrive() != null &&
                drive.index == _DriveList.GetSelectedDrive().index)
            {
                DiscTypeInfo = ValletraCentralFx.Properties.Resources.RcsReadingDisc;
            }
        }

        /// <summary>
        /// New-media and no-media events both recompute the text for the drive that raised them.
        /// </summary>
        private void _engine_OnNewMedia(DrivePx drive)
        {
            UpdateDiscTypeInfo(drive);
        }

        private void _engine_OnNoMedia(DrivePx drive)
        {
            UpdateDiscTypeInfo(drive);
        }

        private void UpdateDiscTypeInfo()
        {
            if (_DriveList != null)
            {
                UpdateDiscTypeInfo(_DriveList.GetSelectedDrive());
            }
        }

        /// <summary>
        /// When the given drive is the selected one, the text comes from that drive's basic disc
        /// info. When there is no selection, no drive, or a different drive, the text is set to
        /// empty.
        /// </summary>
        private void UpdateDiscTypeInfo(DrivePx drive)
        {
            if (_DriveList != null && _DriveList.GetSelectedDrive() != null && drive != null && 
                drive.index == _DriveList.GetSelectedDrive().index)
            {
                // The please-insert-disc resource is passed to GetDiscTypeString together with the
                // disc.
                DiscPx disc = _DriveList.GetSelectedDrive().get_Disc(DiscInfoType.DiscInfoBasic);
                DiscTypeInfo = Valletra.RCPlugin.RcBurnSupport.DiscTaskHelper.
                    GetDiscTypeString(disc, ValletraCentralFx.Properties.Resources.RcsPleaseInsertDisc);
            }
            else
            {
                DiscTypeInfo = string.Empty;
            }
        }

        private void cmdBindingHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The is-check also rules out null. Handled is set to whatever LaunchHelp returns.
            if (e.Parameter != null && e.Parameter is HelpArgs)
            {
                (e.Parameter as HelpArgs).Handled = Help.LaunchHelp("Imagefiles.chm::/rc_image_save_steps.html");
            }
        }

        private void cmdBindingTutorial_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter is HelpArgs)
            {
                (e.Parameter as HelpArgs).Handled = Help.LaunchTutorial("Save_image.htm");
            }
        }

        /// <summary>
        /// Marks the command handled. If animations are on and the Activation storyboard resource
        /// exists, it plays it. The drive combo gets focus in every case.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;

            if (PluginMgr.Current.EnableAnimations)
            {
                Storyboard storyBoard = TryFindResource("Activation") as Storyboard;
                if (storyBoard != null)
                {
                    storyBoard.Begin(this, true);
                }
            }

            _DriveSelection.Focus();
        }

        /// <summary>
        /// Builds "&lt;folder&gt;\YYYY-MM-DD_HHMM.iso" from the current time. Hour 9 and minute 5
        /// give "_0905". A folder ending in a separator is trimmed first, so "C:\Data\" still
        /// yields one backslash.
        /// </summary>
        private void UpdateDefaultImageName()
        {
            string initialDir = Settings.Default.LastBrowseDir;
            // Without a remembered browse folder, the user's Personal (Documents) folder is used.
            if (string.IsNullOrEmpty(initialDir))
            {
                initialDir = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            // imagefile name
            _SelectImage.Text = String.Format("{0}{6}{1:D2}-{2:D2}-{3:D2}_{4:D2}{5:D2}.iso",
                                                        initialDir.TrimEnd(Path.DirectorySeparatorChar),
                                                        DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                                                        DateTime.Now.Hour, DateTime.Now.Minute,
                                                        Path.DirectorySeparatorChar);
        }

        private void EjectButton_Click(object sender, RoutedEventArgs e)
        {
            if (_DriveList != null)
            {
                DrivePx selectedDrive = _DriveList.GetSelectedDrive();
                CommonBurnDlg.HandleEjectButtonClick(selectedDrive, this);
            }
        }

        /// <summary>
        /// Restores the last used reader by comparing each item's Description with the text
        /// ConfigureJob saved. The first match wins. An empty setting or no match leaves
        /// DriveList's own selection in place.
        /// </summary>
        private void SelectDefaultDrive()
        {
            string lastReader = Settings.Default.LastReader;

            if (String.IsNullOrEmpty(lastReader))
            {
                return;
            }

            if (_DriveList != null)
            {
                foreach (DriveItem driveItem in _DriveList)
                {
                    if (driveItem.Description == Settings.Default.LastReader)
                    {
                        _DriveSelection.SelectedItem = driveItem;
                        break;
                    }
                }
            }
        }

        private void _SaveImageOptionsButton_Click(object sender, RoutedEventArgs e)
        {
            PluginMgr.Current.ShowOptionsDlg(TaskInfo);          
        }

        /// <summary>
        /// Opens a save dialog seeded from the current path. Only an OK result changes the text and
        /// the remembered folder.
        /// </summary>
        private void _BrowseForImage_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            StringBuilder filter = new StringBuilder();

            // The two resource filters are concatenated. A trailing '|' is stripped below, because
            // an extra empty part would make the Filter string invalid for the dialog.
            filter.Append(Properties.Resources.Copy_ImgISO);
            filter.Append(Properties.Resources.Copy_ImgGI);

            if(filter.ToString().EndsWith("|"))
                filter.Remove(filter.Length - 1, 1);

            // An empty box or a root-only path has no folder part; the dialog then gets the name
            // part alone.
            string imageDir = string.IsNullOrWhiteSpace(_SelectImage.Text) ? null : Path.GetDirectoryName(_SelectImage.Text);
            // A remembered browse folder takes precedence over the folder of the current text.
            string strInitialDir = Settings.Default.LastBrowseDir;
            if (string.IsNullOrEmpty(strInitialDir))
            {
                strInitialDir = imageDir;
            }

            // imagefile name
            dlg.FileName = (imageDir == null ? string.Empty : imageDir.TrimEnd(Path.DirectorySeparatorChar) +
                Path.DirectorySeparatorChar) + Path.GetFileNameWithoutExtension(_SelectImage.Text);
            // FileName above drops the extension, so "C:\Img\disc.iso" becomes "C:\Img\disc". The
            // dialog appends the extension of the chosen filter.
            dlg.InitialDirectory = strInitialDir;
            dlg.Filter = filter.ToString();
            // No overwrite confirmation is shown when an existing file is picked.
            dlg.OverwritePrompt = false;
            dlg.FilterIndex = 1;
            dlg.RestoreDirectory = true;
            dlg.ValidateNames = true; 

            // The picked file's folder becomes LastBrowseDir, which UpdateDefaultImageName also
            // uses for the next default name.
            if (dlg.ShowDialog(Application.Current.MainWindow) == true)
            {  
                _SelectImage.Text = dlg.FileName;
                Settings.Default.LastBrowseDir = Path.GetDirectoryName(dlg.FileName);
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Reverses DisableControls, clears Busy and calls UnlockPaths. Every return to idle goes
        /// through here: configuration or lock failure, a failed start left at None, cancel, error
        /// OK/Cancel and Done.
        /// </summary>
        private void EnableControls()
        {
            _SelectImage.IsEnabled = true;
            _DriveSelection.IsEnabled = true;

            _BurnButton.IsEnabled = true;
			_BrowseForImage.IsEnabled = true;
                       
            _EjectButton.IsEnabled = true;

            Busy = false;

            UnlockPaths();

        }

        /// <summary>
        /// Only disables input and sets Busy. The path lock is taken later by TryLockPath in
        /// StartJobCore.
        /// </summary>
        private void DisableControls()
        {
            _SelectImage.IsEnabled = false;
            _DriveSelection.IsEnabled = false;
            _BurnButton.IsEnabled = false;
			_BrowseForImage.IsEnabled = false;
                       
            _EjectButton.IsEnabled = false;

            Busy = true;
        }

        /// <summary>
        /// Does nothing; the panel state is set by the complete, cancelled and error handlers
        /// instead.
        /// </summary>
        private void _discTask_OnEnd()
        {

        }

        /// <summary>
        /// Refuses to start when no drive is selected, or when the drive is held by another engine.
        /// In that case the message includes the drive description and the locking engine index.
        /// </summary>
        private void _BurnButton_Click(object sender, RoutedEventArgs e)
        {
            if (_DriveList != null && _DriveList.GetSelectedDrive() == null)
            {
                MessageBoxWindow.Show(RxCertificates.ProductName, ValletraCentralFx.Properties.Resources.RcsNoDriveDetected,
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            DrivePx drive = _DriveList.GetSelectedDrive();

            if (drive != null)
            {
                string lockedEngineIndex;
                string desc = drive.GetDescription(PluginMgr.Current.Language);
                string strBuffer;

                // IsAvailable also reports which engine holds the drive, for the busy message.
                bool bAvailable = drive.IsAvailable(out lockedEngineIndex);
                if (!bAvailable)
                {
                    strBuffer = string.Format(ValletraCentralFx.Properties.Resources.RcsErrorDriveBusy, desc, lockedEngineIndex);
                    MessageBoxWindow.Show(RxCertificates.ProductName, strBuffer, MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            // Controls are disabled before starting, so a second click cannot start another job
            // while this one runs.
            DisableControls();
            StartJob();
        }

        /// <summary>
        /// Other plugins' UI is locked only while the job starts up. Retry also comes through here.
        /// </summary>
        private void StartJob()
        {
            PluginMgr.Current.LockUI(true); // Lock out other plugins UI while starting up.
            StartJobCore();
            PluginMgr.Current.LockUI(false); // Free up other plugins UI.
        }

        /// <summary>
        /// Puts the image path and the selected drive on the create-image task. Without either,
        /// the user is told and false is returned.
        /// </summary>
        private bool ConfigureJob()
        {
            // The drive is checked first for the message, so with an empty path and no drive the
            // user sees the choose-source-drive text.
            DrivePx drive = (_DriveList != null) ? _DriveList.GetSelectedDrive() : null;
            if (string.IsNullOrEmpty(_SelectImage.Text) || drive == null)
            {
                string message = (drive == null) ? Properties.Resources.Copy_ChooseSrcDrive : Properties.Resources.Copy_NoImageSelected;
                MessageBoxWindow.Show(RxCertificates.ProductName, message, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // Clears a cancel left over from the last run. The drive description is saved so
            // SelectDefaultDrive can restore it next time.
            _cancelBurn = false;
            _createImageTask.ImageFilePath = _SelectImage.Text;
            _discTask.drive = drive;
            Settings.Default.LastReader = drive.GetDescription(PluginMgr.Current.Language);
            Settings.Default.Save();
            return true;
        }

        /// <summary>
        /// Configures the job, locks the path, then starts the task. Each failure before Start
        /// re-enables the controls at once.
        /// </summary>
        private void StartJobCore()
        {
            ProjectResultType hr;

            if (!ConfigureJob())
            {
                EnableControls();
                return;
            }
            
            if (!CommonBurnDlg.TryLockPath(_discTask.drive, this))
            {
                EnableControls();
                return;
            }

            // Start the task.
            hr = _discTask.Start(StartDiscTaskType.StartDiscTaskDefault);
            if (hr != ProjectResultType.PROJECT_RESULT_SUCCESS)
            {
                // Not enough space is reported as a disk space error that shows
                // _createImageTask.NeededKB.
                if (hr == ProjectResultType.RC_CreateImage_NotEnoughSpace)
                {
                    // Reset first so fields from an earlier error do not carry over. The text
                    // shows NeededKB formatted by FormatKB.
                    ErrorData.Reset();
                    ErrorData.ErrorButtons = ErrorButtons.Ok;
                    ErrorData.Text = ValletraCentralFx.Properties.Resources.RcsErrDiskSpaceFormat(DiscTaskHelper.FormatKB(_createImageTask.NeededKB));
                    TaskUIState = TaskUIState.Error;
                }
                else
                {
                    CopyHelper.ShowStartupError(hr, this, _discTask);
                }

                // If error handling left the state at None, the controls come back now. In the
                // Error state, the error commands re-enable them later.
                if (TaskUIState == TaskUIState.None)
                {
                    EnableControls();
                }
            }
           
        }

        /// <summary>
        /// Asks before reading two kinds of disc: a DVD+R DVD9 disc in a drive without DVD-9
        /// recording, or a protected BD. Answering No cancels; Yes or no match continues. Only the
        /// first matching check runs.
        /// </summary>
        private void _discTask_OnCheckMedia(DrivePx drive, out bool cancel)
        {
            cancel = false;
            if (_DriveList != null)
            {
                DrivePx driveSelected = _DriveList.GetSelectedDrive();
                // Uses the combo's selected drive, not the drive parameter.
                DiscPx disc = driveSelected.get_Disc(DiscInfoType.DiscInfoBasic);

                if (disc.Valid && disc.PhysicalType == MediaPhysicalType.MediaPhysicalTypeDVDPlusR && disc.DVD9 && !driveSelected.DVDMinus9Recorder)
                {
                    if (MessageBoxResult.No == PluginMgr.Current.ShowMessageBox(this, Properties.Resources.Copy_NeedDashRDLRecorder, MessageBoxButton.YesNo, MessageBoxImage.Warning))
                    {
                        cancel = true;
                        return;
                    }
                }
                else if (disc.BD && disc.Protected)
                {
                    if(MessageBoxResult.No == PluginMgr.Current.ShowMessageBox(this, Properties.Resources.Copy_ErrContentProtected, MessageBoxButton.YesNo, MessageBoxImage.Warning))
                    {
                        cancel = true;
                        return;
                    }
                    
                }
                
            }
        }

        /// <summary>
        /// OK continues; any other result cancels the task.
        /// </summary>
        public void discTask_OnInsertMedia(DrivePx drive, NeedMediaType mediaType, out bool cancel)
        {
            MessageBoxResult okCancelResult =
                CommonBurnDlg.PromptForMedia(this, drive, mediaType);
            if (MessageBoxResult.OK == okCancelResult)
            {
                cancel = false;
            }
            else
            {
                cancel = true;
            }
        }

        public void discTask_OnError(TaskErrorPx Error)
        {
            CopyHelper.ShowSaveImageErrorInfo(Error, this, _discTask, false);
        }

        /// <summary>
        /// Shows the success panel first, then adds the image to the image collection. A failure
        /// there is only traced, and completion is still shown.
        /// </summary>
        public void discTask_OnComplete()
        {
            CompleteData.ShowDone = true;
            CompleteData.Text = ValletraCentralFx.Properties.Resources.RcsTaskCompleteSuccess;
            TaskUIState = TaskUIState.Complete;

            try
            {
                CopyHelper.AddImageFileToImageCollection(_createImageTask.ImageFilePath);
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Error(ex);
            }
        }

        /// <summary>
        /// A cancelled task returns the panel straight to idle.
        /// </summary>
        public void discTask_OnCancelled()
        {
            TaskUIState = TaskUIState.None;
            EnableControls();
        }

        /// <summary>
        /// Speed values are hidden for the whole image-creation run.
        /// </summary>
        private void _discTask_OnStart()
        {
            ProgressData.SpeedValuesVisibility = Visibility.Hidden;
        }

        /// <summary>
        /// Copies percent, time left, KB text and drive name on every event. It switches to the
        /// Progress state only once, and sets the phase text only for the create-image phase; other
        /// phases keep the previous text.
        /// </summary>
        public void discTask_OnProgress(TaskProgressPx progress)
        {
            ProgressData.Percent = progress.Percent;
            ProgressData.SecondsLeft = progress.TimeLeft;
            ProgressData.AdditionalText = DiscTaskHelper.FormatProgressTextKB(progress);
            ProgressData.DriveText = _discTask.drive.GetDescription(PluginMgr.Current.Language);

            if (TaskUIState != TaskUIState.Progress)
            {
                TaskUIState = TaskUIState.Progress;
            }

            // After a cancel request, the canceling text replaces the phase text until the task
            // reports cancelled.
            if (_cancelBurn)
            {
                ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsCanceling;
                return;
            }

            switch (progress.Phase)
            {
                case ProgressPhaseType.ProgressPhaseCreateImage:
                    ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsSavingImage;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The flag is set before cancel is called, so progress events arriving meanwhile already
        /// show the canceling text.
        /// </summary>
        private void cmdBindingProgressCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // set the cancel flag

            _cancelBurn = true;
            _discTask.cancel();
        }

        /// <summary>
        /// Leaves the error panel and reruns StartJob. The controls are still disabled from the
        /// failed run.
        /// </summary>
        private void cmdBindingErrorRetry_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TaskUIState = TaskUIState.None;
            StartJob();
        }

        private void cmdBindingErrorExplain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Help.LaunchHelp("RC_Online_Help.chm::/rc_main_copy_error.html");
        }

        /// <summary>
        /// OK and Cancel end the same way, both returning to idle with controls enabled.
        /// </summary>
        private void cmdBindingErrorOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TaskUIState = TaskUIState.None;
            EnableControls();
        }

        private void cmdBindingErrorCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EnableControls();

            TaskUIState = TaskUIState.None;
        }

        /// <summary>
        /// Also makes a fresh time-stamped name, so the next run does not reuse the file just
        /// saved.
        /// </summary>
        private void cmdBindingDone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EnableControls();
            UpdateDefaultImageName();
            TaskUIState = TaskUIState.None;
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Raises DiscTypeInfo change notification on every set, even when the value is unchanged.
        /// </summary>
        public string DiscTypeInfo
        {
            get { return _DiscTypeInfo; }
            set
            { 
                _DiscTypeInfo = value;
                NotifyPropertyChanged("DiscTypeInfo");
            }
        }

        #endregion
    }
}
