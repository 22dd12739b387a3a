/*
 * Abstract base that holds a patient's contact, birth and note fields. It exposes Timepoints
 * read-only, so only subclasses can set _timepoints.
 */
using System;

namespace Imaging.SQL
{
	public abstract class Patient
	{
		protected string _misarioID;
		protected Timepoints _timepoints;

		public Timepoints Timepoints
		{
			get { return _timepoints; }
		}

		public string LastName { get; set; }
		public string FirstName { get; set; }
		public string Phone1 { get; set; }
		public string Phone2 { get; set; }
		public string Notes { get; set; }
		public DateTime Birthdate { get; set; }
		public string Gender { get; set; }
		public int Norm { get; set; }
	}
}
