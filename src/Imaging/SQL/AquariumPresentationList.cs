/*
 * Loads the presentations shown for one library or playlist into Presentations, which every Load
 * clears first. If PlaylistID names a library, one query fetches the rows whose presID is in that
 * library's subquery. If it holds a GUID, each playlist item is read in index order and turned
 * into a Presentation. If it is neither, Load returns true with an empty list. A failed query
 * returns false and also leaves the list empty.
 */
using System;
using System.Collections.Generic;
using System.Data;

using Imaging.Utility;

namespace Imaging.SQL
{
	public class AquariumPresentationList : SQLTable
	{
		public List<Presentation> Presentations { get { return _presentations; } }
		public string PlaylistID { get { return _playlistID; } set { _playlistID = value; } }

		/// <summary>
		/// Loads the presentations of the library named by PlaylistID, or the items of the
		/// playlist whose id it holds, in item order.
		/// </summary>
		public bool Load()
		{
			_presentations.Clear();

			string script;
			// The script handed back is a SELECT of presIDs, and it is spliced into the IN (...)
			// below.
			if (dbAquariumPlaylists.GetLibraryScript(_playlistID, true, out script))
			{
				// Columns 0 to 5 are the id, the localized name and keywords, the file, and the
				// English name and keywords. The English pair is the fallback used just below.
				string query = "SELECT AP.presID, AP.presDescription" + MisarioSettings.GetLocaleColumnID() + ", AP.presKeywords" + MisarioSettings.GetLocaleColumnID() + ", AP.presFileName, AP.presDescription presDescription_english, AP.presKeywords presKeywords_english FROM AquariumPresentation AP WHERE AP.presID IN (" + script + ") ORDER BY AP.presDescription";
				DataTableReader data = sql.OpenRecordset(query, false);
				if (data == null)
					return false;
				while (data.Read())
				{
					Presentation pres = new Presentation();
					pres.ID = data.GetGuid(0).ToString();
					pres.Name = data.IsDBNull(1) ? "" : data.GetString(1);
					// A name that is only spaces counts as missing, so "  " in the locale column
					// falls back to the English presDescription.
					if (pres.Name.Trim().Length == 0)
						pres.Name = data.IsDBNull(4) ? "" : data.GetString(4);
					pres.Keywords = data.IsDBNull(2) ? "" : data.GetString(2);
					if (pres.Keywords.Trim().Length == 0)
						pres.Keywords = data.IsDBNull(5) ? "" : data.GetString(5);
					pres.MediaFileName = data.IsDBNull(3) ? "" : data.GetString(3);
					_presentations.Add(pres);
				}
			}
			else if (dbAquariumPlaylists.IsGUID(_playlistID))
			{
				dbQueryParameters parameters = new dbQueryParameters();
				parameters.Add("@playlistID", SqlDbType.UniqueIdentifier, new Guid(_playlistID));
				DataTableReader data = sql.OpenRecordset("SELECT plitemID FROM AquariumPlaylistItems WHERE playlistID = @playlistID ORDER BY plitemIndex", parameters);
				if (data == null)
					return false;
				while (data.Read())
				{
					dbAquariumPlaylistItem item = new dbAquariumPlaylistItem();
					// An item that fails to load is skipped, and Load still returns true.
					if (!item.Load(data.GetGuid(0)))
						continue;
					Presentation pres = new Presentation();
					pres.ID = item.PresentationID;
					pres.Name = item.Description;
					pres.Keywords = item.Keywords;
					pres.MediaFileName = item.Filename;
					// Edit points are set only on this branch, so presentations loaded from a
					// library keep 0 for both.
					pres.EditStart = item.EditStart;
					pres.EditEnd = item.EditEnd;
					pres.InternalPlaylistItem = item;
					_presentations.Add(pres);
				}
			}
			return true;
		}

		private List<Presentation> _presentations = new List<Presentation>();
		/// <summary>
		/// Left at "", Load matches neither branch and yields an empty list.
		/// </summary>
		private string _playlistID = "";
	}
}
