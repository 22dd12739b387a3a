using System;

namespace Imaging.SQL
{
	/// <summary>
	/// The program's event log table, DatabaseLog.
	/// </summary>
	public class DatabaseLog
	{
		/// <summary>
		/// The SELECT of the ids of the presentations played in the last 30 days, hidden ones left
		/// out. Loaded on its own it tests AquariumPresentation itself; inside the IN (...) of the
		/// diagnosis and treatment lists it tests their AquariumPresentation row, AP.
		/// </summary>
		public string GetAQMoviePlayedSQL(bool loadingPresentations)
		{
			string query = "SELECT L.presID FROM DatabaseLog L WHERE L.logType = 'AQMoviePlayed' AND DATEDIFF(day, L.logDate, GETDATE()) < 30";
			if (loadingPresentations)
				query += " AND L.presID IN (SELECT presID FROM AquariumPresentation WHERE presHidden <> 1)";
			else
				query += " AND AP.presHidden <> 1";
			return query;
		}
	}
}
