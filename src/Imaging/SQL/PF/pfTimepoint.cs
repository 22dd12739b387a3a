using System;

namespace Imaging.SQL.PF
{
	/// <summary>
	/// A timepoint line of a .PF file: its first word is the timepoint code followed by ")", the
	/// rest of the line describes it.
	/// </summary>
	public class pfTimepoint : Timepoint
	{
		public pfTimepoint(string line)
		{
			string code = line.Split(' ')[0];
			TPCode = code.EndsWith(")") ? code.Substring(0, code.Length - 1) : code;
			Description = line.Substring(code.Length).Trim();
		}

		/// <summary>
		/// A .PF file lists no images for its timepoints, so there are none to load.
		/// </summary>
		public override void LoadImages()
		{
			_images = null;
		}
	}
}
