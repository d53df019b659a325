/*
 * Hosts the page that burns a chosen disc image file to a selected recorder drive, including
 * repeated copies of the same image. The constructor wires engine media events, the drive list and
 * the record-image task's events, and the user picks an image by browsing, dropping or handing
 * over files. The Burn click checks the drive, disables the inputs and calls RunJob, which
 * configures the task, locks the path, decides verification and starts the burn. From then on the
 * task's callbacks drive everything: progress fills ProgressData, completion counts copies in
 * _currentCopyIndex, and the Continue, Retry, Done and Cancel commands either re-run RunJob or
 * restore the controls. _cancelBurn, _verifyEnabled and _IsOpenDVD9 are set before or during a
 * burn and read by these later callbacks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

using RCEngineLib;

using Sonic.PluginFramework;
using Valletra.RCPlugin.RcBurnSupport;
using Valletra.WPF.Windows;
using Valletra.WPF.Windows.Controls;
using Valletra.WPF.Utils;

using ValletraCentralFx.Framework;
using ValletraCentralFx.Properties;
using Valletra.RCPlugin.Copy.Properties;

namespace Valletra.RCPlugin.Copy
{
    public partial class BurnImageTask : RcTaskUI
    {
        // Private variables for binding properties
        private string _DiscTypeInfo;
        /// <summary>
        /// Engine shared by the drive list and the record-image task; its reading and media events
        /// keep the disc type label current.
        /// </summary>
        private EnginePx _engine;
        /// <summary>
        /// Set by the Cancel progress command and reset at each start; while true, progress events
        /// show the canceling text instead of the phase text.
        /// </summary>
        private bool _cancelBurn;
        /// <summary>
        /// Decided by ConfigureVerify just before Start; it selects the verify start flag and the
        /// record-phase progress text.
        /// </summary>
        private bool _verifyEnabled;

        /// <summary>
        /// Captured in _discTask_OnCheckMedia and read at completion to decide whether to warn that
        /// the double-layer disc stays open.
        /// </summary>
        private bool _IsOpenDVD9;
        /// <summary>
        /// The same object is also held as _discTask; this typed reference is used for
        /// image-specific properties such as ImageFilePath, ImageLogicalType and ImageDVD9.
        /// </summary>
        private RCEngineLib.RecordImageTaskPx _recordImageTask;
        private RCEngineLib.DiscTaskPx _discTask;
        /// <summary>
        /// Ties the engine's drives to the _DriveSelection combo; GetSelectedDrive returns null
        /// when nothing is selected.
        /// </summary>
        private DriveList _DriveList;

        public string DiscTypeInfo
        {
            get { return _DiscTypeInfo; }
            // Raising the change notification lets the bound disc type label refresh when engine
            // events arrive.
            set { _DiscTypeInfo = value; NotifyPropertyChanged("DiscTypeInfo"); }
        }

        public BurnImageTask()
        {
            InitializeComponent();

            _engine = new EnginePx();
            _engine.OnReading += _engine_OnReading;
            _engine.OnNewMedia += _engine_OnNewMedia;
            _engine.OnNoMedia += _engine_OnNoMedia;

            // The drive list must exist before SelectDefaultDrive, which returns without effect
            // while _DriveList is null.
            _DriveList = new DriveList(_engine, _DriveSelection);
            SelectDefaultDrive();
            // Subscribed after the default drive is chosen, so the label is filled once by the
            // explicit call below instead of by the handler.
            _DriveSelection.SelectionChanged += _DriveSelection_SelectionChanged;
            UpdateDiscTypeInfo();

            _recordImageTask = new RecordImageTaskPx(_engine);
            // Events, drive, Start and cancel go through this base-type reference to the same
            // task.
            _discTask = _recordImageTask;
            _discTask.OnCheckMedia += _discTask_OnCheckMedia;
            _discTask.OnInsertMedia += discTask_OnInsertMedia;
            _discTask.OnError += discTask_OnError;
            _discTask.OnComplete += discTask_OnComplete;
            _discTask.OnCancelled += discTask_OnCancelled;
            _discTask.OnProgress += discTask_OnProgress;

            _BurnButton.Click += _BurnButton_Click;
            _BrowseForImage.Click += _BrowseForImage_Click;
            _SelectImage.Items.CurrentChanged += Items_CurrentChanged;
            // When the ImageCollection setting changes, the image combo re-reads its items.
            Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;
            // Files handed to the page through OnHandleFiles are filtered and added to the image
            // collection.
            OnHandleFiles += BurnImageTask_OnHandleFiles;
        }

        #region Event Handlers

        private void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "ImageCollection")  
            {
                _SelectImage.Items.Refresh();
            }
        }

        /// <summary>
        /// A drop is offered as Copy only if every dropped path has a supported extension; one
        /// unsupported file among two rejects the whole drop, and non-file data is always rejected.
        /// </summary>
        private void BurnImageTask_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] filenames = e.Data.GetData(DataFormats.FileDrop) as string[];

                bool isDroppedItemValid = true;

                foreach (string file in filenames)
                {
                    if (!IsValidImageFileExt(file))
                    {
                        isDroppedItemValid = false;
                        break;
                    }
                }

                if (isDroppedItemValid)
                    e.Effects = DragDropEffects.Copy;
                else
                    e.Effects = DragDropEffects.None;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }
            // Marking the event handled in both branches keeps the Effects chosen here.
            e.Handled = true;
        }

        /// <summary>
        /// Returns true at the first association whose CompareTo against the path's extension gives
        /// 0; a path with no extension matches only if an association compares equal to that empty
        /// result.
        /// </summary>
        private bool IsValidImageFileExt(string file)
        {
            bool isValid = false;

            foreach (FileAssociation fa in ValidFileAssociations)
            {
                if(fa.CompareTo(Path.GetExtension(file)) == 0)
                {
                    isValid = true;
                    break;
                }
            }
            return isValid;
        }

        private void BurnImageTask_PreviewDrop(object sender, DragEventArgs e)
        {
            // Dropped paths go through the same filtering as other handed-over files.
            string[] filenames = e.Data.GetData(DataFormats.FileDrop) as string[];
            HandleFiles(filenames);
            e.Handled = true;
        }

        /// <summary>
        /// Files with unsupported extensions are skipped silently, existing ones are added to the
        /// collection and each missing one raises its own message box.
        /// </summary>
        private void BurnImageTask_OnHandleFiles(string[] files)
        {
            try
            {
                foreach (string file in files)
                {
                    if (IsValidImageFileExt(file))
                    {
                        if (File.Exists(file))
                            AddImageToSourceCombo(file);
                        else
                            PluginMgr.Current.ShowMessageBox(this, ValletraCentralFx.Properties.Resources.RcsErrFileMissing + ": " + file, MessageBoxButton.OK, MessageBoxImage.Hand);
                    }
                }

                if (_SelectImage.Items.Count > 0)
                {
                    // Selects the combo's first item, which is not necessarily one of the files
                    // just added.
                    _SelectImage.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failure stops adding the remaining
                // files without leaving this handler.
                UTrace.TraceOut.Error(ex);
            }
        }

        private void _DriveSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateDiscTypeInfo();
        }

        private void _engine_OnReading(RCEngineLib.DrivePx drive)
        {
            // Drives are matched by index; reading events from other drives leave the label
            // unchanged.
            if ((_DriveList != null) && (_DriveList.GetSelectedDrive() != null) && drive.index == _DriveList.GetSelectedDrive().index)
                DiscTypeInfo = ValletraCentralFx.Properties.Resources.RcsReadingDisc;
        }

        private void _engine_OnNewMedia(RCEngineLib.DrivePx drive)
        {
            UpdateDiscTypeInfo(drive);
        }

        private void _engine_OnNoMedia(RCEngineLib.DrivePx drive)
        {
            UpdateDiscTypeInfo(drive);
        }

        /// <summary>
        /// Convenience overload that refreshes the label for whichever drive is currently selected.
        /// </summary>
        private void UpdateDiscTypeInfo()
        {
            if (_DriveList != null)
            {
                UpdateDiscTypeInfo(_DriveList.GetSelectedDrive());
            }
        }

        /// <summary>
        /// Updates the label only when the given drive is the selected one; events for other
        /// drives, or a null drive, change nothing, and the label is cleared only when no drive is
        /// selected.
        /// </summary>
        private void UpdateDiscTypeInfo(DrivePx drive)
        {
            if ((_DriveList != null) && (_DriveList.GetSelectedDrive() != null))
            {
                if ((drive != null) && (drive.index == _DriveList.GetSelectedDrive().index))
                {
                    DiscPx disc = _DriveList.GetSelectedDrive().get_Disc(DiscInfoType.discAtCompleteInfo);
                    // The disc is read from the selected drive; the please-insert-disc text is
                    // passed as the fallback for the type string.
                    DiscTypeInfo = DiscTaskHelper.GetDiscTypeString(disc, ValletraCentralFx.Properties.Resources.RcsPleaseInsertDisc);
                }
            }
            else
            {
                DiscTypeInfo = string.Empty;
            }
        }

        private void cmdBindingHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Reports back whether the help page opened through the HelpArgs Handled flag.
            if (e.Parameter != null && e.Parameter is HelpArgs)
            {
                (e.Parameter as HelpArgs).Handled = Help.LaunchHelp("Imagefiles.chm::/rc_image_burn_steps.html");
            }
        }

        /// <summary>
        /// Handles the Tutorial menu item
        /// </summary>
        private void cmdBindingTutorial_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter is HelpArgs)
            {
                (e.Parameter as HelpArgs).Handled = Help.LaunchTutorial("Burn_image.htm");
            }
        }

        /// <summary>
        /// Runs on each activation; the supported-types text is built only the first time, and the
        /// animation plays only when animations are enabled.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;

            if (String.IsNullOrEmpty(SupportedFileTypesText) && ValidFileAssociations != null)
            {
                StringBuilder sb = new StringBuilder();
                foreach (FileAssociation fa in ValidFileAssociations)
                {
                    if (sb.Length != 0)
                        sb.Append(", ");

                    // With associations .c2d and .cue the text becomes "*.c2d, *.cue".
                    sb.AppendFormat("*{0}", fa.Extension);
                }

                SupportedFileTypesText = sb.ToString();
            }
            

            Storyboard storyboard;
            if (PluginMgr.Current.EnableAnimations)
            {
                storyboard = TryFindResource("Activation") as Storyboard;
                if (storyboard != null)
                    storyboard.Begin(this, true);
            }
            
            _SelectImage.Focus();
        }
        
        /// <summary>
        /// Compares drive descriptions with LastRecorder, which ConfigureJob saves from
        /// GetDescription in the current language; with no match the selection is left as it was.
        /// </summary>
        private void SelectDefaultDrive()
        {
            // Select the last selected device
            if (String.IsNullOrEmpty(Valletra.RCPlugin.Copy.Properties.Settings.Default.LastRecorder))
                return;

            if (_DriveList != null)
            {
                foreach (DriveItem di in _DriveList)
                {
                    if (di.Description == Valletra.RCPlugin.Copy.Properties.Settings.Default.LastRecorder)
                    {
                        _DriveSelection.SelectedItem = di;
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Handles Options button click
        /// </summary>
        private void _BurnImageOptionsButton_Click(object sender, RoutedEventArgs e)
        {
            // Opens the shared options dialog for this task's TaskInfo.
            PluginMgr.Current.ShowOptionsDlg(TaskInfo);
        }
        #endregion

        #region EventHandlers
        private void EjectButton_Click(object sender, RoutedEventArgs e)
        {
            if (_DriveList != null)
            {
                DrivePx drive = _DriveList.GetSelectedDrive();
                // The selected drive is passed as is, and may be null when no drive is selected.
                CommonBurnDlg.HandleEjectButtonClick(drive, this);
            }
        }

        #endregion

        #region private functions

        // This is necessary due to how the ComboBox binding works to select the initial value
        // of the ComboBox when the tasks starts up.  If there is an init value in the ComboBox
        // the ComboBox will not update the selected item from the SelectImage property until
        // you select that item in the ItemBox.
        // The focus unfortunately cannot be set by either the SelectedIndex property in the .xaml
        // or by the Items.CurrentItem property which is recommended by MS because this could
        // require the user to click the control on startup to actually set the SelectedItem to
        // what is programatically suggested in the constructor.  This smells of poor design, I know.

        private void Items_CurrentChanged(object sender, EventArgs e)
        {
            // Picks the first image only when items exist and nothing is selected yet, leaving any
            // existing choice alone.
            if(_SelectImage.Items.Count > 0 && _SelectImage.SelectedIndex < 0)
                _SelectImage.SelectedIndex = 0;
        }

        /// <summary>
        /// Never cancels the media check; it only records whether the image is double-layer and not
        /// finalized, for the warning at completion.
        /// </summary>
        private void _discTask_OnCheckMedia(DrivePx drive, out bool cancel)
        {
            cancel = false;
            _IsOpenDVD9 = _recordImageTask.ImageDVD9 && !_recordImageTask.Finalized;

        }

        private void _BrowseForImage_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog();

            ofd.ValidateNames = true;
            ofd.Multiselect = false;

            StringBuilder sb = new StringBuilder();

            foreach (FileAssociation fa in ValidFileAssociations)
            {
                if (sb.Length != 0)
                    sb.Append(";");

                // The dialog filter separates patterns with semicolons, e.g. "*.c2d;*.cue", unlike
                // the comma-separated display text.
                sb.AppendFormat("*{0}", fa.Extension);
            }

            ofd.Filter = Valletra.RCPlugin.Copy.Properties.Resources.Copy_AllImagesFormat(sb.ToString(), sb.ToString());
            ofd.FilterIndex = 1;
            ofd.RestoreDirectory = true;

            // The start folder falls back to the Personal folder, and a selected image overrides
            // both by supplying its own folder and file name.
            string lastDirectory = Valletra.RCPlugin.Copy.Properties.Settings.Default.LastBrowseDir;

            if (String.IsNullOrEmpty(lastDirectory))
                lastDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);


            if (_SelectImage.SelectedItem != null)
            {
                ofd.FileName = _SelectImage.SelectedItem.ToString();
                lastDirectory = Path.GetDirectoryName(_SelectImage.SelectedItem.ToString());
            }

            ofd.InitialDirectory = lastDirectory;

            if (ofd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Validate again just to be safe - not that it's likely.
                if (IsValidImageFileExt(ofd.FileName))
                {
                    // The chosen file is added to the shared collection, selected, and its folder
                    // is saved as the next browse start.
                    AddImageToSourceCombo(ofd.FileName);

                    _SelectImage.SelectedItem = ofd.FileName;
                    Valletra.RCPlugin.Copy.Properties.Settings.Default.LastBrowseDir = Path.GetDirectoryName(ofd.FileName);
                    Valletra.RCPlugin.Copy.Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Goes through the shared image collection instead of the combo's items; the combo picks
        /// up the change through the ImageCollection refresh handler.
        /// </summary>
        private static void AddImageToSourceCombo(string fileName)
        {
            CopyHelper.AddImageFileToImageCollection(fileName);
        }

        /// <summary>
        /// Stops with a message when no drive is selected or another engine holds the drive,
        /// reporting that engine's index; otherwise disables the inputs and starts a fresh run at
        /// copy zero.
        /// </summary>
        private void _BurnButton_Click(object sender, RoutedEventArgs e)
        {
            if (_DriveList != null && _DriveList.GetSelectedDrive() == null)
            {
                MessageBoxWindow.Show(RxCertificates.ProductName, ValletraCentralFx.Properties.Resources.RcsNoDriveDetected, MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            DrivePx drive = _DriveList.GetSelectedDrive();

            if (drive != null)
            {
                // Check to be sure he drive is not in use by someone else.
                string lockedEngineIndex;
                string driveDisplayName = drive.GetDescription(PluginMgr.Current.Language);
                string errStr;


                bool driveIsAvailable = drive.IsAvailable(out lockedEngineIndex);

                if (!driveIsAvailable)
                {
                    errStr = string.Format(ValletraCentralFx.Properties.Resources.RcsErrorDriveBusy, driveDisplayName, lockedEngineIndex);

                    MessageBoxWindow.Show(RxCertificates.ProductName, errStr, MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            DisableControls();

            RunJob(true);
        }

        /// <summary>
        /// Number of copies finished in the current run; reset by RunJob(true), incremented on
        /// completion and shown one-based in progress text.
        /// </summary>
        private int _currentCopyIndex;

        /// <summary>
        /// The UI is locked only while the job is started; progress and completion arrive later
        /// through the task's events.
        /// </summary>
        private void RunJob(bool isFirstCopy)
        {
            PluginMgr.Current.LockUI(true);
            if (isFirstCopy)
                _currentCopyIndex = 0;

            RunJobCore();
            PluginMgr.Current.LockUI(false);
        }

        private void RunJobCore()
        {
            _cancelBurn = false;
            ProgressData.Percent = 0;

            // Must run before TryLockPath because it sets _discTask.drive, which the lock uses.
            ConfigureJob();

            // When the path cannot be locked, the job does not start and the controls come back.
            // The lock is released by UnlockPaths in EnableControls.
            if (!CommonBurnDlg.TryLockPath(_discTask.drive, this))
            {
                EnableControls();
                return;
            }

            // Decided after the lock and before Start, since the start flags depend on
            // _verifyEnabled.
            ConfigureVerify();

            // With verification needed this yields startRecord | startVerify; otherwise
            // startRecord alone.
            StartDiscTaskType discTaskType = StartDiscTaskType.startRecord | (_verifyEnabled ? StartDiscTaskType.startVerify : 0);
            ProjectResultType startResult = _discTask.Start(discTaskType);

            if (startResult != ProjectResultType.projectOk)
            {
                CopyHelper.ShowStartupError(startResult, this, _discTask);

                // Controls return only when the page is still in the activated state.
                if (TaskUIState == TaskUIState.ST_ACTIVATED)
                {
                    EnableControls();
                }
            }
            else
            {
                ((ValletraCentralFx.MainWindow)Application.Current.MainWindow).CreateBlockReasonForShutdown();
            }
        }

        /// <summary>
        /// Puts the chosen image and the selected drive on the record-image task.
        /// </summary>
        private void ConfigureJob()
        {
            // Also saves the drive's description as LastRecorder so SelectDefaultDrive picks it on
            // the next start.
            DrivePx drive = _DriveList.GetSelectedDrive();
            _recordImageTask.ImageFilePath = _SelectImage.SelectedItem as string;
            _discTask.drive = drive;
            Properties.Settings.Default.LastRecorder = drive.GetDescription(PluginMgr.Current.Language);
            Properties.Settings.Default.Save();
        }

        private void ConfigureVerify()
        {
            _verifyEnabled = IsVerifyNeeded();
            // The BD-verify flag is always the inverse of the verify decision.
            _recordImageTask.EnableBDVerifyNotRequired = !_verifyEnabled;
        }

        /// <summary>
        /// Verification needs both the VerifyEnabled setting and one of five image logical types;
        /// any other type gives false even with the setting on. ImageLogicalType is read after
        /// ConfigureJob has set ImageFilePath.
        /// </summary>
        private bool IsVerifyNeeded()
        {
            bool verifyNeeded = false;

            if (Properties.Settings.Default.VerifyEnabled)
            {
                if (_recordImageTask.ImageLogicalType == MediaLogicalType.UDTEDVDROMImage ||
                    _recordImageTask.ImageLogicalType == MediaLogicalType.VideoDVDDTEDImage ||
                    _recordImageTask.ImageLogicalType == MediaLogicalType.AllDVDRDTEImage ||
                    _recordImageTask.ImageLogicalType == MediaLogicalType.AllDVDRSDLImage ||
                    _recordImageTask.ImageLogicalType == MediaLogicalType.InterchangeCDROM)
                    verifyNeeded = true;
            }
            return verifyNeeded;
        }

        /// <summary>
        /// Mirrors DisableControls and also releases the path lock taken by TryLockPath in
        /// RunJobCore.
        /// </summary>
        private void EnableControls()
        {
            _BurnButton.IsEnabled = true;
            _DriveSelection.IsEnabled = true;
            _SelectImage.IsEnabled = true;
            _BrowseForImage.IsEnabled = true;
            _EjectButton.IsEnabled = true;
            _MultipleCopySpinner.IsEnabled = true;
            Busy = false;
            UnlockPaths();
        }

        private void DisableControls()
        {
            _BurnButton.IsEnabled = false;
            _DriveSelection.IsEnabled = false;
            _SelectImage.IsEnabled = false;
            _BrowseForImage.IsEnabled = false;
            _EjectButton.IsEnabled = false;
            _MultipleCopySpinner.IsEnabled = false;
            Busy = true;
        }
        /// <summary>
        /// Asks the user for media and cancels the task unless the answer is OK; extra text is
        /// added when double-layer media is requested but unsupported.
        /// </summary>
        public void discTask_OnInsertMedia(DrivePx drive, RCEngineLib.NeedMediaType mediaType, out bool cancel)
        {
            MessageBoxResult result;
            DiscPx disc = _discTask.drive.get_Disc(DiscInfoType.discAtCompleteInfo);

            StringBuilder extraInfo = new StringBuilder();
            bool lacksSupport = false;

            // None of the information below is relevant to burning images, but the macros and resources are shared.

            if ((mediaType & NeedMediaType.needMediaDVDDL) != 0 && !_discTask.drive.DVD9Recorder)
            {
                extraInfo.Append(Properties.Resources.Copy_NoDVDDLSupport);
                lacksSupport = true;
            }
            else if ((((mediaType & NeedMediaType.needMediaDVDDL) != 0 && (mediaType & NeedMediaType.needMediaNotOverwritable) != 0 && disc.PhysicalType == RCEngineLib.MediaPhysicalType.MEDIA_TYPE_DVDR) ||
               ((mediaType & NeedMediaType.needMediaDVDDL) != 0 && (mediaType & NeedMediaType.needMediaOverwritable) != 0 && disc.PhysicalType == RCEngineLib.MediaPhysicalType.MEDIA_TYPE_DVDRW) ||
               ((mediaType & NeedMediaType.needMediaDVDDL) != 0 && (mediaType & NeedMediaType.needMediaNotOverwritable) == 0 && disc.PhysicalType == RCEngineLib.MediaPhysicalType.MEDIA_TYPE_DVDD9_PLUS)))
            {
                extraInfo.Append(ValletraCentralFx.Properties.Resources.RcsNotSupported);
                lacksSupport = true;
            }

            if (lacksSupport)
            {
                result = CommonBurnDlg.PromptForMediaWithText(this, drive, extraInfo.ToString(), mediaType);
            }
            else
            {
                result = CommonBurnDlg.PromptForMedia(this, drive, mediaType);
            }

            if (result == MessageBoxResult.OK)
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
            // Shows the error, returns the controls only while activated and always releases the
            // shutdown block taken at start.
            CopyHelper.ShowErrorInfo(Error, this, _discTask, true);

            if (TaskUIState == TaskUIState.ST_ACTIVATED)
            {
                EnableControls();
            }
            ((ValletraCentralFx.MainWindow)Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        /// <summary>
        /// With the spinner at 3, the first completion sets the index to 1 and shows Continue and
        /// Cancel with "1 of 3"; the third sets it to 3 and shows only Done.
        /// </summary>
        public void discTask_OnComplete()
        {
            // check for multiple copies 
            if (_MultipleCopySpinner.DecimalValue > 1)
            {
                _currentCopyIndex++;

                CompleteData.ShowContinue = _currentCopyIndex < _MultipleCopySpinner.DecimalValue;
                CompleteData.ShowCancel = _currentCopyIndex < _MultipleCopySpinner.DecimalValue;
                CompleteData.ShowDone = _currentCopyIndex == _MultipleCopySpinner.DecimalValue;

                CompleteData.ShowDiscLabeler = false;

                CompleteData.ShowMakeAnother = false;

                CompleteData.Text = ValletraCentralFx.Properties.Resources.RcsRecordingMultipleCopyCompletedFormat(_currentCopyIndex, _MultipleCopySpinner.DecimalValue);

                // Alert the user after the last copy that the media won't be closed
                if (_MultipleCopySpinner.DecimalValue == _currentCopyIndex && _IsOpenDVD9)
                {
                    PluginMgr.Current.ShowMessageBox(this, ValletraCentralFx.Properties.Resources.RcsWarnDLUnfinalized, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            else
            {
                // Alert the user that the media won't be closed unless he closes it or burns again until it's full
                if (_IsOpenDVD9)
                {
                    PluginMgr.Current.ShowMessageBox(this, ValletraCentralFx.Properties.Resources.RcsWarnDLUnfinalized, MessageBoxButton.OK, MessageBoxImage.Information);
                }
                CompleteData.ShowDone = true;
                CompleteData.Text = ValletraCentralFx.Properties.Resources.RcsTaskCompleteSuccess;

                CompleteData.ShowDiscLabeler = false;
                CompleteData.ShowMakeAnother = false;

                CompleteData.ShowCancel = false;
                CompleteData.ShowContinue = false;
            }

            // The burned image is added to the collection again after a successful burn.
            AddImageToSourceCombo(_recordImageTask.ImageFilePath);

            TaskUIState = TaskUIState.ST_COMPLETED;
            // The shutdown block from RunJobCore is released after the completed state and sound.
            BurnTaskHelper.PlaybackDINGSound();
            ((ValletraCentralFx.MainWindow)Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        /// <summary>
        /// Restores the controls, returns to the activated state and releases the shutdown block.
        /// </summary>
        public void discTask_OnCancelled()
        {
            EnableControls();
            TaskUIState = TaskUIState.ST_ACTIVATED;
            ((ValletraCentralFx.MainWindow)Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        /// <summary>
        /// Copies the engine's progress into ProgressData and switches to the progress state on the
        /// first event of a burn.
        /// </summary>
        public void discTask_OnProgress(TaskProgressPx progress)
        {
            ProgressData.CurrentSpeed = progress.CurrentSpeed;
            ProgressData.TargetSpeed = progress.TargetSpeed;
            ProgressData.Percent = progress.Percent;
            ProgressData.SecondsLeft = progress.TimeLeft;
            ProgressData.AdditionalText = DiscTaskHelper.FormatProgressTextKB(progress);
            ProgressData.DriveText = _recordImageTask.drive.GetDescription(PluginMgr.Current.Language);

            if (TaskUIState != TaskUIState.ST_PROGRESS)
            {
                TaskUIState = TaskUIState.ST_PROGRESS;
            }

            // Once cancel is requested the speed and percent keep updating, but the phase text is
            // replaced.
            if (_cancelBurn)
            {
                ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsCanceling;
                return;
            }

            switch (progress.Phase)
            {
                case ProgressPhaseType.recordPhase:
                    // Verification runs with recording only when verify is on and the disc at
                    // start is BD, so that phase gets the combined text.
                    if (_verifyEnabled && _discTask.DiscAtStart.BD)
                    {
                        // Copies are shown one-based: during the second of three copies the index
                        // is 1, giving "2 of 3".
                        ProgressData.Text = _MultipleCopySpinner.DecimalValue > 1 ? ValletraCentralFx.Properties.Resources.RcsRecordingAndVerifyingMultipleCopyFormat(_currentCopyIndex + 1, _MultipleCopySpinner.DecimalValue) :
                                                                ValletraCentralFx.Properties.Resources.RcsRecordingAndVerifying;
                    }
                    else
                    {
                        ProgressData.Text = _MultipleCopySpinner.DecimalValue > 1 ? ValletraCentralFx.Properties.Resources.RcsRecordingMultipleCopyFormat(_currentCopyIndex + 1, _MultipleCopySpinner.DecimalValue) :
                                                                ValletraCentralFx.Properties.Resources.RcsRecording;
                    }
                    break;

                case ProgressPhaseType.verifyPhase:
                    ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsVerifying;
                    break;

                // Phases not listed here leave the previous text in place.
                case ProgressPhaseType.saveImagePhase:
                    ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsSavingImage;
                    break;
            }
        }

        #endregion

        #region Progress Plugin CommandBindings

        private void cmdBindingProgressCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The flag is set before cancel so progress events arriving meanwhile show the
            // canceling text.
            _cancelBurn = true;
            _discTask.cancel();
        }

        #endregion

        #region Complete Plugin CommandBindings

        private void cmdBindingDone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TaskUIState = TaskUIState.ST_ACTIVATED;
            EnableControls();
        }

        /// <summary>
        /// Starts the next copy without resetting the counter; the controls stay disabled.
        /// </summary>
        private void cmdBindingContinue_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TaskUIState = TaskUIState.ST_ACTIVATED;
            RunJob(false);
        }

        private void cmdBindingCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TaskUIState = TaskUIState.ST_ACTIVATED;
            EnableControls();
        }

        private void cmdBindingDiscLabeler_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        #endregion

        #region Error Plugin CommandBindings

        private void cmdBindingErrorOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            TaskUIState = TaskUIState.ST_ACTIVATED;
            EnableControls();
        }

        private void cmdBindingErrorExplain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Help.LaunchHelp("RC_Online_Help.chm::/rc_main_copy_error.html");
        }

        /// <summary>
        /// Resets the count only if no copy has finished; after a failure on copy 2 of 3 the index
        /// is 1, so RunJob(false) keeps the numbering and retries copy 2.
        /// </summary>
        private void cmdBindingErrorRetry_Executed(object sender, ExecutedRoutedEventArgs e)
        {
                TaskUIState = TaskUIState.ST_ACTIVATED;
                RunJob(_currentCopyIndex == 0);
        }

        private void cmdBindingErrorCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Restores the controls before returning to the activated state, as the error Ok
            // command does in the other order.
            EnableControls();
            TaskUIState = TaskUIState.ST_ACTIVATED;
        }
        #endregion

        #region Private Members
        /// <summary>
        /// Cache for ValidFileAssociations; stays null until TaskInfo and its association list are
        /// available.
        /// </summary>
        private FileAssociation[] _ValidFileAssociations;

        /// <summary>
        /// Built once from TaskInfo's associations, dropping .c2d, .bin and .cue when the record
        /// task reports IsDragonInstalled as false; the extension check ignores case.
        /// </summary>
        private FileAssociation[] ValidFileAssociations
        {
            get
            {
                if (_ValidFileAssociations == null && TaskInfo != null && TaskInfo.FileAssociationList != null)
                {
                    bool isSupported = false;
                    List<FileAssociation> validItems = new List<FileAssociation>();
                    foreach (FileAssociation fa in TaskInfo.FileAssociationList)
                    {
                        // Reset for each association so one rejected extension does not affect the
                        // next.
                        isSupported = true;
                        if ((fa.Extension.ToLower().CompareTo(".c2d") == 0) ||
                            (fa.Extension.ToLower().CompareTo(".bin") == 0) ||
                            (fa.Extension.ToLower().CompareTo(".cue") == 0))
                        {
                                if (!_recordImageTask.IsDragonInstalled) 
                                    isSupported = false;
                        }

                        if (isSupported)
                        {
                            validItems.Add(fa);
                        }
                    }
                    _ValidFileAssociations = validItems.ToArray();
                }

                return _ValidFileAssociations;
            }
        }

        #endregion

        #region SupportedFileTypesText
        /// <summary>
        /// Defaults to empty; the activation command fills it once with the comma-separated
        /// extension list.
        /// </summary>
        public static DependencyProperty SupportedFileTypesTextProperty =
            DependencyProperty.Register("SupportedFileTypesText", typeof(string), typeof(BurnImageTask), new PropertyMetadata(string.Empty));

        public string SupportedFileTypesText
        {
            get { return (string)GetValue(SupportedFileTypesTextProperty); }
            set { SetValue(SupportedFileTypesTextProperty, value); }
        }
        #endregion
    }
}
