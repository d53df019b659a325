// Stand-in for the host application's string table (ValletraCentralFx.Properties.Resources): the
// Rcs* texts that the plug-ins read, in plain English.
namespace ValletraCentralFx.Properties
{
    public static class Resources
    {
        public static string RcsCanceling { get { return "Canceling..."; } }
        public static string RcsDefaultVolumeLabel { get { return "My Disc"; } }
        public static string RcsErrFileMissing { get { return "The file cannot be found"; } }
        public static string RcsErrIncompatibleMedia { get { return "The disc in the drive cannot be used for this task."; } }
        public static string RcsErrWriteErrorRetry { get { return "An error occurred while writing the disc. Insert another disc and try again."; } }
        public static string RcsErrorBUR { get { return "The disc could not be written because the drive ran out of data (buffer underrun)."; } }
        public static string RcsErrorCode { get { return "Error code: "; } }
        public static string RcsErrorDriveBusy { get { return "The drive {0} is in use by another task ({1})."; } }
        public static string RcsErrorNoPowerIBM { get { return "The disc was not finalized."; } }
        public static string RcsErrorReadDisc { get { return "An error occurred while reading the disc."; } }
        public static string RcsErrorVerify { get { return "The disc does not match its source: verification failed."; } }
        public static string RcsFormatNonBlankDVDRW { get { return "The rewritable disc is not blank. Format it now?"; } }
        public static string RcsNoDriveDetected { get { return "No disc drive was detected."; } }
        public static string RcsNotSupported { get { return "The disc in the drive is not supported. "; } }
        public static string RcsPleaseInsertDisc { get { return "Please insert a disc"; } }
        public static string RcsReadingDisc { get { return "Reading disc..."; } }
        public static string RcsRecording { get { return "Recording..."; } }
        public static string RcsRecordingAndVerifying { get { return "Recording and verifying..."; } }
        public static string RcsSavingImage { get { return "Saving image..."; } }
        public static string RcsTaskCompleteSuccess { get { return "The task completed successfully."; } }
        public static string RcsTrack { get { return "Track"; } }
        public static string RcsUnknownArtist { get { return "Unknown Artist"; } }
        public static string RcsVerifying { get { return "Verifying..."; } }
        public static string RcsWarnDLUnfinalized { get { return "The double-layer disc was not finalized and may not play in DVD-ROM drives."; } }

        public static string RcsErrDiskSpaceFormat(object neededSpace)
        {
            return string.Format("There is not enough free space for the image: {0} are needed.", neededSpace);
        }

        public static string RcsRecordingMultipleCopyFormat(object copy, object copies)
        {
            return string.Format("Recording copy {0} of {1}...", copy, copies);
        }

        public static string RcsRecordingAndVerifyingMultipleCopyFormat(object copy, object copies)
        {
            return string.Format("Recording and verifying copy {0} of {1}...", copy, copies);
        }

        public static string RcsRecordingMultipleCopyCompletedFormat(object copy, object copies)
        {
            return string.Format("Copy {0} of {1} completed.", copy, copies);
        }
    }
}
