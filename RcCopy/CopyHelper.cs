using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;

using Valletra.RCPlugin.Copy.Properties;
using Valletra.RCPlugin.RcBurnSupport;
using RCEngineLib;
using ValletraCentralFx.Framework;
using RxFrameworkRes = ValletraCentralFx.Properties.Resources;
using PluginFramework = Sonic.PluginFramework;
using UTrace = Sonic.PluginFramework.UTrace;

namespace Valletra.RCPlugin.Copy
{
	/// <summary>
	/// Static helpers that turn engine result codes into the error data and task state shown by the
	/// copy task UI, and that keep the list of recent images.
	/// </summary>
	class CopyHelper
	{
        /// <summary>
        /// Maps a failure reported when a task starts to error text and buttons. Every code except
        /// a cancel ends in StartupError. User and task cancels end in Cancelled with the error
        /// data left as just reset.
        /// </summary>
        public static void ShowStartupError(ProjectResultType error, RcTaskUI copyUI, DiscTaskPx discTask)
        {
			// Set our defaults
			copyUI.ErrorData.Reset();
			bool drivePopup = false;
			bool changeTaskState = true;

			switch (error)
			{
				case ProjectResultType.RC_BadSource:
					// Show explain and set the error buttons
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_ErrSourceCantCopy;
                    copyUI.ErrorData.ShowExplain = true;
					break;
				case ProjectResultType.RC_BadSourceCCI:
					// Show explain and set the error buttons
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_ErrSCMSSource;
					copyUI.ErrorData.ShowExplain = true;
					break;
				case ProjectResultType.RC_DVDBadSource:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_DVDReaderCantCopy;
					break;
				case ProjectResultType.RC_NoDVDSuppport:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_NoDVDSupport;
					break;
                case ProjectResultType.RC_NoDVD9Suppport:
                    copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
                    copyUI.ErrorData.Text = Resources.Copy_NoDVD9Support;
                    break;
                case ProjectResultType.RC_NoBD25Support:
                    copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
                    copyUI.ErrorData.Text = Resources.Copy_NoBDSupport;
                    break;
                case ProjectResultType.RC_NoCDSuppport:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_NoCDSupport;
					break;
                case ProjectResultType.RC_ImageFileNotISO:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_ErrImgISO;
					break;
                case ProjectResultType.RC_ImageFSFAT32Exceeds4GB:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_ErrImgFat32;
					break;
				case ProjectResultType.RC_NoImageSelected:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancelHelp;
					copyUI.ErrorData.Text = Resources.Copy_NoImageSelected;
					break;
				case ProjectResultType.RC_WriteIncompatibleMediaType:
					// Show explain and set the error buttons
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = RxFrameworkRes.RcsErrIncompatibleMedia;
					copyUI.ErrorData.ShowExplain = true;
					break;
				case ProjectResultType.RC_DestTooSmall:
				case ProjectResultType.RC_ImageTooBigForDest:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
					copyUI.ErrorData.Text = Resources.Copy_ErrDestSize;
					break;
				case ProjectResultType.RC_NotValidImageFile:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_ImageNotValid;
					break;
				case ProjectResultType.RC_DriveBusy:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
                    copyUI.ErrorData.Text = DiscTaskHelper.CreateDriveBusyString(discTask);
					break;
				case ProjectResultType.RC_DifferentMediaTypes:
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					copyUI.ErrorData.Text = Resources.Copy_IncompatibleMediaTypes;
					break;
				case ProjectResultType.RC_UserCanceled:
				case ProjectResultType.RC_TaskCanceled:
					// We don't need to show an error here
					changeTaskState = false;
					break;
				case ProjectResultType.RC_DriveNotFound:
				case ProjectResultType.RC_DriveNoImage:
					copyUI.ErrorData.Text = RxFrameworkRes.RcsNoDriveDetected;
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
					break;
				default:
					// Any code not listed gets the generic write-retry text with OK/Cancel. For
					// every code except E_General, the enum name is appended after a blank line
					// and prefixed by RcsErrorCode.
					StringBuilder stringBuilder = new StringBuilder();
					stringBuilder.Append(RxFrameworkRes.RcsErrWriteErrorRetry);
					// If there's an error code show it to the user
					if (error != ProjectResultType.E_General)
					{
						stringBuilder.AppendLine();
						stringBuilder.AppendLine();
						stringBuilder.Append(RxFrameworkRes.RcsErrorCode);
						stringBuilder.Append(error.ToString());
					}
					copyUI.ErrorData.Text = stringBuilder.ToString();
					copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
					break;
			}

			// Pop up the drive's interface if we need to
			if (drivePopup)
                discTask.drive.Eject(false);

			// Change the task state if we need to
			if (changeTaskState)
				copyUI.TaskUIState = TaskUIState.StartupError;
			else
				copyUI.TaskUIState = TaskUIState.Cancelled;
		}

		/// <summary>
		/// Determine the task UI state and display the appropriate error.
		/// Some will set the error text here, and others will
		/// allow dialogs to be raised that have predefined text.
		/// </summary>
		/// <param name="Error"></param>
		/// <param name="copyUI"></param>
		/// <param name="discTask"></param>
		/// <param name="discWriting"></param>
        public static void ShowErrorInfo(TaskErrorPx Error, RcTaskUI copyUI, DiscTaskPx discTask, bool discWriting)
		{
			// Make sure the error object is set to defaults before we start
			copyUI.ErrorData.Reset();
			// Only a format dialog that ends Finished sets this. It leaves TaskUIState untouched,
			// so the task is not moved to Error.
			bool retryError = false;

            // Verify errors need special care
            if (discTask.CurrentPhase == StartDiscTaskType.RC_TaskVerify)
            {
                // During the verify phase every code, including cancels and the cases below, gets
                // the verify text. Buttons and the other fields keep their Reset values.
                copyUI.ErrorData.Text = RxFrameworkRes.RcsErrorVerify;
            }
            else
            {
                switch (Error.Error)
                {
                    // User-defined errors
                    case ProjectResultType.RC_BURBlankDVDMedia:
                        // Show explain and set the error buttons
                        copyUI.ErrorData.Text = RxFrameworkRes.RcsErrorBUR;
                        copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
                        copyUI.ErrorData.ShowAdvanced = true;
                        copyUI.ErrorData.AdvancedText = DiscTaskHelper.GetSenseError(Error);
                        copyUI.ErrorData.ShowExplain = true;
                        break;

                    case ProjectResultType.RC_DiscNotFinalized:
                        // Explain, no Cancel button
                        copyUI.ErrorData.Text = RxFrameworkRes.RcsErrorNoPowerIBM;
                        copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
                        break;

                    case ProjectResultType.RC_DiscMustFormat:
                        // Custom flow, so don't use the MessageBoxEx
                        MessageBoxResult answer = PluginFramework.PluginMgr.Current.ShowMessageBox(copyUI, RxFrameworkRes.RcsFormatNonBlankDVDRW, MessageBoxButton.YesNo, MessageBoxImage.Question);
                        // Answering No, or closing the format dialog without Finished, leaves
                        // ErrorData as just reset with no text, and the task still goes to Error.
                        if (answer == MessageBoxResult.Yes)
                        {
                            DiscToolsDlg dlg = new DiscToolsDlg(copyUI, discTask.drive, ToolTaskType.RC_FormatTask);
                            dlg.ShowDialog();
                            if (dlg.DiscToolsDlgResult == DiscToolsDlgResult.Finished)
                            {
                                // Keep the Disc UI in the Finished state
                                retryError = true;
                            }
                        }
                        break;

                    // Requires discTask to be a CreateImageTaskPx. Otherwise the as-cast gives
                    // null and reading NeededKB throws NullReferenceException.
                    case ProjectResultType.RC_CreateImage_NotEnoughSpace:
                        // Cast things to allow accessors
                        CreateImageTaskPx createIT = discTask as CreateImageTaskPx;

                        // Show explain and set the error buttons
                        copyUI.ErrorData.Text = Resources.Copy_ErrGIWriteFormat(DiscTaskHelper.FormatKB(createIT.NeededKB));
                        copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
                        copyUI.ErrorData.ShowAdvanced = true;
                        copyUI.ErrorData.AdvancedText = DiscTaskHelper.GetSenseError(Error);
                        copyUI.ErrorData.ShowExplain = true;
                        break;

                    case ProjectResultType.RC_NotValidImageFile:
                        copyUI.ErrorData.ErrorButtons = ErrorButtons.OkHelp;
                        copyUI.ErrorData.Text = Resources.Copy_ImageNotValid;
                        break;

                    // The text depends on discWriting: write-retry or read-disc. The bare enum
                    // name is added after a blank line unless the code is E_General or S_Canceled,
                    // and the sense data goes into the advanced text.
                    default:
                        StringBuilder details = new StringBuilder();
                        // Append any special error information
                        if (discWriting)
                        {
                            details.Append(RxFrameworkRes.RcsErrWriteErrorRetry);
                        }
                        else
                        {
                            details.Append(RxFrameworkRes.RcsErrorReadDisc);
                        }
                        // If there's an error code and it's not
                        // user canceled show it to the user
                        if (Error.Error != ProjectResultType.E_General &&
                            Error.Error != ProjectResultType.S_Canceled)
                        {
                            details.AppendLine();
                            details.AppendLine();
                            details.Append(Error.Error.ToString());
                        }
                        // Set the error text
                        copyUI.ErrorData.Text = details.ToString();

                        // Set the advanced information
                        copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
                        copyUI.ErrorData.ShowAdvanced = true;
                        copyUI.ErrorData.AdvancedText = DiscTaskHelper.GetSenseError(Error);
                        copyUI.ErrorData.ShowExplain = true;
                        break;
                }
            }

            	// Change the task state if necessary
			if (retryError == false)
				copyUI.TaskUIState = TaskUIState.Error;
		}

		/// <summary>
		/// Add the (last or current) image file to the imagecollection (mru)
		/// </summary>
		internal static void AddImageFileToImageCollection(string fileName)
		{
			// Modify filename if necessary to point to * main * gi file in image
            string mainGIPath = CopyHelper.MainGIPath(fileName);
			// A numbered part such as "disc (2).gi" is stored as "disc.gi" only when that file
			// exists. Otherwise the path given is stored as it is.
			if (!File.Exists(mainGIPath))
                mainGIPath = fileName;

			// Add file to list of recently used Images
			if (Settings.Default.ImageCollection == null)
				Settings.Default.ImageCollection = new StringCollection();
			// Search image collection for occurrences of mainGIPath and delete them
			Stack<string> strings = new Stack<string>();
            // Matches are collected first and removed afterwards, because changing a
            // StringCollection while enumerating it makes the enumerator throw. Full paths are
            // compared ignoring case, so relative or differently cased entries for the same file
            // are removed too.
            foreach (string s in Settings.Default.ImageCollection)
            {
                if (0 == string.Compare(Path.GetFullPath(s), Path.GetFullPath(mainGIPath), true))
                    strings.Push(s);
            }
            foreach (string s in strings)
            {
                Settings.Default.ImageCollection.Remove(s);
            }

            // Index 0 is always the most recent image, and after the removal above each path
            // appears once.
            Settings.Default.ImageCollection.Insert(0, mainGIPath);

            // Trims from the end, where the oldest entries are. With 10 stored and one inserted,
            // the entry now at index 10 is dropped.
            while (Settings.Default.ImageCollection.Count > 10 /* 10 recently used images is our current UI limit */)
                Settings.Default.ImageCollection.RemoveAt(10);

            // Persists the user settings, then reloads them so Default holds what was stored.
            Settings.Default.Save();
            Settings.Default.Reload();
		}

		/// <summary>
		/// Converts the input string from sub/fileset->index.gi, or
		/// from index (x).gi to index.gi
		/// </summary>
		/// <param name="giPath"></param>
		/// <returns></returns>
		internal static string MainGIPath(string giPath)
		{
			// Null gives null. A path whose extension is not .gi (case ignored) comes back
			// unchanged.
			if (null == giPath)
				return null;

			// Anything that throws below is traced and the input path is returned unchanged. That
			// includes a "(" at the start of the name, where Substring(i - 1) is out of range, and
			// an empty or non-numeric number.
			try
			{
				string fileName = giPath;
				string extension = Path.GetExtension(fileName);
				// Ignore non-gi
				if (0 != string.Compare(extension, ".gi", true))
					return fileName;

				string name = Path.GetFileNameWithoutExtension(fileName);

				// Only a name ending in " (n)" is rewritten, and only when n, with underscores
				// removed, parses to a nonzero Int32. A name ending in "(0)" is kept.
				if (!string.IsNullOrEmpty(name) &&
					name.EndsWith(")"))
				{
					// Seek back to the point right before the " ("
					int i = name.LastIndexOf("(");
					if (-1 != i && " " == name.Substring(i - 1, 1))
					{
						// Parse the string out between "(" and ")"
						int endIndex = name.Length;
						// For example, "disc (2)" has length 8 with "(" at 5. The text between is
						// Substring(6, 1) = "2", and Remove(4, 4) leaves "disc", so C:\img\disc
						// (2).gi becomes C:\img\disc.gi.
						string numString = name.Substring(i + 1, endIndex - i - 2).Replace("_", string.Empty);

						// The trailing separator is trimmed before one is added, so a root
						// directory such as C:\ does not give a doubled separator.
						if (0 != Convert.ToInt32(numString))
						{
							// Convert <name> (01).gi to <name>.gi
							fileName = Path.GetDirectoryName(fileName).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar + name.Remove(i - 1, endIndex - i + 1) + extension;
						}
					}
				}

				return fileName;
			}
			catch (Exception e)
			{
				UTrace.TraceOut.Error(e);
			}

			return giPath;
		}
        /// <summary>
        /// For Copy Plugin - Create ISO
        /// Determine the task UI state and display the appropriate error.
        /// Some will set the error text here, and others will
        /// allow dialogs to be raised that have predefined text.
        /// </summary>
        /// <param name="Error"></param>
        /// <param name="copyUI"></param>
        /// <param name="discTask"></param>
        /// <param name="discWriting"></param>
        public static void ShowSaveImageErrorInfo(TaskErrorPx Error, RcTaskUI copyUI, DiscTaskPx discTask, bool discWriting)
        {
            // Only these two codes get image-specific handling, and they apply even during the
            // verify phase. Every other code goes through ShowErrorInfo, which resets ErrorData
            // itself. The not-enough-space branch has the same precondition as in ShowErrorInfo:
            // discTask must be a CreateImageTaskPx, or reading NeededKB throws.
            if (Error.Error == ProjectResultType.RC_CreateImage_NotEnoughSpace)
            {
                // Make sure the error object is set to defaults before we start
                copyUI.ErrorData.Reset();

                // Show explain and set the error buttons
                // Cast things to allow accessors
                CreateImageTaskPx createIT = discTask as CreateImageTaskPx;
                copyUI.ErrorData.Text = Resources.Copy_ErrGIWriteToSelectedDriveFormat(DiscTaskHelper.FormatKB(createIT.NeededKB));
                copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
                copyUI.ErrorData.ShowAdvanced = true;
                copyUI.ErrorData.AdvancedText = DiscTaskHelper.GetSenseError(Error);
                copyUI.ErrorData.ShowExplain = true;

                // Change the task state if necessary (Error condition)
                copyUI.TaskUIState = TaskUIState.Error;
            }
            else if (Error.Error == ProjectResultType.E_General)
            {
                // Make sure the error object is set to defaults before we start
                copyUI.ErrorData.Reset();

                // Present read error to the user
                copyUI.ErrorData.Text = RxFrameworkRes.RcsErrorReadDisc;
                // E_General here always gets the read-disc text, whatever discWriting is.
                copyUI.ErrorData.ErrorButtons = ErrorButtons.OkCancel;
                copyUI.ErrorData.ShowAdvanced = true;
                copyUI.ErrorData.AdvancedText = DiscTaskHelper.GetSenseError(Error);
                copyUI.ErrorData.ShowExplain = true;

                // Change the task state if necessary (Error condition)
                copyUI.TaskUIState = TaskUIState.Error;
            }
            else
            {
                // For those errors we don't handle, go back to the common error handler
                ShowErrorInfo(Error, copyUI, discTask, discWriting);
            }
        }
    }
}
