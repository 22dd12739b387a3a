using System;

namespace Imaging.SQL
{
	public class Presentation
	{
		/// <summary>
		/// The patient now chosen, Guid.Empty for none; set by the program.
		/// </summary>
		public static Guid PatientGUID { get; set; }

		public string ID { get; set; }
		public string Name { get; set; }
		public string Keywords { get; set; }
		public string MediaFileName { get; set; }
		public Int64 EditStart { get; set; }
		public Int64 EditEnd { get; set; }

		/// <summary>
		/// The playlist item that this presentation was loaded from, null for a library's.
		/// </summary>
		public dbAquariumPlaylistItem InternalPlaylistItem { get; set; }
	}
}
