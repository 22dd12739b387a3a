using System;

namespace Imaging.SQL
{
	/// <summary>
	/// One timepoint of a patient and the images taken at it.
	/// </summary>
	public abstract class Timepoint
	{
		protected TimepointImages _images;

		public string TPCode { get; set; }
		public string Description { get; set; }
		public DateTime Date { get; set; }

		public TimepointImages Images
		{
			get { return _images; }
		}

		/// <summary>
		/// Fills Images from where the timepoint's images are kept.
		/// </summary>
		public abstract void LoadImages();
	}
}
