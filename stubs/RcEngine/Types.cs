// Stand-in for the burn engine (RCEngineLib): its enumerations, under every name that the
// plug-ins use; names of one thing share one value.
namespace RCEngineLib
{
    public enum ProjectResultType
    {
        SNPROJECT_RESULT_OK = 0, projectOk = 0, PROJECT_RESULT_SUCCESS = 0,
        E_General = 1, S_Canceled, RC_UserCanceled, RC_TaskCanceled,
        RC_BadSource, RC_BadSourceCCI, RC_DVDBadSource, RC_NoDVDSuppport, RC_NoDVD9Suppport,
        RC_NoBD25Support, RC_NoCDSuppport, RC_ImageFileNotISO, RC_ImageFSFAT32Exceeds4GB,
        RC_NoImageSelected, RC_WriteIncompatibleMediaType, RC_DestTooSmall, RC_ImageTooBigForDest,
        RC_NotValidImageFile, RC_DriveBusy, RC_DifferentMediaTypes, RC_DriveNotFound, RC_DriveNoImage,
        RC_BURBlankDVDMedia, RC_DiscNotFinalized, RC_DiscMustFormat,
        RC_CreateImage_NotEnoughSpace = unchecked((int)0xE0002023)
    }

    [System.Flags]
    public enum StartDiscTaskType
    {
        StartDiscTaskDefault = 0,
        DiscTaskTypeOverBurn = 1, startRecord = DiscTaskTypeOverBurn,
        DiscTaskTypeVerify = 2, startVerify = DiscTaskTypeVerify, RC_TaskVerify = DiscTaskTypeVerify,
        DiscTaskTypeImageCreate = 4
    }

    public enum ProgressPhaseType
    {
        ProgressPhaseRecord, recordPhase = ProgressPhaseRecord,
        ProgressPhaseVerify, verifyPhase = ProgressPhaseVerify,
        ProgressPhaseImage, saveImagePhase = ProgressPhaseImage, ProgressPhaseCreateImage = ProgressPhaseImage
    }

    public enum MediaPhysicalType
    {
        MediaPhysicalTypeUnknown,
        MediaPhysicalTypeDVDMinusR, MEDIA_TYPE_DVDR = MediaPhysicalTypeDVDMinusR,
        MediaPhysicalTypeDVDPlusR, MEDIA_TYPE_DVDD9_PLUS = MediaPhysicalTypeDVDPlusR,
        MEDIA_TYPE_DVDRW,
        MediaPhysicalTypeBDR
    }

    public enum MediaLogicalType
    {
        MediaLogicalTypeData, MediaLogicalTypeDataMixed, MediaLogicalTypeAudio, MediaLogicalTypeAudioData,
        MediaLogicalTypeAudioMixed, MediaLogicalTypeCDROM, MediaLogicalTypeVCD, MediaLogicalTypeBluRay,
        UDTEDVDROMImage, VideoDVDDTEDImage, AllDVDRDTEImage, AllDVDRSDLImage, InterchangeCDROM
    }

    [System.Flags]
    public enum NeedMediaType
    {
        MediaNeededDVD9 = 1, MediaNeededDLMinus = 2, MediaNeededDLPlus = 4, MediaNeededBluRayDL = 8,
        needMediaDVDDL = 16, needMediaNotOverwritable = 32, needMediaOverwritable = 64
    }

    public enum DiscInfoType { DiscInfoTypeCurrent, discAtCompleteInfo, DiscInfoBasic }

    public enum TrackType { TrackTypeData, TrackTypeAudio }
}
