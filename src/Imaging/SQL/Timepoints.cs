using System.Collections.ObjectModel;

namespace Imaging.SQL
{
	public class Timepoints : Collection<Timepoint>
	{
		/// <summary>
		/// The timepoint at that position, or null.
		/// </summary>
		public virtual Timepoint GetTimepointAtIndex(int index)
		{
			if (index < 0 || index >= Count)
				return null;
			return this[index];
		}
	}
}
