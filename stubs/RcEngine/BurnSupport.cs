// Stand-in for the support library Valletra.RCPlugin.RcBurnSupport: drive lists on combo boxes,
// the burn dialogs and prompts, the advanced burn options page, and text helpers over the
// simulated engine (RCEngineLib).
using System;
using System.Collections.Generic;
using System.Media;
using System.Windows;
using System.Windows.Controls;
using RCEngineLib;
using Sonic.PluginFramework;
using Valletra.WPF.Windows;
using ValletraCentralFx.Framework;
using FxResources = ValletraCentralFx.Properties.Resources;

namespace Valletra.RCPlugin.RcBurnSupport
{
    public enum DiscToolsDlgResult { Cancelled, Finished }

    /// <summary>An entry of a drive combo box.</summary>
    public class DriveItem
    {
        internal DriveItem(DrivePx drive)
        {
            Drive = drive;
        }

        public DrivePx Drive { get; private set; }
        public int EngineIndex { get { return Drive.index; } }
        public string Description { get { return Drive.GetDescription(PluginMgr.Current.Language); } }

        public override string ToString()
        {
            return Description;
        }
    }

    /// <summary>The engine's drives, shown in a combo box, the first one selected.</summary>
    public class DriveList : List<DriveItem>
    {
        private readonly ComboBox _comboBox;

        public DriveList(EnginePx engine, ComboBox comboBox)
        {
            foreach (DrivePx drive in engine.Drives)
                Add(new DriveItem(drive));
            _comboBox = comboBox;
            _comboBox.ItemsSource = this;
            if (Count > 0)
                _comboBox.SelectedIndex = 0;
        }

        public DriveItem GetSelectedItem()
        {
            return _comboBox.SelectedItem as DriveItem;
        }

        public DrivePx GetSelectedDrive()
        {
            DriveItem item = GetSelectedItem();
            return item == null ? null : item.Drive;
        }
    }

    public static class CommonBurnDlg
    {
        /// <summary>Ejects the disc; with the tray open (no disc), puts the ejected disc back.</summary>
        public static void HandleEjectButtonClick(DrivePx drive, RcTaskUI taskUI)
        {
            if (drive != null)
                drive.Eject(!drive.get_Disc(DiscInfoType.DiscInfoTypeCurrent).Valid);
        }

        /// <summary>Locks the drive for the page; says why when it cannot.</summary>
        public static bool TryLockPath(DrivePx drive, RcTaskUI taskUI)
        {
            if (drive == null)
            {
                MessageBoxWindow.Show(RxCertificates.ProductName, FxResources.RcsNoDriveDetected, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }
            if (taskUI.TryLockPath(drive.Folder))
                return true;
            MessageBoxWindow.Show(RxCertificates.ProductName, string.Format(FxResources.RcsErrorDriveBusy, drive.GetDescription(PluginMgr.Current.Language), "another page"), MessageBoxButton.OK, MessageBoxImage.Stop);
            return false;
        }

        public static MessageBoxResult PromptForMedia(RcTaskUI taskUI, DrivePx drive, NeedMediaType mediaType)
        {
            return PromptForMediaWithText(taskUI, drive, string.Empty, mediaType);
        }

        public static MessageBoxResult PromptForMediaWithText(RcTaskUI taskUI, DrivePx drive, string text, NeedMediaType mediaType)
        {
            string kind = (mediaType & (NeedMediaType.MediaNeededDVD9 | NeedMediaType.needMediaDVDDL)) != 0 ? " (double-layer)" : string.Empty;
            string prompt = string.Format("{0}{1}{2} into {3}.", text, FxResources.RcsPleaseInsertDisc, kind, drive.GetDescription(PluginMgr.Current.Language));
            return PluginMgr.Current.ShowMessageBox(taskUI, prompt, MessageBoxButton.OKCancel, MessageBoxImage.Information);
        }
    }

    /// <summary>The disc tools dialog; its format tool erases the disc in the drive.</summary>
    public class DiscToolsDlg : Window
    {
        public DiscToolsDlg(RcTaskUI owner, DrivePx drive, ToolTaskType toolTask)
        {
            Title = RxCertificates.ProductName;
            Owner = GetWindow(owner);
            SizeToContent = SizeToContent.WidthAndHeight;
            Button format = new Button { Content = "Format the disc in " + drive.GetDescription(PluginMgr.Current.Language), Margin = new Thickness(20) };
            format.Click += delegate
            {
                System.IO.File.Delete(drive.DiscPath);
                DiscToolsDlgResult = DiscToolsDlgResult.Finished;
                Close();
            };
            Content = format;
        }

        public DiscToolsDlgResult DiscToolsDlgResult { get; private set; }
    }

    /// <summary>The advanced burn options page: whether Blu-ray discs get a UDF 2.5 file system.</summary>
    public class AdvancedOptions : UserControl
    {
        private static bool _useUdf25;
        private readonly CheckBox _udf = new CheckBox { Content = "Use the UDF 2.5 file system for Blu-ray discs" };

        public AdvancedOptions()
        {
            _udf.IsChecked = _useUdf25;
            Content = _udf;
        }

        public void OnSave()
        {
            _useUdf25 = _udf.IsChecked == true;
        }

        public void OnRestoreDefaults()
        {
            _udf.IsChecked = false;
        }
    }

    public static class BurnTaskHelper
    {
        public static void PlaybackDINGSound()
        {
            SystemSounds.Asterisk.Play();
        }
    }

    public static class DiscTaskHelper
    {
        /// <summary>For example "DVD-R disc BACKUP, 1.5 MB used"; noDiscText without a disc.</summary>
        public static string GetDiscTypeString(DiscPx disc, string noDiscText)
        {
            if (disc == null || !disc.Valid)
                return noDiscText;
            string kind = disc.BD ? "BD-R" : disc.DVD9 ? "DVD+R DL" : "DVD-R";
            return string.Format("{0} disc {1}, {2} used", kind, disc.VolumeLabel, FormatKB(disc.Used * 2)).Replace("  ", " ");
        }

        public static string FormatKB(long kb)
        {
            if (kb >= 1024 * 1024)
                return string.Format("{0:0.0} GB", kb / (1024.0 * 1024.0));
            return kb >= 1024 ? string.Format("{0:0.0} MB", kb / 1024.0) : string.Format("{0} KB", kb);
        }

        public static string FormatProgressTextKB(TaskProgressPx progress)
        {
            return string.Format("{0} of {1}", FormatKB(progress.DoneKB), FormatKB(progress.TotalKB));
        }

        public static string GetSenseError(TaskErrorPx error)
        {
            return error.SenseText ?? string.Empty;
        }

        /// <summary>The drive in use and the engine that holds it.</summary>
        public static string CreateDriveBusyString(DiscTaskPx discTask)
        {
            string holder;
            discTask.drive.IsAvailable(out holder);
            return string.Format(FxResources.RcsErrorDriveBusy, discTask.drive.GetDescription(PluginMgr.Current.Language), holder);
        }

        /// <summary>Audio sectors to seconds: 75 sectors a second.</summary>
        public static int SectorsToSeconds(long sectors)
        {
            return (int)(sectors / 75);
        }
    }
}
