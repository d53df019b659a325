#pragma warning disable 1591

namespace RcData.Properties {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("DMKSoftware.CodeGenerators.Tools.StronglyTypedResourceBuilderEx", "2.0.0.0")]
    public sealed class Resources {
              
        private static global::System.Resources.ResourceManager _resourceManager;
        
        private static global::System.Globalization.CultureInfo _resourceCulture;

        private Resources() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(_resourceManager, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Valletra.RCPlugin.RcData.Properties.Resources", typeof(Resources).Assembly);
                    _resourceManager = temp;
                }
                return _resourceManager;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return _resourceCulture;
            }
            set {
                _resourceCulture = value;
            }
        }
        
        public static string StrAdd {
            get {
                return ResourceManager.GetString("StrAdd", _resourceCulture);
            }
        }
        
        public static string StrADO_AppIDLabel {
            get {
                return ResourceManager.GetString("StrADO_AppIDLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_AutoLoadAppendable {
            get {
                return ResourceManager.GetString("StrADO_AutoLoadAppendable", _resourceCulture);
            }
        }
        
        public static string StrADO_DataPrepLabel {
            get {
                return ResourceManager.GetString("StrADO_DataPrepLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_DiscSpanningLabel {
            get {
                return ResourceManager.GetString("StrADO_DiscSpanningLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_FileDateTimeLabel {
            get {
                return ResourceManager.GetString("StrADO_FileDateTimeLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_MasteredLabel {
            get {
                return ResourceManager.GetString("StrADO_MasteredLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_MasteringOptionsLabel {
            get {
                return ResourceManager.GetString("StrADO_MasteringOptionsLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_OriginalLabel {
            get {
                return ResourceManager.GetString("StrADO_OriginalLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_PublisherLabel {
            get {
                return ResourceManager.GetString("StrADO_PublisherLabel", _resourceCulture);
            }
        }
        
        public static string StrADO_VolDescLabel {
            get {
                return ResourceManager.GetString("StrADO_VolDescLabel", _resourceCulture);
            }
        }
        
        public static string StrAdvancedDataDiscOptionTitle {
            get {
                return ResourceManager.GetString("StrAdvancedDataDiscOptionTitle", _resourceCulture);
            }
        }
        
        public static string StrBackBtn {
            get {
                return ResourceManager.GetString("StrBackBtn", _resourceCulture);
            }
        }
        
        public static string StrBDSize {
            get {
                return ResourceManager.GetString("StrBDSize", _resourceCulture);
            }
        }
        
        public static string StrBO_BurnOptionsLabel {
            get {
                return ResourceManager.GetString("StrBO_BurnOptionsLabel", _resourceCulture);
            }
        }
        
        public static string StrBO_FastestBurn {
            get {
                return ResourceManager.GetString("StrBO_FastestBurn", _resourceCulture);
            }
        }
        
        public static string StrBO_SafeBurn {
            get {
                return ResourceManager.GetString("StrBO_SafeBurn", _resourceCulture);
            }
        }
        
        public static string StrBO_SafestBurn {
            get {
                return ResourceManager.GetString("StrBO_SafestBurn", _resourceCulture);
            }
        }
        
        public static string StrBootableDiscTitle {
            get {
                return ResourceManager.GetString("StrBootableDiscTitle", _resourceCulture);
            }
        }
        
        public static string StrBootableFloppy {
            get {
                return ResourceManager.GetString("StrBootableFloppy", _resourceCulture);
            }
        }
        
        public static string StrBootableHDImage {
            get {
                return ResourceManager.GetString("StrBootableHDImage", _resourceCulture);
            }
        }
        
        public static string StrBootFilesFilter {
            get {
                return ResourceManager.GetString("StrBootFilesFilter", _resourceCulture);
            }
        }
        
        public static string StrCancel {
            get {
                return ResourceManager.GetString("StrCancel", _resourceCulture);
            }
        }
        
        public static string StrCannotRename {
            get {
                return ResourceManager.GetString("StrCannotRename", _resourceCulture);
            }
        }
        
        public static string StrCatEmail {
            get {
                return ResourceManager.GetString("StrCatEmail", _resourceCulture);
            }
        }
        
        public static string StrCatFinancial {
            get {
                return ResourceManager.GetString("StrCatFinancial", _resourceCulture);
            }
        }
        
        public static string StrCatMusic {
            get {
                return ResourceManager.GetString("StrCatMusic", _resourceCulture);
            }
        }
        
        public static string StrCatMyRecordedTV {
            get {
                return ResourceManager.GetString("StrCatMyRecordedTV", _resourceCulture);
            }
        }
        
        public static string StrCatPhotos {
            get {
                return ResourceManager.GetString("StrCatPhotos", _resourceCulture);
            }
        }
        
        public static string StrCatProductivity {
            get {
                return ResourceManager.GetString("StrCatProductivity", _resourceCulture);
            }
        }
        
        public static string StrCatVideo {
            get {
                return ResourceManager.GetString("StrCatVideo", _resourceCulture);
            }
        }
        
        public static string StrCDSize {
            get {
                return ResourceManager.GetString("StrCDSize", _resourceCulture);
            }
        }
        
        public static string StrChangedSince {
            get {
                return ResourceManager.GetString("StrChangedSince", _resourceCulture);
            }
        }
        
        public static string StrConfirmDeleteSelected {
            get {
                return ResourceManager.GetString("StrConfirmDeleteSelected", _resourceCulture);
            }
        }
        
        public static string StrDataDiscOptionTitle {
            get {
                return ResourceManager.GetString("StrDataDiscOptionTitle", _resourceCulture);
            }
        }
        
        public static string StrDataDiscTaskDesc {
            get {
                return ResourceManager.GetString("StrDataDiscTaskDesc", _resourceCulture);
            }
        }
        
        public static string StrDataDiscTaskMenuTitle {
            get {
                return ResourceManager.GetString("StrDataDiscTaskMenuTitle", _resourceCulture);
            }
        }
        
        public static string StrDataDiscTaskTitle {
            get {
                return ResourceManager.GetString("StrDataDiscTaskTitle", _resourceCulture);
            }
        }
        
        public static string StrDDO_CDOptionsLabel {
            get {
                return ResourceManager.GetString("StrDDO_CDOptionsLabel", _resourceCulture);
            }
        }
        
        public static string StrDDO_DAO {
            get {
                return ResourceManager.GetString("StrDDO_DAO", _resourceCulture);
            }
        }
        
        public static string StrDDO_DVDClosed {
            get {
                return ResourceManager.GetString("StrDDO_DVDClosed", _resourceCulture);
            }
        }
        
        public static string StrDDO_DVDOpen {
            get {
                return ResourceManager.GetString("StrDDO_DVDOpen", _resourceCulture);
            }
        }
        
        public static string StrDDO_FileSystemLabel {
            get {
                return ResourceManager.GetString("StrDDO_FileSystemLabel", _resourceCulture);
            }
        }
        
        public static string StrDDO_ISO2 {
            get {
                return ResourceManager.GetString("StrDDO_ISO2", _resourceCulture);
            }
        }
        
        public static string StrDDO_ISOJol {
            get {
                return ResourceManager.GetString("StrDDO_ISOJol", _resourceCulture);
            }
        }
        
        public static string StrDDO_ISOJolUDF {
            get {
                return ResourceManager.GetString("StrDDO_ISOJolUDF", _resourceCulture);
            }
        }
        
        public static string StrDDO_Mode1 {
            get {
                return ResourceManager.GetString("StrDDO_Mode1", _resourceCulture);
            }
        }
        
        public static string StrDDO_Mode2 {
            get {
                return ResourceManager.GetString("StrDDO_Mode2", _resourceCulture);
            }
        }
        
        public static string StrDDO_ModeLabel {
            get {
                return ResourceManager.GetString("StrDDO_ModeLabel", _resourceCulture);
            }
        }
        
        public static string StrDDO_TAOClosed {
            get {
                return ResourceManager.GetString("StrDDO_TAOClosed", _resourceCulture);
            }
        }
        
        public static string StrDDO_TAOOpen {
            get {
                return ResourceManager.GetString("StrDDO_TAOOpen", _resourceCulture);
            }
        }
        
        public static string StrDDO_TypeLabel {
            get {
                return ResourceManager.GetString("StrDDO_TypeLabel", _resourceCulture);
            }
        }
        
        public static string StrDDO_VerifyLabel {
            get {
                return ResourceManager.GetString("StrDDO_VerifyLabel", _resourceCulture);
            }
        }
        
        public static string StrDDO_WriteOnceLabel {
            get {
                return ResourceManager.GetString("StrDDO_WriteOnceLabel", _resourceCulture);
            }
        }
        
        public static string StrDefaultLocations {
            get {
                return ResourceManager.GetString("StrDefaultLocations", _resourceCulture);
            }
        }
        
        public static string StrDestinationCreateImage {
            get {
                return ResourceManager.GetString("StrDestinationCreateImage", _resourceCulture);
            }
        }
        
        public static string StrDestinationImageToolTip {
            get {
                return ResourceManager.GetString("StrDestinationImageToolTip", _resourceCulture);
            }
        }
        
        public static string StrDiscInfoTaskTitle {
            get {
                return ResourceManager.GetString("StrDiscInfoTaskTitle", _resourceCulture);
            }
        }
        
        public static string StrDiscRootName {
            get {
                return ResourceManager.GetString("StrDiscRootName", _resourceCulture);
            }
        }

        public static string StrDLFinalizeWarning {
            get {
                return ResourceManager.GetString("StrDLFinalizeWarning", _resourceCulture);
            }
        }

        public static string StrDragDataHereLabel {
            get {
                return ResourceManager.GetString("StrDragDataHereLabel", _resourceCulture);
            }
        }
        
        public static string StrDVDSize {
            get {
                return ResourceManager.GetString("StrDVDSize", _resourceCulture);
            }
        }
        
        public static string StrErrImageCreation {
            get {
                return ResourceManager.GetString("StrErrImageCreation", _resourceCulture);
            }
        }
        
        public static string StrErrImgFAT32 {
            get {
                return ResourceManager.GetString("StrErrImgFAT32", _resourceCulture);
            }
        }
        
        public static string StrErrNotWritable {
            get {
                return ResourceManager.GetString("StrErrNotWritable", _resourceCulture);
            }
        }
        
        public static string StrErrorDestNotLargeEnough {
            get {
                return ResourceManager.GetString("StrErrorDestNotLargeEnough", _resourceCulture);
            }
        }
        
        public static string StrErrorDestNotLargeEnoughInsertDisc {
            get {
                return ResourceManager.GetString("StrErrorDestNotLargeEnoughInsertDisc", _resourceCulture);
            }
        }
        
        public static string StrErrorDiscVerify {
            get {
                return ResourceManager.GetString("StrErrorDiscVerify", _resourceCulture);
            }
        }
        
        public static string StrErrorGIFilesLimitReached {
            get {
                return ResourceManager.GetString("StrErrorGIFilesLimitReached", _resourceCulture);
            }
        }
        
        public static string StrErrUnableToReadDisc {
            get {
                return ResourceManager.GetString("StrErrUnableToReadDisc", _resourceCulture);
            }
        }
        
        public static string StrErrUnableToWriteImage {
            get {
                return ResourceManager.GetString("StrErrUnableToWriteImage", _resourceCulture);
            }
        }
        
        public static string StrFiles {
            get {
                return ResourceManager.GetString("StrFiles", _resourceCulture);
            }
        }
        
        public static string StrFinalizeTaskTitle {
            get {
                return ResourceManager.GetString("StrFinalizeTaskTitle", _resourceCulture);
            }
        }
        
        public static string StrFolder {
            get {
                return ResourceManager.GetString("StrFolder", _resourceCulture);
            }
        }

        public static string StrImageFilterGICD {
            get {
                return ResourceManager.GetString("StrImageFilterGICD", _resourceCulture);
            }
        }

        public static string StrImageFilterGIDVD {
            get {
                return ResourceManager.GetString("StrImageFilterGIDVD", _resourceCulture);
            }
        }

        public static string StrImageFilterISOCD {
            get {
                return ResourceManager.GetString("StrImageFilterISOCD", _resourceCulture);
            }
        }

        public static string StrImageFilterISODVD {
            get {
                return ResourceManager.GetString("StrImageFilterISODVD", _resourceCulture);
            }
        }

        public static string StrInsertAppendableMedia {
            get {
                return ResourceManager.GetString("StrInsertAppendableMedia", _resourceCulture);
            }
        }
        
        public static string StrInsertBlankDiscAndContinue {
            get {
                return ResourceManager.GetString("StrInsertBlankDiscAndContinue", _resourceCulture);
            }
        }
        
        public static string StrInsertedAppendableMedia {
            get {
                return ResourceManager.GetString("StrInsertedAppendableMedia", _resourceCulture);
            }
        }

        public static string StrInsertMedia {
            get {
                return ResourceManager.GetString("StrInsertMedia", _resourceCulture);
            }
        }

        public static string StrLabelDiscTip {
            get {
                return ResourceManager.GetString("StrLabelDiscTip", _resourceCulture);
            }
        }
        
        public static string StrLoadDisc {
            get {
                return ResourceManager.GetString("StrLoadDisc", _resourceCulture);
            }
        }
        
        public static string StrLoadProject {
            get {
                return ResourceManager.GetString("StrLoadProject", _resourceCulture);
            }
        }
        
        public static string StrMakeBootable {
            get {
                return ResourceManager.GetString("StrMakeBootable", _resourceCulture);
            }
        }
        
        public static string StrMultipleCopiesLabel {
            get {
                return ResourceManager.GetString("StrMultipleCopiesLabel", _resourceCulture);
            }
        }
        
        public static string StrMultipleCopiesTip {
            get {
                return ResourceManager.GetString("StrMultipleCopiesTip", _resourceCulture);
            }
        }
        
        public static string StrNeedFileName {
            get {
                return ResourceManager.GetString("StrNeedFileName", _resourceCulture);
            }
        }
        
        public static string StrNewFolder {
            get {
                return ResourceManager.GetString("StrNewFolder", _resourceCulture);
            }
        }
        
        public static string StrNewProject {
            get {
                return ResourceManager.GetString("StrNewProject", _resourceCulture);
            }
        }
        
        public static string StrNoFloppy {
            get {
                return ResourceManager.GetString("StrNoFloppy", _resourceCulture);
            }
        }
        
        public static string StrNonBootablePrompt {
            get {
                return ResourceManager.GetString("StrNonBootablePrompt", _resourceCulture);
            }
        }
        
        public static string StrOpen {
            get {
                return ResourceManager.GetString("StrOpen", _resourceCulture);
            }
        }
        
        public static string StrOperationCompleted {
            get {
                return ResourceManager.GetString("StrOperationCompleted", _resourceCulture);
            }
        }
        
        public static string StrPluginDisplayName {
            get {
                return ResourceManager.GetString("StrPluginDisplayName", _resourceCulture);
            }
        }
        
        public static string StrQuickScan {
            get {
                return ResourceManager.GetString("StrQuickScan", _resourceCulture);
            }
        }
        
        public static string StrReadingDisc {
            get {
                return ResourceManager.GetString("StrReadingDisc", _resourceCulture);
            }
        }
        
        public static string StrRecordingAndVerifyingMultipleCopyAndSpanningDisc {
            get {
                return ResourceManager.GetString("StrRecordingAndVerifyingMultipleCopyAndSpanningDisc", _resourceCulture);
            }
        }
        
        public static string StrRecordingAndVerifyingSingleCopyAndSpanningDisc {
            get {
                return ResourceManager.GetString("StrRecordingAndVerifyingSingleCopyAndSpanningDisc", _resourceCulture);
            }
        }
        
        public static string StrRecordingMultipleCopyAndSpanningDisc {
            get {
                return ResourceManager.GetString("StrRecordingMultipleCopyAndSpanningDisc", _resourceCulture);
            }
        }
        
        public static string StrRecordingMultipleCopyAndSpanningDiscCompleted {
            get {
                return ResourceManager.GetString("StrRecordingMultipleCopyAndSpanningDiscCompleted", _resourceCulture);
            }
        }
        
        public static string StrRecordingSingleCopyAndSpanningDisc {
            get {
                return ResourceManager.GetString("StrRecordingSingleCopyAndSpanningDisc", _resourceCulture);
            }
        }
        
        public static string StrRecordingSingleCopyAndSpanningDiscCompleted {
            get {
                return ResourceManager.GetString("StrRecordingSingleCopyAndSpanningDiscCompleted", _resourceCulture);
            }
        }
        
        public static string StrRemove {
            get {
                return ResourceManager.GetString("StrRemove", _resourceCulture);
            }
        }
        
        public static string StrRenameF2 {
            get {
                return ResourceManager.GetString("StrRenameF2", _resourceCulture);
            }
        }
        
        public static string StrReplaceError {
            get {
                return ResourceManager.GetString("StrReplaceError", _resourceCulture);
            }
        }
        
        public static string StrReplaceErrorTitle {
            get {
                return ResourceManager.GetString("StrReplaceErrorTitle", _resourceCulture);
            }
        }
        
        public static string StrReplaceFile {
            get {
                return ResourceManager.GetString("StrReplaceFile", _resourceCulture);
            }
        }
        
        public static string StrReplaceFileTitle {
            get {
                return ResourceManager.GetString("StrReplaceFileTitle", _resourceCulture);
            }
        }
        
        public static string StrReplaceFolder {
            get {
                return ResourceManager.GetString("StrReplaceFolder", _resourceCulture);
            }
        }
        
        public static string StrReplaceFolderTitle {
            get {
                return ResourceManager.GetString("StrReplaceFolderTitle", _resourceCulture);
            }
        }
        
        public static string StrResetScanCategories {
            get {
                return ResourceManager.GetString("StrResetScanCategories", _resourceCulture);
            }
        }
        
        public static string StrScan {
            get {
                return ResourceManager.GetString("StrScan", _resourceCulture);
            }
        }
        
        public static string StrScanCategoriesNotFound {
            get {
                return ResourceManager.GetString("StrScanCategoriesNotFound", _resourceCulture);
            }
        }
        
        public static string StrScanning {
            get {
                return ResourceManager.GetString("StrScanning", _resourceCulture);
            }
        }
        
        public static string StrSectorsRead {
            get {
                return ResourceManager.GetString("StrSectorsRead", _resourceCulture);
            }
        }
        
        public static string StrSelectImage {
            get {
                return ResourceManager.GetString("StrSelectImage", _resourceCulture);
            }
        }
        
        public static string StrSelectMakeBootable {
            get {
                return ResourceManager.GetString("StrSelectMakeBootable", _resourceCulture);
            }
        }
        
        public static string StrSource {
            get {
                return ResourceManager.GetString("StrSource", _resourceCulture);
            }
        }
        
        public static string StrSpanningInsertNext {
            get {
                return ResourceManager.GetString("StrSpanningInsertNext", _resourceCulture);
            }
        }
        
        public static string StrSpanningNeedMultipleDiscs {
            get {
                return ResourceManager.GetString("StrSpanningNeedMultipleDiscs", _resourceCulture);
            }
        }
        
        public static string StrSpanningNeedNextDisc {
            get {
                return ResourceManager.GetString("StrSpanningNeedNextDisc", _resourceCulture);
            }
        }
        
        public static string StrSpanningWithTooLargeFiles {
            get {
                return ResourceManager.GetString("StrSpanningWithTooLargeFiles", _resourceCulture);
            }
        }
        
        public static string StrUpBtn {
            get {
                return ResourceManager.GetString("StrUpBtn", _resourceCulture);
            }
        }
        
        public static string StrUseBD {
            get {
                return ResourceManager.GetString("StrUseBD", _resourceCulture);
            }
        }
        
        public static string StrUseDVD {
            get {
                return ResourceManager.GetString("StrUseDVD", _resourceCulture);
            }
        }
        
        public static string StrUseDVD9 {
            get {
                return ResourceManager.GetString("StrUseDVD9", _resourceCulture);
            }
        }
        
        public static string StrVistaVideosFolder {
            get {
                return ResourceManager.GetString("StrVistaVideosFolder", _resourceCulture);
            }
        }
        
        public static string StrVolumeLabel {
            get {
                return ResourceManager.GetString("StrVolumeLabel", _resourceCulture);
            }
        }
        
        public static string StrWarnRecordOnce {
            get {
                return ResourceManager.GetString("StrWarnRecordOnce", _resourceCulture);
            }
        }
        
        public static string StrBDSizeFormat(object arg0) {
            return string.Format(_resourceCulture, StrBDSize, arg0);
        }
        
        public static string StrBootableFloppyFormat(object arg0) {
            return string.Format(_resourceCulture, StrBootableFloppy, arg0);
        }
        
        public static string StrCannotRenameFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, StrCannotRename, arg0, arg1);
        }
        
        public static string StrCDSizeFormat(object arg0) {
            return string.Format(_resourceCulture, StrCDSize, arg0);
        }
        
        public static string StrDVDSizeFormat(object arg0) {
            return string.Format(_resourceCulture, StrDVDSize, arg0);
        }
        
        public static string StrErrNotWritableFormat(object arg0) {
            return string.Format(_resourceCulture, StrErrNotWritable, arg0);
        }
        
        public static string StrErrorDestNotLargeEnoughFormat(object arg0) {
            return string.Format(_resourceCulture, StrErrorDestNotLargeEnough, arg0);
        }
        
        public static string StrErrorDestNotLargeEnoughInsertDiscFormat(object arg0) {
            return string.Format(_resourceCulture, StrErrorDestNotLargeEnoughInsertDisc, arg0);
        }
        
        public static string StrErrUnableToReadDiscFormat(object arg0) {
            return string.Format(_resourceCulture, StrErrUnableToReadDisc, arg0);
        }
        
        public static string StrErrUnableToWriteImageFormat(object arg0) {
            return string.Format(_resourceCulture, StrErrUnableToWriteImage, arg0);
        }
        
        public static string StrInsertBlankDiscAndContinueFormat(object arg0) {
            return string.Format(_resourceCulture, StrInsertBlankDiscAndContinue, arg0);
        }
        
        public static string StrInsertMediaFormat(object arg0) {
            return string.Format(_resourceCulture, StrInsertMedia, arg0);
        }
        
        public static string StrNeedFileNameFormat(object arg0) {
            return string.Format(_resourceCulture, StrNeedFileName, arg0);
        }
        
        public static string StrRecordingAndVerifyingMultipleCopyAndSpanningDiscFormat(object arg0, object arg1, object arg2, object arg3) {
            return string.Format(_resourceCulture, StrRecordingAndVerifyingMultipleCopyAndSpanningDisc, arg0, arg1, arg2, arg3);
        }
        
        public static string StrRecordingAndVerifyingSingleCopyAndSpanningDiscFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, StrRecordingAndVerifyingSingleCopyAndSpanningDisc, arg0, arg1);
        }
        
        public static string StrRecordingMultipleCopyAndSpanningDiscFormat(object arg0, object arg1, object arg2, object arg3) {
            return string.Format(_resourceCulture, StrRecordingMultipleCopyAndSpanningDisc, arg0, arg1, arg2, arg3);
        }
        
        public static string StrRecordingMultipleCopyAndSpanningDiscCompletedFormat(object arg0, object arg1, object arg2, object arg3) {
            return string.Format(_resourceCulture, StrRecordingMultipleCopyAndSpanningDiscCompleted, arg0, arg1, arg2, arg3);
        }
        
        public static string StrRecordingSingleCopyAndSpanningDiscFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, StrRecordingSingleCopyAndSpanningDisc, arg0, arg1);
        }
        
        public static string StrRecordingSingleCopyAndSpanningDiscCompletedFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, StrRecordingSingleCopyAndSpanningDiscCompleted, arg0, arg1);
        }
        
        public static string StrReplaceErrorFormat(object arg0) {
            return string.Format(_resourceCulture, StrReplaceError, arg0);
        }
        
        public static string StrReplaceFileFormat(object arg0) {
            return string.Format(_resourceCulture, StrReplaceFile, arg0);
        }
        
        public static string StrReplaceFolderFormat(object arg0) {
            return string.Format(_resourceCulture, StrReplaceFolder, arg0);
        }
        
        public static string StrScanCategoriesNotFoundFormat(object arg0) {
            return string.Format(_resourceCulture, StrScanCategoriesNotFound, arg0);
        }
        
        public static string StrSectorsReadFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, StrSectorsRead, arg0, arg1);
        }
        
        public static string StrSpanningInsertNextFormat(object arg0) {
            return string.Format(_resourceCulture, StrSpanningInsertNext, arg0);
        }
        
        public static string StrSpanningNeedMultipleDiscsFormat(object arg0, object arg1) {
            return string.Format(_resourceCulture, StrSpanningNeedMultipleDiscs, arg0, arg1);
        }
        
        public static string StrSpanningNeedNextDiscFormat(object arg0, object arg1, object arg2) {
            return string.Format(_resourceCulture, StrSpanningNeedNextDisc, arg0, arg1, arg2);
        }
    }
}

#pragma warning restore 1591
