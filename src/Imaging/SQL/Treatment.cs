/*
 * Holds one treatment: an id string, which callers may leave empty, a name and an external flag.
 */
using System;

namespace Imaging.SQL
{
	public class Treatment
	{
		public Treatment(string id, string name, bool isExternal)
		{
			ID = id;
			Name = name;
			IsExternal = isExternal;
		}

		public string ID { get; set; }
		public string Name { get; set; }
		public bool IsExternal { get; set; }
	}
}
