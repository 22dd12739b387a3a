/*
 * Defines license points as integer codes with prefixes DM, DI, DLS and AQ, numbered without gaps
 * from 0 to 35.
 */
namespace Imaging.Utility.Licensing
{
	internal enum MisarioLicensePoint
	{
		/// <summary>
		/// None is 0, so a default or uninitialized value of this enum is None.
		/// </summary>
		None = 0,
		/// <summary>
		/// Explicit numbers keep each member's value independent of declaration order.
		/// </summary>
		DM_TreatmentCard = 1,
		DM_LightBar = 2,
		DM_TimeClock = 3,
		DM_DMS = 4,
		DI_Main = 5,
		DM_Zuelke = 6,
		DM_Roncone = 7,
		DM_Aquarium = 8,
		DM_CharleneWhite = 9,
		DM_NoFinancials = 10,
		DI_View = 11,
		DI_Capture = 12,
		DI_Digitize = 13,
		DI_VTO = 14,
		DI_ConsultationImagingLib = 15,
		DI_Implanner = 16,
		DI_3DCapture = 17,
		DI_3DDigitize = 18,
		DI_3DSurgery = 19,
		DI_3DSTLUnencrypted = 20,
		DI_DICOM = 21,
		DI_ExtendedGrayscale = 22,
		DI_TreatmentCard = 23,
		DI_ArnettGunson = 24,
		DI_McLaughlin = 25,
		DI_DocumentOrganizer = 26,
		DI_Aquarium = 27,
		DI_XRay = 28,
		DLS_Main = 29,
		DI_3DStudyModels = 30,
		DI_3DImplants = 31,
		DI_DBConCurr = 32,
		AQ_SurgeryOnly = 33,
		AQ_DisableExport = 34,
		AQ_DBConCurr = 35
	}
}
