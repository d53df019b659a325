/*
 * Drives a disc-copy page where the user picks a source drive and a destination drive from two
 * lists, and the burn button starts either a direct drive-to-drive copy or a staged copy. A staged
 * copy first saves the source to a temporary image and then records that image. Staging is used
 * whenever the stage option is set or both lists point at the same engine drive. Engine and task
 * events come back to handlers that update the disc descriptions, progress text, page state and
 * shutdown block, and that chain an optional verify pass after a successful burn. Start, cancel,
 * retry and "make another" all work through _currentDiscTask, the task most recently started, and
 * after completion the source disc's details can be handed to a disc labeller service.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Generic;
using Valletra.WPF.Windows;
using ValletraCentralFx;
using ValletraCentralFx.Framework;
using Sonic.PluginFramework;
using RCEngineLib;
using Valletra.RCPlugin.RcBurnSupport;
using Valletra.RCPlugin.RcLabellerSupport;

namespace Valletra.RCPlugin.Copy
{
    /// <summary>
    /// Interaction logic for CopyDiscTask.xaml
    /// </summary>
    public partial class CopyDiscTask : RcTaskUI
    {
        /// <summary>
        /// _discDiskCopy, _discCreateImage and _discRecordImage are the same objects as
        /// _discCopyTask, _createImageTask and _recordImageTask, held through the shared DiscTaskPx
        /// type for event wiring and for comparisons with _currentDiscTask; the typed fields reach
        /// task-specific members such as SourceDrive and ImageFilePath.
        /// </summary>
        private DiscTaskPx _discDiskCopy;
        private DiscTaskPx _discRecordImage;
        private DiscTaskPx _discCreateImage;
        /// <summary>
        /// The task last started. Its drive is used by the insert-media, progress and error-eject
        /// paths, and the cancel, retry and verify logic compare against it.
        /// </summary>
        private DiscTaskPx _currentDiscTask;
        /// <summary>
        /// Set by the progress cancel command and cleared by each Configure...Job method, so a
        /// cancel only affects the job running when it was pressed; it stops the automatic
        /// image-to-burn step and switches progress text to the cancelling message.
        /// </summary>
        private bool _cancelBurn;
        /// <summary>
        /// Loaded from settings by LoadOptions, then replaced at the start of each burn by
        /// IsVerifyNeeded, so after a start it means that a verify pass will follow.
        /// </summary>
        private bool _verifyEnabled;
        private bool _stageEnabled;
        /// <summary>
        /// Set in OnCheckMedia only for a valid DVD9 source with free space; discTask_OnComplete
        /// then shows the unfinalized-disc notice.
        /// </summary>
        private bool _IsOpenDVD9;
        /// <summary>
        /// Logical type of the source disc captured in OnCheckMedia, used by IsVerifyNeeded for the
        /// direct copy.
        /// </summary>
        private MediaLogicalType _SourceLogicalType;
        /// <summary>
        /// Snapshot of the source disc built by GetLabellerInfo and read when the labeller command
        /// runs; null until the first snapshot.
        /// </summary>
        private LabellerData _LabellerData;
        /// <summary>
        /// Decided once in the constructor; it only controls whether the completion page offers the
        /// labeller.
        /// </summary>
        private bool _LabellerInstalled;
        private DirectDiscCopyTaskPx _discCopyTask;
        private RecordImageTaskPx _recordImageTask;
        private CreateImageTaskPx _createImageTask;
        private EnginePx _engine;
        /// <summary>
        /// Wrappers that fill the source and destination selectors from the engine's drives and
        /// hand back the selected item or drive.
        /// </summary>
        private DriveList _SourceDriveList;
        private DriveList _DestDriveList;

        /// <summary>
        /// The engine event hooks and both drive lists must exist before SelectDefaultDrives and
        /// UpdateDiscTypeInfo run, since those read the lists.
        /// </summary>
        public CopyDiscTask()
        {
            InitializeComponent();

            _engine = new EnginePx();
            _engine.OnReading += _engine_OnReading;
            _engine.OnNewMedia += _engine_OnNewMedia;
            _engine.OnNoMedia += _engine_OnNoMedia;

            _SourceDriveList = new DriveList(_engine, _DriveSelectionSource);
            _DestDriveList = new DriveList(_engine, _DriveSelectionDest);
            // Saved drives are restored before the selection handlers are attached, so these
            // changes trigger no refresh; the explicit _DriveSelectionChanged call below does one
            // refresh afterwards.
            SelectDefaultDrives();
            _DriveSelectionSource.SelectionChanged += _DriveSelectionChanged;
            _DriveSelectionDest.SelectionChanged += _DriveSelectionChanged;
            _BurnButton.Click += _BurnButton_Click;
            // Any settings change reloads the verify and stage options and refreshes the page.
            Properties.Settings.Default.PropertyChanged += Default_PropertyChanged;
            LoadOptions();
            // Fills in both disc descriptions and the staging step label for the restored
            // selection.
            _DriveSelectionChanged(this, new RoutedEventArgs());

            // The labeller counts as installed only when the service exists, yields a DiscLabeller
            // and reports IsInstalled; any missing step leaves the flag false.
            Service labellerService = PluginMgr.Current.ServiceList["RcLabeller"];
            DiscLabeller labeller = (labellerService != null) ? labellerService.GetService(typeof(DiscLabeller)) as DiscLabeller : null;
            _LabellerInstalled = labeller != null && labeller.IsInstalled;

            // The direct copy reports success through OnComplete; its OnEnd handler is attached
            // later by ConfigureVerify, and only while a verify pass may follow.
            _discCopyTask = new DirectDiscCopyTaskPx(_engine);
            _discDiskCopy = _discCopyTask;
            _discDiskCopy.OnCheckMedia += OnCheckMedia;
            _discDiskCopy.OnInsertMedia += discTask_OnInsertMedia;
            _discDiskCopy.OnError += diskCopyDiscTask_OnError;
            _discDiskCopy.OnComplete += discTask_OnComplete;
            _discDiskCopy.OnCancelled += discTask_OnCancelled;
            _discDiskCopy.OnProgress += discTask_OnProgress;

            // Image creation has no OnComplete handler: its OnEnd goes to
            // SaveImage_discTask_OnEnd, which starts burning the image instead of showing the
            // completion page.
            _createImageTask = new CreateImageTaskPx(_engine);
            _discCreateImage = _createImageTask;
            _discCreateImage.OnCheckMedia += OnCheckMedia;
            _discCreateImage.OnInsertMedia += discTask_OnInsertMedia;
            _discCreateImage.OnError += diskCopyDiscTask_OnError;
            _discCreateImage.OnCancelled += discTask_OnCancelled;
            _discCreateImage.OnProgress += discTask_OnProgress;
            _discCreateImage.OnEnd += SaveImage_discTask_OnEnd;

            // Recording an image has no media check and uses its own error handler; its OnEnd,
            // like the direct copy's, is attached by ConfigureVerify.
            _recordImageTask = new RecordImageTaskPx(_engine);
            _discRecordImage = _recordImageTask;
            _discRecordImage.OnInsertMedia += discTask_OnInsertMedia;
            _discRecordImage.OnError += recordImageDiscTask_OnError;
            _discRecordImage.OnComplete += discTask_OnComplete;
            _discRecordImage.OnCancelled += discTask_OnCancelled;
            _discRecordImage.OnProgress += discTask_OnProgress;
        }

        /// <summary>
        /// The image that a staged copy saves and then burns; CleanupImage deletes it.
        /// </summary>
        private string TempImagePath
        {
            get { return System.IO.Path.Combine(System.IO.Path.GetTempPath(), Properties.Resources.Copy_TempImage); }
        }

        /// <summary>
        /// Points the direct copy at the selected reader and recorder, clears the cancel flag and
        /// remembers the drives; used both for the first burn and for the verify pass.
        /// </summary>
        private void ConfigureDirectCopyJob(StartDiscTaskType discTaskType)
        {
            _cancelBurn = false;
            _discCopyTask.SourceDrive = _SourceDriveList.GetSelectedDrive();
            _discCopyTask.drive = _DestDriveList.GetSelectedDrive();
            SaveSelectedDrives();
        }

        /// <summary>
        /// Sets the image path on the record task as well as the create task, because CleanupImage
        /// reads only the record task's path and must find the image even when no burn has been
        /// configured yet.
        /// </summary>
        private void ConfigureCreateImageJob()
        {
            _cancelBurn = false;
            _createImageTask.drive = _SourceDriveList.GetSelectedDrive();
            _createImageTask.ImageFilePath = TempImagePath;
            _recordImageTask.ImageFilePath = TempImagePath;
            SaveSelectedDrives();
        }

        /// <summary>
        /// Only the recorder is set here; the image path is the same fixed temp path the create job
        /// used.
        /// </summary>
        private void ConfigureBurnImageJob(StartDiscTaskType discTaskType)
        {
            _cancelBurn = false;
            _recordImageTask.drive = _DestDriveList.GetSelectedDrive();
            _recordImageTask.ImageFilePath = TempImagePath;
            SaveSelectedDrives();
        }

        /// <summary>
        /// Remembers the chosen drives for SelectDefaultDrives.
        /// </summary>
        private void SaveSelectedDrives()
        {
            // Stores display descriptions, not indexes, so SelectDefaultDrives can only restore a
            // drive whose description text is unchanged.
            Properties.Settings.Default.LastReader = _SourceDriveList.GetSelectedItem().Description;
            Properties.Settings.Default.LastRecorder = _DestDriveList.GetSelectedItem().Description;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// After the first burn the task's end runs _discTask_OnEnd, which starts the verify pass;
        /// the verify pass ends without starting another.
        /// </summary>
        private void ConfigureVerify(StartDiscTaskType discTaskType)
        {
            // Removing before adding keeps at most one subscription, since removing an absent
            // handler does nothing; without it each repeated burn would add another call and start
            // several verify passes.
            _currentDiscTask.OnEnd -= _discTask_OnEnd;
            if (discTaskType != StartDiscTaskType.DiscTaskTypeVerify)
            {
                _currentDiscTask.OnEnd += _discTask_OnEnd;
            }
        }

        private string _SourceDiscTypeInfo;
        /// <summary>
        /// Bound text describing the disc in the source drive; the setter raises the change
        /// notification every time, even for an unchanged value.
        /// </summary>
        public string SourceDiscTypeInfo
        {
            get
            {
                return _SourceDiscTypeInfo;
            }
            set
            {
                _SourceDiscTypeInfo = value;
                NotifyPropertyChanged("SourceDiscTypeInfo");
            }
        }

        private string _DestDiscTypeInfo;
        public string DestDiscTypeInfo
        {
            get
            {
                return _DestDiscTypeInfo;
            }
            set
            {
                _DestDiscTypeInfo = value;
                NotifyPropertyChanged("DestDiscTypeInfo");
            }
        }

        /// <summary>
        /// Shows the reading message on whichever selected drive matches the engine's drive index,
        /// and on both sides when the same drive is selected twice.
        /// </summary>
        private void _engine_OnReading(DrivePx drive)
        {
            if (_SourceDriveList != null  &&
                _SourceDriveList.GetSelectedDrive() != null &&
                drive.index == _SourceDriveList.GetSelectedDrive().index)
            {
                SourceDiscTypeInfo = ValletraCentralFx.Properties.Resources.RcsReadingDisc;
            }
            if (_DestDriveList != null &&
                _DestDriveList.GetSelectedDrive() != null &&
                drive.index == _DestDriveList.GetSelectedDrive().index)
            {
                DestDiscTypeInfo = ValletraCentralFx.Properties.Resources.RcsReadingDisc;
            }
        }

        /// <summary>
        /// Media arrival and removal both re-read the current disc of the affected drive.
        /// </summary>
        private void _engine_OnNewMedia(DrivePx drive)
        {
            UpdateDiscTypeInfo(drive);
        }

        private void _engine_OnNoMedia(DrivePx drive)
        {
            UpdateDiscTypeInfo(drive);
        }

        /// <summary>
        /// Refreshes both descriptions from the selected drives. When one drive is chosen on both
        /// sides, the destination reuses the source text instead of querying the disc again; empty
        /// text means no drive is selected.
        /// </summary>
        private void UpdateDiscTypeInfo()
        {
            DrivePx sourceDrive = (_SourceDriveList != null) ? _SourceDriveList.GetSelectedDrive() : null;
            DrivePx destDrive = (_DestDriveList != null) ? _DestDriveList.GetSelectedDrive() : null;
            if (sourceDrive != null)
            {
                DiscPx disc = sourceDrive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
                SourceDiscTypeInfo = DiscTaskHelper.GetDiscTypeString(disc, ValletraCentralFx.Properties.Resources.RcsPleaseInsertDisc);
            }
            else
            {
                SourceDiscTypeInfo = string.Empty;
            }
            if (destDrive != null)
            {
                if (sourceDrive == null || destDrive.index != sourceDrive.index)
                {
                    DiscPx disc = destDrive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
                    DestDiscTypeInfo = DiscTaskHelper.GetDiscTypeString(disc, ValletraCentralFx.Properties.Resources.RcsPleaseInsertDisc);
                }
                else
                {
                    DestDiscTypeInfo = SourceDiscTypeInfo;
                }
            }
            else
            {
                DestDiscTypeInfo = string.Empty;
            }
        }

        /// <summary>
        /// Per-drive variant for engine events: a side is re-read only when its selected drive has
        /// the event drive's index. The other side keeps its text, unless its list has no selection
        /// or the event carries no drive, in which case it is cleared.
        /// </summary>
        private void UpdateDiscTypeInfo(DrivePx drive)
        {
            DrivePx sourceDrive = (_SourceDriveList != null) ? _SourceDriveList.GetSelectedDrive() : null;
            DrivePx destDrive = (_DestDriveList != null) ? _DestDriveList.GetSelectedDrive() : null;
            if (sourceDrive != null && drive != null)
            {
                if (sourceDrive.index == drive.index)
                {
                    DiscPx disc = drive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
                    SourceDiscTypeInfo = DiscTaskHelper.GetDiscTypeString(disc, ValletraCentralFx.Properties.Resources.RcsPleaseInsertDisc);
                }
            }
            else
            {
                SourceDiscTypeInfo = string.Empty;
            }
            if (destDrive != null && drive != null)
            {
                if (destDrive.index == drive.index)
                {
                    if (sourceDrive == null || destDrive.index != sourceDrive.index)
                    {
                        DiscPx disc = drive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
                        DestDiscTypeInfo = DiscTaskHelper.GetDiscTypeString(disc, ValletraCentralFx.Properties.Resources.RcsPleaseInsertDisc);
                    }
                    else
                    {
                        DestDiscTypeInfo = SourceDiscTypeInfo;
                    }
                }
            }
            else
            {
                DestDiscTypeInfo = string.Empty;
            }
        }

        /// <summary>
        /// Handled reports whether the help launcher succeeded; other parameter types are ignored
        /// and the command stays unhandled.
        /// </summary>
        private void cmdBindingHelp_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter is HelpArgs)
            {
                (e.Parameter as HelpArgs).Handled = Valletra.WPF.Utils.Help.LaunchHelp("Copy.chm::/rc_copy_copying.html");
            }
        }

        private void cmdBindingTutorial_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter != null && e.Parameter is HelpArgs)
            {
                (e.Parameter as HelpArgs).Handled = Valletra.WPF.Utils.Help.LaunchTutorial("Exact_copy2.htm");
            }
        }

        /// <summary>
        /// Marks the command handled first, plays the "Activation" storyboard when animations are
        /// enabled and the resource exists, and moves focus to the source selector in every case.
        /// </summary>
        private void cmdBindingActivate_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            e.Handled = true;
            if (Sonic.PluginFramework.PluginMgr.Current.EnableAnimations)
            {
                System.Windows.Media.Animation.Storyboard s = this.TryFindResource("Activation") as System.Windows.Media.Animation.Storyboard;
                if (s != null)
                {
                    s.Begin(this, true);
                }
            }
            _DriveSelectionSource.Focus();
        }

        /// <summary>
        /// Picks the first item whose description equals the saved text; with no saved text or no
        /// match, the list's own default selection remains.
        /// </summary>
        private void SelectDefaultDrives()
        {
            if (!string.IsNullOrEmpty(Properties.Settings.Default.LastReader) && _SourceDriveList != null)
            {
                foreach (DriveItem dItem in _SourceDriveList)
                {
                    if (dItem.Description == Valletra.RCPlugin.Copy.Properties.Settings.Default.LastReader)
                    {
                        _DriveSelectionSource.SelectedItem = dItem;
                        break;
                    }
                }
            }
            if (!string.IsNullOrEmpty(Properties.Settings.Default.LastRecorder) && _DestDriveList != null)
            {
                foreach (DriveItem dItem in _DestDriveList)
                {
                    if (dItem.Description == Valletra.RCPlugin.Copy.Properties.Settings.Default.LastRecorder)
                    {
                        _DriveSelectionDest.SelectedItem = dItem;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Both eject buttons pass the selected drive, possibly null, to the shared eject helper.
        /// </summary>
        private void SrcEjectButton_Click(object sender, RoutedEventArgs e)
        {
            if (_SourceDriveList != null)
            {
                DrivePx drive = _SourceDriveList.GetSelectedDrive();
                CommonBurnDlg.HandleEjectButtonClick(drive, this);
            }
        }

        private void DstEjectButton_Click(object sender, RoutedEventArgs e)
        {
            if (_DestDriveList != null)
            {
                DrivePx drive = _DestDriveList.GetSelectedDrive();
                CommonBurnDlg.HandleEjectButtonClick(drive, this);
            }
        }
        /// <summary>
        /// Opens the options dialog for this task; changes come back through
        /// Default_PropertyChanged.
        /// </summary>
        private void _CopyOptionsButton_Click(object sender, RoutedEventArgs e)
        {
            PluginMgr.Current.ShowOptionsDlg(TaskInfo);
        }
        void Default_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoadOptions();
            _DriveSelectionChanged(sender, new RoutedEventArgs());
        }

        /// <summary>
        /// Runs when a task asks to check media. It reads the selected source disc and records its
        /// logical type, DVD9 state and labeller snapshot for later steps. It then asks for
        /// confirmation when a DVD9 source on DVD+R media meets a source drive whose
        /// DVDMinus9Recorder is false, or, failing that case, when a Blu-ray source is protected.
        /// Answering No to either prompt cancels the task.
        /// </summary>
        private void OnCheckMedia(DrivePx drive, out bool cancel)
        {
            bool cancelled = false;
            if (_SourceDriveList != null)
            {
                DrivePx sourceDrive = _SourceDriveList.GetSelectedDrive();
                DiscPx sourceDisc = sourceDrive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);

                _SourceLogicalType = sourceDisc.LogicalType;
                GetLabellerInfo();

                if (sourceDisc.Valid)
                {
                    // Only a valid DVD9 source with free space counts; an invalid disc resets the
                    // flag.
                    _IsOpenDVD9 = sourceDisc.Free > 0 && sourceDisc.DVD9;
                }
                else 
                {
                    _IsOpenDVD9 = false;
                }

                if (sourceDisc.Valid &&
                    sourceDisc.PhysicalType == MediaPhysicalType.MediaPhysicalTypeDVDPlusR &&
                    sourceDisc.DVD9 &&
                    !sourceDrive.DVDMinus9Recorder)
                {
                    if (MessageBoxResult.No == PluginMgr.Current.ShowMessageBox(this, Properties.Resources.Copy_NeedDashRDLRecorder, MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
                    {
                        cancelled = true;
                    }
                }
                else if (sourceDisc.BD &&
                        sourceDisc.Protected &&
                        MessageBoxResult.No == PluginMgr.Current.ShowMessageBox(this, Properties.Resources.Copy_ErrContentProtected, MessageBoxButton.YesNo, MessageBoxImage.Exclamation))
                {
                    cancelled = true;
                }
            }
            cancel = cancelled;
        }

        /// <summary>
        /// Locks the selection and burn controls and marks the page busy while a job runs.
        /// </summary>
        private void DisableControls()
        {
            _DriveSelectionSource.IsEnabled = false;
            _DriveSelectionDest.IsEnabled = false;
            _BurnButton.IsEnabled = false;
            _DstEjectButton.IsEnabled = false;
            _SrcEjectButton.IsEnabled = false;
            this.Busy = true;
        }

        /// <summary>
        /// Besides re-enabling the controls it calls UnlockPaths; the start paths also come here
        /// after a failed TryLockPath.
        /// </summary>
        private void EnableControls()
        {
            _DriveSelectionSource.IsEnabled = true;
            _DriveSelectionDest.IsEnabled = true;
            _BurnButton.IsEnabled = true;
            _DstEjectButton.IsEnabled = true;
            _SrcEjectButton.IsEnabled = true;
            this.Busy = false;
            this.UnlockPaths();
        }

        /// <summary>
        /// After a task completes, a verify pass follows if _verifyEnabled is still true; a cancelled
        /// task is not verified. After an error, the drive of the current task is ejected.
        /// </summary>
        void _discTask_OnEnd()
        {
            // _verifyEnabled now holds IsVerifyNeeded's result from the start of the burn, not
            // just the option, so media that cannot be verified skip the pass.
            if (_verifyEnabled &&
                this.TaskUIState == TaskUIState.TaskComplete)
            {
                StartVerify();
            }
            else if (this.TaskUIState == TaskUIState.TaskError)
            {
                _currentDiscTask.drive.Eject(false);
            }
        }

        /// <summary>
        /// Deletes the image named by the record task and the numbered files beside it; an
        /// exception at any point is traced and ends the cleanup, leaving the remaining files.
        /// </summary>
        private void CleanupImage()
        {
            try
            {
                if (!string.IsNullOrEmpty(_recordImageTask.ImageFilePath))
                {
                    System.IO.File.Delete(_recordImageTask.ImageFilePath);
                    string imageExtension = System.IO.Path.GetExtension(_recordImageTask.ImageFilePath);
                    // Strips the extension; a path without one gives an empty extension and the
                    // whole path as base.
                    string imageNameBase = _recordImageTask.ImageFilePath.Substring(0, (_recordImageTask.ImageFilePath.Length - imageExtension.Length));
                    // Numbered files start at 11 with two digits: for "copy.img" the loop deletes
                    // "copy (11).img", then "copy (12).img", and stops at the first number with no
                    // file, so a gap ends the search.
                    int copyNumber = 11;
                    string addtlFilename = imageNameBase + string.Format(" ({0:D2})", copyNumber) + imageExtension;
                    while (System.IO.File.Exists(addtlFilename))
                    {
                        System.IO.File.Delete(addtlFilename);
                        ++copyNumber;
                        addtlFilename = imageNameBase + string.Format(" ({0:D2})", copyNumber) + imageExtension;
                    }
                }
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Error(ex);
            }
        }

        /// <summary>
        /// Runs when image creation ends. When it succeeded (the page still shows its progress) and
        /// the user did not cancel, burning the image follows straight away without further input.
        /// </summary>
        private void SaveImage_discTask_OnEnd()
        {
            if (!_cancelBurn && this.TaskUIState == TaskUIState.TaskProgress)
            {
                // Switching to the setup state first lets BurnImage re-enable the controls if
                // locking the recorder or starting the burn fails.
                this.TaskUIState = TaskUIState.TaskUI;
                BurnImage(StartDiscTaskType.DiscTaskTypeOverBurn);
            }
        }

        /// <summary>
        /// Second half of a staged copy, also used for the verify pass and for burning the saved
        /// image again. After a failed recorder lock it re-enables controls only when the page is
        /// in setup state; otherwise it leaves them as they are.
        /// </summary>
        private void BurnImage(StartDiscTaskType discTaskType)
        {
            ConfigureBurnImageJob(discTaskType);

            // lock the destination drive
            if (!CommonBurnDlg.TryLockPath(_discRecordImage.drive, this))
            {
                if (this.TaskUIState == TaskUIState.TaskUI)
                {
                    EnableControls();
                }
                return;
            }
            _currentDiscTask = _discRecordImage;

            // Set before Start to the inverse of the verify option.
            _recordImageTask.EnableBDVerifyNotRequired = !_verifyEnabled;
            
            ProjectResultType psResult = _currentDiscTask.Start(discTaskType);

            // A failed start also deletes the saved image and its numbered files.
            if (psResult != ProjectResultType.SNPROJECT_RESULT_OK)
            {
                CopyHelper.ShowStartupError(psResult, this, _discRecordImage);
                CleanupImage();
                if (this.TaskUIState == TaskUIState.TaskUI)
                {
                    EnableControls();
                }
            }
            else
            {
                // The verify decision is made only for the first burn; the verify pass passes
                // DiscTaskTypeVerify, so ConfigureVerify detaches the end handler and no further
                // pass follows.
                if (discTaskType == StartDiscTaskType.DiscTaskTypeOverBurn)
                {
                    _verifyEnabled = IsVerifyNeeded();
                }
                ConfigureVerify(discTaskType);
            }
        }

        /// <summary>
        /// True only when the verify option is on, the current task is the direct copy or the image
        /// recording, the logical type is one of the listed data, mixed, CD-ROM or VCD types, and
        /// that task reports CanVerify. The direct copy uses the source type seen by OnCheckMedia,
        /// the image recording uses the image's own type, and any other type, such as plain audio,
        /// gives false.
        /// </summary>
        private bool IsVerifyNeeded()
        {
            bool verifyNeeded = false;

            if (_verifyEnabled)
            {
                MediaLogicalType logicalType;
                if (_currentDiscTask == _discCopyTask)
                {
                    logicalType = _SourceLogicalType;
                }
                else if (_currentDiscTask == _discRecordImage)
                {
                    logicalType = _recordImageTask.ImageLogicalType;
                }
                else
                {
                    return false;
                }

                if (logicalType == MediaLogicalType.MediaLogicalTypeData ||
                    logicalType == MediaLogicalType.MediaLogicalTypeDataMixed ||
                    logicalType == MediaLogicalType.MediaLogicalTypeAudioMixed ||
                    logicalType == MediaLogicalType.MediaLogicalTypeAudioData ||
                    logicalType == MediaLogicalType.MediaLogicalTypeCDROM ||
                    logicalType == MediaLogicalType.MediaLogicalTypeVCD)    
                {
                    // _discDiskCopy and _discCopyTask are one object, so this picks the same task
                    // as the branch above.
                    if (_discDiskCopy == _currentDiscTask)
                    {
                        verifyNeeded = _discCopyTask.CanVerify;
                    }
                    else
                    {
                        verifyNeeded = _recordImageTask.CanVerify;
                    }
                }
            }
            return verifyNeeded;
        }

        /// <summary>
        /// Refuses to start when either side has no drive, or when the engine reports a selected
        /// drive as unavailable; the busy message names the drive and the lockedEngineIndex
        /// returned by IsAvailable.
        /// </summary>
        private void _BurnButton_Click(object sender, RoutedEventArgs e)
        {
            if ((_SourceDriveList == null) ||
                (_DestDriveList == null) ||
                (_SourceDriveList.GetSelectedDrive() == null) ||
                (_DestDriveList.GetSelectedDrive() == null))
            {
                MessageBoxWindow.Show(RxCertificates.ProductName, ValletraCentralFx.Properties.Resources.RcsNoDriveDetected, MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            string lockedEngineIndex;
            string description;
            bool available;

            DrivePx sourceDrive = _SourceDriveList.GetSelectedDrive();
            if(sourceDrive != null)
            {
                description = sourceDrive.GetDescription(PluginMgr.Current.Language);
                available = sourceDrive.IsAvailable(out lockedEngineIndex);
                if(!available)
                {
                    string msg = string.Format(ValletraCentralFx.Properties.Resources.RcsErrorDriveBusy, description, lockedEngineIndex);
                    MessageBoxWindow.Show(RxCertificates.ProductName, msg, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
            }

            DrivePx destDrive = _DestDriveList.GetSelectedDrive();
            if(destDrive != null)
            {
                description = destDrive.GetDescription(PluginMgr.Current.Language);
                available = destDrive.IsAvailable(out lockedEngineIndex);
                if(!available)
                {
                    string msg = string.Format(ValletraCentralFx.Properties.Resources.RcsErrorDriveBusy, description, lockedEngineIndex);
                    MessageBoxWindow.Show(RxCertificates.ProductName, msg, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }
            }


            // Options are reloaded just before starting, so a verify flag overwritten by the last
            // IsVerifyNeeded is reset to the user's setting.
            DisableControls();
            LoadOptions();
            StartCopy();
        }

        /// <summary>
        /// Chooses the verify pass by mode: a staged copy re-runs the image recording in verify
        /// mode, and a direct copy re-runs the copy task in verify mode with the same drives.
        /// </summary>
        private void StartVerify()
        {
            if (StagedCopyEnabled())
            {
                BurnImage(StartDiscTaskType.DiscTaskTypeVerify);
            }
            else
            {
                ConfigureDirectCopyJob(StartDiscTaskType.DiscTaskTypeVerify);
                ProjectResultType psResult = _discCopyTask.Start(StartDiscTaskType.DiscTaskTypeVerify);
                if (psResult != ProjectResultType.SNPROJECT_RESULT_OK)
                {
                    CopyHelper.ShowStartupError(psResult, this, _discCopyTask);
                    if (this.TaskUIState == TaskUIState.TaskUI)
                    {
                        EnableControls();
                    }
                }
                else
                {
                    ConfigureVerify(StartDiscTaskType.DiscTaskTypeVerify);
                }
            }
        }

        /// <summary>
        /// The engine UI lock is released after StartCopyCore returns, on each of its return paths.
        /// </summary>
        private void StartCopy()
        {
            // lock the UI until burn tasks started
            PluginMgr.Current.LockUI(true);
            StartCopyCore();
            PluginMgr.Current.LockUI(false);
        }

        /// <summary>
        /// Staged mode locks only the source drive and starts image creation; the burn and the
        /// verify decision follow later in BurnImage. Direct mode locks the recorder, then the
        /// source, stopping at the first lock that fails, and decides on verify right after a
        /// successful start. A successful start blocks application shutdown; the complete, cancel
        /// and error handlers lift the block.
        /// </summary>
        private void StartCopyCore()
        {
            ProjectResultType psResult;
            if (StagedCopyEnabled())
            {
                // save the volume label on the disc
                GetLabellerInfo();

                ConfigureCreateImageJob();

                // lock the source drive
                if (!CommonBurnDlg.TryLockPath(_discCreateImage.drive, this))
                {
                    EnableControls();
                    return;
                }
                _currentDiscTask = _createImageTask;
                psResult = _currentDiscTask.Start(StartDiscTaskType.DiscTaskTypeImageCreate);
            }
            else
            {
                GetLabellerInfo();
                ConfigureDirectCopyJob(StartDiscTaskType.DiscTaskTypeOverBurn);
                
                //lock both source and destination drives
                if (!CommonBurnDlg.TryLockPath(_discDiskCopy.drive, this) ||
                    !CommonBurnDlg.TryLockPath(_discCopyTask.SourceDrive, this))
                {
                    EnableControls();
                    return;
                }

                _currentDiscTask = _discCopyTask;

                // Set before Start to the inverse of the verify option, as in BurnImage.
                _discCopyTask.EnableBDVerifyNotRequired = !_verifyEnabled;

                psResult = _currentDiscTask.Start(StartDiscTaskType.DiscTaskTypeOverBurn);

                if (psResult == ProjectResultType.SNPROJECT_RESULT_OK)
                {
                    _verifyEnabled = IsVerifyNeeded();
                    ConfigureVerify(StartDiscTaskType.DiscTaskTypeOverBurn);
                }

            }
            if (psResult != ProjectResultType.SNPROJECT_RESULT_OK)
            {
                CopyHelper.ShowStartupError(psResult, this, _currentDiscTask);
                if (this.TaskUIState == TaskUIState.TaskUI)
                {
                    EnableControls();
                }
            }
            else
            {
                ((MainWindow)System.Windows.Application.Current.MainWindow).CreateBlockReasonForShutdown();
            }
        }

        /// <summary>
        /// Refreshes both disc descriptions and shows the extra staging step label only when the
        /// copy will go through an image; errors while setting the label are traced.
        /// </summary>
        private void _DriveSelectionChanged(object sender, RoutedEventArgs e)
        {
            UpdateDiscTypeInfo();
            try
            {
                if (StagedCopyEnabled())
                {
                    _Step3bLabel.Visibility = Visibility.Visible;
                }
                else
                {
                    _Step3bLabel.Visibility = Visibility.Collapsed;
                }
            }
            catch(Exception ex)
            {
                UTrace.TraceOut.Error(ex);
            }
        }

        /// <summary>
        /// True when both selected items share an EngineIndex, so one drive both reads and records;
        /// false when either list or selection is missing.
        /// </summary>
        private bool SingleDriveSelected()
        {
            bool selected = false;
            if (_SourceDriveList != null && _DestDriveList != null)
            {
                DriveItem sItem = _SourceDriveList.GetSelectedItem();
                DriveItem dItem = _DestDriveList.GetSelectedItem();
                if (sItem != null && dItem != null)
                {
                    selected = sItem.EngineIndex == dItem.EngineIndex;
                }
            }
            return selected;
        }

        /// <summary>
        /// Called when a task needs a disc. The destination disc is read from the current task's
        /// drive; the drive argument only goes to the prompt. A recorder without DVD9 support gives
        /// one warning. Otherwise, since &amp;&amp; binds tighter than ||, the not-supported
        /// warning appears for any of three combinations of needed-media flags and current physical
        /// type. Only OK from the prompt continues; any other answer cancels.
        /// </summary>
        public void discTask_OnInsertMedia(DrivePx drive, NeedMediaType mediaType, out bool cancel)
        {
            MessageBoxResult mboxRes;
            DiscPx destDisc = _currentDiscTask.drive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
            System.Text.StringBuilder warningText = new System.Text.StringBuilder();
            bool isWarn = false;
            if ((((mediaType & NeedMediaType.MediaNeededDVD9) == NeedMediaType.MediaNeededDVD9) &&
                !_currentDiscTask.drive.DVD9Recorder))
            {
                warningText.Append(Properties.Resources.Copy_NoDVDDLSupport);
                isWarn = true;
            }
            else if (((mediaType & NeedMediaType.MediaNeededDVD9) == NeedMediaType.MediaNeededDVD9) &&
                     ((mediaType & NeedMediaType.MediaNeededDLMinus) == NeedMediaType.MediaNeededDLMinus) &&
                     destDisc.PhysicalType == MediaPhysicalType.MediaPhysicalTypeDVDMinusR ||
                     (((mediaType & NeedMediaType.MediaNeededDVD9) == NeedMediaType.MediaNeededDVD9) &&
                     ((mediaType & NeedMediaType.MediaNeededDLPlus) == NeedMediaType.MediaNeededDLPlus) &&
                     destDisc.PhysicalType == MediaPhysicalType.MediaPhysicalTypeDVDPlusR) ||
                    (((mediaType & NeedMediaType.MediaNeededBluRayDL) == NeedMediaType.MediaNeededBluRayDL) &&
                     destDisc.PhysicalType == MediaPhysicalType.MediaPhysicalTypeDVDPlusR))
            {
                warningText.Append(ValletraCentralFx.Properties.Resources.RcsNotSupported);
                isWarn = true;
            }

            if (isWarn)
            {
                mboxRes = CommonBurnDlg.PromptForMediaWithText(this, drive, warningText.ToString(), mediaType);
            }
            else
            {
                mboxRes = CommonBurnDlg.PromptForMedia(this, drive, mediaType);
            }

            if (mboxRes == MessageBoxResult.OK)
            {
                cancel = false;
            }
            else
            {
                cancel = true;
            }
        }

        /// <summary>
        /// Both error handlers show the error for the current task and lift the shutdown block set
        /// when the job started.
        /// </summary>
        public void recordImageDiscTask_OnError(TaskErrorPx Error)
        {
            CopyHelper.ShowErrorInfo(Error, this, _currentDiscTask, true);
            ((MainWindow)System.Windows.Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        public void diskCopyDiscTask_OnError(TaskErrorPx Error)
        {
            CopyHelper.ShowErrorInfo(Error, this, _currentDiscTask, true);
            ((MainWindow)System.Windows.Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        /// <summary>
        /// When OnCheckMedia flagged an open DVD9, its notice appears before the completion page.
        /// The labeller button follows the flag found at construction, saving is hidden and "make
        /// another" is offered.
        /// </summary>
        public void discTask_OnComplete()
        {
            if (_IsOpenDVD9)
            {
                // show a notice informing users to finalize the DVD to make it read in DVD-ROM drives
                PluginMgr.Current.ShowMessageBox(this, ValletraCentralFx.Properties.Resources.RcsWarnDLUnfinalized, MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }

            CompleteData.ShowDone = true;
            CompleteData.Text = ValletraCentralFx.Properties.Resources.RcsTaskCompleteSuccess;
            CompleteData.ShowDiscLabeler = _LabellerInstalled;
            CompleteData.ShowSave = false;
            CompleteData.ShowMakeAnother = true;
            this.TaskUIState = TaskUIState.TaskComplete;
            RcBurnSupport.BurnTaskHelper.PlaybackDINGSound();
            ((MainWindow)System.Windows.Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        /// <summary>
        /// Cancelling either half of a staged copy deletes the temp image, since a direct copy
        /// leaves no image. The page then returns to setup with controls enabled and the shutdown
        /// block lifted.
        /// </summary>
        public void discTask_OnCancelled()
        {
            if (_currentDiscTask == _recordImageTask || _currentDiscTask == _createImageTask)
            {
                CleanupImage();
            }
            EnableControls();
            this.TaskUIState = TaskUIState.TaskUI;
            ((MainWindow)System.Windows.Application.Current.MainWindow).DestroyBlockReasonForShutdown();
        }

        /// <summary>
        /// Copies speed, percent, time left and a KB text from the engine report, plus the
        /// description of the current task's drive. The first report switches the page into
        /// progress state. Once a cancel was requested, the cancelling text replaces the phase
        /// text; a phase not in the switch leaves the previous text in place.
        /// </summary>
        public void discTask_OnProgress(TaskProgressPx progress)
        {
            base.ProgressData.CurrentSpeed = progress.CurrentSpeed;
            base.ProgressData.TargetSpeed = progress.TargetSpeed;
            base.ProgressData.Percent = progress.Percent;
            base.ProgressData.SecondsLeft = progress.TimeLeft;
            base.ProgressData.AdditionalText = DiscTaskHelper.FormatProgressTextKB(progress);
            base.ProgressData.DriveText = _currentDiscTask.drive.GetDescription(PluginMgr.Current.Language);
            if (this.TaskUIState != TaskUIState.TaskProgress)
            {
                this.TaskUIState = TaskUIState.TaskProgress;
            }
            if (_cancelBurn)
            {
                base.ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsCanceling;
            }
            else  
            {
                switch (progress.Phase)
                {
                    case ProgressPhaseType.ProgressPhaseRecord:
                        base.ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsRecording;
                        break;
                    case ProgressPhaseType.ProgressPhaseVerify:
                        base.ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsVerifying;
                        break;
                    case ProgressPhaseType.ProgressPhaseImage:
                        base.ProgressData.Text = ValletraCentralFx.Properties.Resources.RcsSavingImage;
                        break;
                }
            }
        }

        private void cmdBindingProgressCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // The flag is set before cancel(), so progress reports and SaveImage_discTask_OnEnd
            // that arrive afterwards already see it.
            _cancelBurn = true;
            _currentDiscTask.cancel();
        }

        /// <summary>
        /// Leaving the completion page discards the staged image; in direct mode there is no image
        /// to delete.
        /// </summary>
        private void cmdBindingDone_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (StagedCopyEnabled())
            {
                CleanupImage();
            }
 
            this.TaskUIState = TaskUIState.TaskUI;
            EnableControls();
        }

        /// <summary>
        /// Staged mode burns the saved image again without reading the source; direct mode repeats
        /// the whole copy with the current drives.
        /// </summary>
        private void cmdBindingMakeAnother_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.TaskUIState = TaskUIState.TaskUI;
            if (StagedCopyEnabled())
            {
                BurnImage(StartDiscTaskType.DiscTaskTypeOverBurn);
            }
            else
            {
                StartCopy();
            }
        }

        /// <summary>
        /// Snapshot of the source disc taken when a copy starts, so the labeller describes the disc
        /// that was copied even after it is removed. Track titles and artists may stay empty here;
        /// the labeller command fills the gaps.
        /// </summary>
        internal class LabellerData
        {
            private MediaLogicalType _SourceLogicalType;
            public MediaLogicalType SourceLogicalType
            {
                get { return _SourceLogicalType; }
                set { _SourceLogicalType = value; }
            }

            private string _VolumeLabel = string.Empty;
            public string VolumeLabel
            {
                get { return _VolumeLabel; }
                set { _VolumeLabel = value; }
            }

            private string _DiscTitle = string.Empty;
            public string DiscTitle
            {
                get { return _DiscTitle; }
                set { _DiscTitle = value; }
            }

            private string _DiscPerformer = string.Empty;
            public string DiscPerformer
            {
                get { return _DiscPerformer; }
                set { _DiscPerformer = value; }
            }

            private List<Track> _TrackInfo = new List<Track>();
            /// <summary>
            /// Read-only property; tracks are added to the list in place.
            /// </summary>
            public List<Track> TrackInfo
            {
                get { return _TrackInfo; }
            }

            private long _UsedSectors;
            public long UsedSectors
            {
                get { return _UsedSectors; }
                set { _UsedSectors = value; }
            }
        };

        /// <summary>
        /// Replaces the snapshot on each call, so data from an earlier disc never carries over; a
        /// missing or invalid source disc leaves every field at its default. Only audio, audio-data
        /// and audio-mixed discs get track and CD-Text data.
        /// </summary>
        private void GetLabellerInfo()
        {
            _LabellerData = new LabellerData();
            if (_SourceDriveList != null)
            {
                DrivePx sourceDrive = _SourceDriveList.GetSelectedDrive();
                if (sourceDrive != null)
                {
                    DiscPx sourceDisc = sourceDrive.get_Disc(DiscInfoType.DiscInfoTypeCurrent);
                    if (sourceDisc != null && sourceDisc.Valid)
                    {
                        _LabellerData.SourceLogicalType = sourceDisc.LogicalType;
                        _LabellerData.VolumeLabel = sourceDisc.VolumeLabel;
                        _LabellerData.UsedSectors = sourceDisc.Used;
                        if (sourceDisc.LogicalType == MediaLogicalType.MediaLogicalTypeAudio ||
                            sourceDisc.LogicalType == MediaLogicalType.MediaLogicalTypeAudioData ||
                            sourceDisc.LogicalType == MediaLogicalType.MediaLogicalTypeAudioMixed)
                        {
                            // Get the track and disc info
                            int tracks = sourceDisc.TrackCount;
                            // Engine track numbers run from 1 to TrackCount inclusive; only audio
                            // tracks are kept, so data tracks leave no entry.
                            for (int track = 1; track <= tracks; track++)
                            {
                                TrackPx engineTrack = sourceDisc.get_Track(track);
                                if (engineTrack.TrackType == TrackType.TrackTypeAudio)
                                {
                                    Track trackInfo = new Track();
                                    string title;
                                    string artist;
                                    string comment;
                                    engineTrack.GetCDText(out title, out artist, out comment);
                                    trackInfo.Title = title;
                                    trackInfo.Artist = artist;
                                    // When the CD-Text title is empty, both title and artist come
                                    // from the engine track, even if CD-Text had an artist.
                                    if (string.IsNullOrEmpty(trackInfo.Title))
                                    {
                                        trackInfo.Title = engineTrack.title;
                                        trackInfo.Artist = engineTrack.artist;
                                    }
                                    trackInfo.Duration = DiscTaskHelper.SectorsToSeconds(engineTrack.Length);
                                    _LabellerData.TrackInfo.Add(trackInfo);
                                }
                            }
                            string discTitle;
                            string discPerformer;
                            string discComment;
                            sourceDisc.GetCDText(out discTitle, out discPerformer, out discComment);
                            _LabellerData.DiscTitle = discTitle;
                            _LabellerData.DiscPerformer = discPerformer;
                            // The disc title falls back to WMPTitle; the performer has no fallback
                            // here and is settled in the labeller command.
                            if (string.IsNullOrEmpty(_LabellerData.DiscTitle))
                            {
                                _LabellerData.DiscTitle = sourceDisc.WMPTitle;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Re-checks the service each time, then chooses by the snapshot's logical type. Audio
        /// discs send every track and the disc totals to RunAudio. Blu-ray and VCD discs send a
        /// volume label to RunData, and any other type sends label, size and a time stamp to
        /// RunData. Nothing happens without a snapshot.
        /// </summary>
        private void cmdBindingDiscLabeler_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Service service = PluginMgr.Current.ServiceList["RcLabeller"];
            if (service != null)
            {
                DiscLabeller labeller = service.GetService(typeof(DiscLabeller)) as DiscLabeller;
                if (labeller != null && labeller.IsInstalled && _LabellerData != null)
                {
                    if (_LabellerData.SourceLogicalType == MediaLogicalType.MediaLogicalTypeAudio ||
                        _LabellerData.SourceLogicalType == MediaLogicalType.MediaLogicalTypeAudioData ||
                        _LabellerData.SourceLogicalType == MediaLogicalType.MediaLogicalTypeAudioMixed)
                    {
                        // Labeller wants all tracks to be specified w/o notcie we are trying to be smart here, 
                        // assigning real artist or various artists.  If there are gaps in the track/artist
                        // fill in the gaps with appropriate choices.
                        bool sameArtist = true;
                        string lastArtist = string.Empty;
                        int trackn = 1;
                        // Example: artists "A", "A" and empty become "A", "A" and the
                        // unknown-artist text. The third differs from the first track's artist, so
                        // the disc performer becomes the unknown-artist text. An empty second
                        // title becomes the track word followed by "02".
                        foreach (Track track in _LabellerData.TrackInfo)
                        {
                            if (string.IsNullOrEmpty(track.Title))
                            {
                                track.Title = string.Format("{0} {1:D2}", ValletraCentralFx.Properties.Resources.RcsTrack, trackn);
                            }
                            if (string.IsNullOrEmpty(track.Artist))
                            {
                                track.Artist = ValletraCentralFx.Properties.Resources.RcsUnknownArtist;
                            }
                            if (string.IsNullOrEmpty(lastArtist))
                            {
                                lastArtist = track.Artist;
                            }
                            else if (lastArtist != track.Artist)
                            {
                                sameArtist = false;
                            }
                            labeller.AddTrack(track.Title, track.Artist, track.Duration);
                            ++trackn;
                        }
                        // Only an empty performer is replaced. With no tracks at all, lastArtist
                        // stays empty and sameArtist stays true, so the performer is set to the
                        // empty string.
                        if (string.IsNullOrEmpty(_LabellerData.DiscPerformer))
                        {
                            if (sameArtist)
                            {
                                _LabellerData.DiscPerformer = lastArtist;
                            }
                            else 
                            {
                                _LabellerData.DiscPerformer = ValletraCentralFx.Properties.Resources.RcsUnknownArtist;
                            }
                        }
                        labeller.DiscTitle = _LabellerData.DiscTitle;
                        labeller.Artist = _LabellerData.DiscPerformer;
                        // Disc length is derived from UsedSectors, the same conversion
                        // GetLabellerInfo used for each track's length.
                        labeller.DiscDuration = DiscTaskHelper.SectorsToSeconds(_LabellerData.UsedSectors);
                        labeller.RunAudio();
                    }
                    else if (_LabellerData.SourceLogicalType == MediaLogicalType.MediaLogicalTypeBluRay ||
                             _LabellerData.SourceLogicalType == MediaLogicalType.MediaLogicalTypeVCD)
                    {
                        if (string.IsNullOrEmpty(_LabellerData.VolumeLabel))
                        {
                            _LabellerData.VolumeLabel = Properties.Resources.Copy_VideoDisc;
                        }
                        labeller.DiscTitle = _LabellerData.VolumeLabel;
                        labeller.RunData();
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(_LabellerData.VolumeLabel))
                        {
                            _LabellerData.VolumeLabel = ValletraCentralFx.Properties.Resources.RcsDefaultVolumeLabel;
                        }
                        labeller.DiscTitle = _LabellerData.VolumeLabel;
                        // DiscSize is twice UsedSectors, and Description is the current local time
                        // in the current culture's default format.
                        labeller.DiscSize = _LabellerData.UsedSectors * 2;
                        labeller.Description = DateTime.Now.ToString();
                        labeller.RunData();
                    }
                }
            }
        }

        private void cmdBindingSave_Executed(object sender, ExecutedRoutedEventArgs e)
        {

        }

        /// <summary>
        /// Dismissing an error returns to setup and re-enables the controls without restarting the
        /// job.
        /// </summary>
        private void cmdBindingErrorOk_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.TaskUIState = TaskUIState.TaskUI;
            EnableControls();
        }

        /// <summary>
        /// A failure while burning a staged image retries only the burn of the saved image; any
        /// other failure restarts from the beginning, including image creation in staged mode.
        /// </summary>
        private void cmdBindingErrorRetry_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.TaskUIState = TaskUIState.TaskUI;

            if (StagedCopyEnabled() && _currentDiscTask == _discRecordImage)
            {
                BurnImage(StartDiscTaskType.DiscTaskTypeOverBurn);
            }
            else
            {
                StartCopy();
            }

        }

        private void cmdBindingErrorCancel_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            this.TaskUIState = TaskUIState.TaskUI;
            EnableControls();
        }

        private void cmdBindingErrorExplain_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Valletra.WPF.Utils.Help.LaunchHelp("RC_Online_Help.chm::/rc_main_copy_error.html");
        }

        /// <summary>
        /// If reading the settings throws, the error is traced and both flags keep their previous
        /// values.
        /// </summary>
        private void LoadOptions()
        {
            try
            {
                _verifyEnabled = Properties.Settings.Default.VerifyEnabled;
                _stageEnabled = Properties.Settings.Default.StageEnabled;
            }
            catch (Exception ex)
            {
                UTrace.TraceOut.Error(ex);
            }
        }

        /// <summary>
        /// A copy goes through the image when the stage option is set, and also whenever source and
        /// destination are the same drive, whatever the option says.
        /// </summary>
        private bool StagedCopyEnabled()
        {
            return _stageEnabled || SingleDriveSelected();
        }
    }
}
