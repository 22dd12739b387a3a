using System;

namespace Imaging.Utility.Licensing
{
	/// <summary>
	/// The program's one view of which modules its licence enables.
	/// </summary>
	public class LicenseManager
	{
		private static LicenseManager _instance;
		private MisarioLicensing _licensing;

		private LicenseManager()
		{
			_licensing = new MisarioLicensing();
		}

		public static LicenseManager Get()
		{
			if (_instance == null)
				_instance = new LicenseManager();
			return _instance;
		}

		/// <summary>
		/// The module code as the licence names it, for example "AQ_SurgeryOnly".
		/// </summary>
		public bool IsEnabled(string moduleCode)
		{
			return _licensing.IsEnabled(_licensing.LicensePointFromString(moduleCode));
		}
	}
}
