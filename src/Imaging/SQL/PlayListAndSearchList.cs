/*
 * Keeps observable in-memory lists of playlist rows and saved search strings in step with the
 * database, so a view can bind to them. PlayList and UserPlayList each load rows through
 * dbAquariumPlaylists into themselves and keep that table object in _lists. Their item-adding
 * methods look up the target playlist ID in _lists, so Load must have run first, which the
 * constructors do. Item additions, removals and reindexing branch three ways on the playlist ID:
 * the patient-shares library goes through PatientShares or the AquariumShares table, other
 * libraries are refused, and ordinary playlists use AquariumPlaylistItems rows. SearchList keeps a
 * per-string count of entered searches and reloads by a prefix filter.
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using System.Linq;
using Imaging.Utility;

namespace Imaging.SQL {
	/// <summary>
	/// Playlist aggregation class
	/// </summary>
	public class PlayList : ObservableCollection<dbAquariumPlaylist> {
		#region Private Fields
		private string _search;
		/// <summary>
		/// Table object from the latest Load. Its Rows are the same objects added to this
		/// collection, and AddPlaylist, SetPlaylistIndex and the item methods search it rather than
		/// the collection.
		/// </summary>
		private dbAquariumPlaylists _lists;
		#endregion

		#region Public Properties
		/// <summary>
		/// Setting this reloads the whole collection from the database.
		/// </summary>
		public string Search {
			get {
				return _search;
			}
			set {
				_search = value;
				Load();
			}
		}
		/// <summary>
		/// Linear search by exact, case-sensitive Name. It returns the first match, or null when
		/// nothing matches or the collection is empty.
		/// </summary>
		public dbAquariumPlaylist this[string name] {
			get {
				foreach (dbAquariumPlaylist l in this) {
					if (l.Name == name) {
						return l;
					}
				}
				return null;
			}
		}
		#endregion

		#region Construtor(s)
		public PlayList() {
			this.Load();
		}
		#endregion
		#region Public Methods
		#region AP.AquariumPlaylists
		/// <summary>
		/// Load all Playlists from DB AQ_XXX.AQDX_Main.AquariumPlaylists
		/// </summary>
		public void Load() {
			// Clear comes first so repeated loads don't duplicate entries. Each Clear and Add
			// raises a collection-changed notification for bound views.
			this.Clear();
			// Passes empty filter and ordering strings. The new table object replaces _lists, so
			// later lookups see only this load's rows.
			_lists = new dbAquariumPlaylists("", "");
			for (int i = 0; i < _lists.Rows.Count; i++) {
				this.Add(_lists.Rows[i]);
			}
		}

		/// <summary>
		/// usr.ID is passed to SetPlaylistAsDefault only after Insert succeeds. The final reload
		/// picks up both the new row and the changed default flags.
		/// </summary>
		public bool AddPlaylist( string name, string description, int index, bool isdefault ) {
			dbAquariumPlaylist usr = new dbAquariumPlaylist( "", name, description, index, isdefault, false );
			if (_lists.Insert(usr)) {
				if (isdefault) {
					this.SetPlaylistAsDefault( usr.ID );
				}
				this.Load();
				return true;
			}
			return false;
		}

		/// <summary>
		/// Delegates to the table without reloading, so the collection keeps showing the playlist
		/// until Load runs again.
		/// </summary>
		public bool DeletePlaylist( string id ) {
			return _lists.Delete( id );
		}

		public bool SetPlaylistIndex(string id, int index) {
			// Rejects an empty ID, a negative index and library IDs before any lookup.
			if (id == "" || index < 0 || dbAquariumPlaylists.IsLibrary( id )) {
				return false;
			}
			for (int i = 0; i < _lists.Rows.Count; i++) {
				// IDs compare case-insensitively here, e.g. "ABC" matches "abc". The item methods
				// below compare exactly.
				if (_lists.Rows[i].ID.ToLower() == id.ToLower()) {
					// The cached row gets the new index before the database write, so it keeps
					// that value even when Update returns false.
					_lists.Rows[i].Index = index;
					return _lists.Update( i, _lists.Rows[i] );
				}
			}
			return false;
		}

		/// <summary>
		/// Works in two steps. It first clears the flag on every playlist row, then sets it on the
		/// given ID, so at most one row is flagged afterwards. The first command's result is
		/// ignored. An unknown ID leaves no default and returns false.
		/// </summary>
		public bool SetPlaylistAsDefault( string id ) {
			dbConnection sql = new dbConnection();
			string query;

			query = "UPDATE AquariumPlaylists SET playlistDefault = 0";
			sql.ExecuteCommand(query);
			query = "UPDATE AquariumPlaylists SET playlistDefault = 1 WHERE playlistID = " + sql.sqlGUID( id );
			return sql.ExecuteCommand( query ) > 0;
		}

		/// <summary>
		/// Returns null both when no row is flagged and when several are, e.g. two flagged rows
		/// give null.
		/// </summary>
		public static dbAquariumPlaylist GetDefaultPlaylist() {
			dbAquariumPlaylists lists = new dbAquariumPlaylists("WHERE playlistDefault = 1", "");
			if (lists.Rows.Count == 1) {
				return lists.Rows[0];
			}
			return null;
		}

		/// <summary>
		/// True when at least one row was updated. An empty table gives false.
		/// </summary>
		public bool ClearDefaultPlaylist() {
			dbConnection sql = new dbConnection();
			string query;

			query = "UPDATE AquariumPlaylists SET playlistDefault = 0";
			return sql.ExecuteCommand(query) > 0;
		}
		#endregion
		#region AP.AquariumPlaylistItems
		/// <summary>
		/// Adds playlist item
		/// </summary>
		/// <remarks>
		/// IMPORTANT: use this method when adding presentation to playlist instead of AddPlaylistItem(playlistID, presenation.ID, presentation.MediaFileName,
		/// because it is crucial that internal playlist items are added along with Edited Start and Edited End properties or you risk 
		/// overwriting studies' original media file with a potentially edited video; similarly use RemovePlaylistItem() method
		/// </remarks>
		/// <param name="playlistID"></param>
		/// <param name="pres"></param>
		/// <returns></returns>
		public bool AddPlaylistItem(string playlistID, Presentation pres) {
			// When the presentation carries an internal playlist item, that item's language,
			// edited flag and edit range are copied. Otherwise the seven-argument overload is used
			// with the presentation's own edit range.
			if (pres.InternalPlaylistItem != null) {
				dbAquariumPlaylistItem iitem = pres.InternalPlaylistItem;
                if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
                    // Shares are recorded for the current patient, with -1 passed as the last
                    // argument.
                    return PatientShares.AddPatientShare(pres.ID, Presentation.PatientGUID, -1);
                }
                else if (dbAquariumPlaylists.IsLibrary(playlistID)) {
					return false;
				}
				else {
					for (int i = 0; i < _lists.Rows.Count; i++) {
						if (_lists.Rows[i].ID == playlistID) {
							// The new item gets an empty ID and index -1. Insert replaces -1 with
							// the playlist's current item count, so the item lands at the end
							// (e.g. 3 existing items give index 3), and Insert also assigns the
							// new ID.
							dbAquariumPlaylistItem item = new dbAquariumPlaylistItem("", _lists.Rows[i].ID, "", "", -1, iitem.PresentationID, iitem.Filename, iitem.LangID, iitem.IsEdited, iitem.EditStart, iitem.EditEnd);
							// A fresh table object is used only for its Insert, so the new row
							// lands in that temporary object's Rows and not in any loaded list.
							dbAquariumPlaylistItems items = new dbAquariumPlaylistItems();
							return items.Insert(item);
						}
					}
				}
			}
			else {
				return this.AddPlaylistItem(playlistID, pres.Name, pres.Keywords, pres.ID, pres.MediaFileName, pres.EditStart, pres.EditEnd);
			}
			// Reached when playlistID isn't found among the rows in _lists.
			return false;
		}

		public bool AddPlaylistItem(string playlistID, string itemDescription, string itemKeywords, string presID, string fileName) {
			// An empty ID, or any library other than the patient-shares one, is refused.
			if (playlistID == "" || 
                (dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))
                ){
                return false;
			}

            if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
                return PatientShares.AddPatientShare(presID, Presentation.PatientGUID, -1);
            }

            for (int i = 0; i < _lists.Rows.Count; i++) {
				if (_lists.Rows[i].ID == playlistID) {
					// No edit range: IsEdited is false and start and end are 0.
					dbAquariumPlaylistItem item = new dbAquariumPlaylistItem("", _lists.Rows[i].ID, "", "", -1, presID, fileName, "", false, 0, 0);
					dbAquariumPlaylistItems items = new dbAquariumPlaylistItems();
					return items.Insert(item);
				}
			}
			return false;
		}

		public bool AddPlaylistItem(string playlistID, string itemDescription, string itemKeywords, string presID, string fileName, Int64 editStart, Int64 editEnd) {
			if (playlistID == "" ||
                (dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))
                ){
				return false;
			}

            if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
                return PatientShares.AddPatientShare(presID, Presentation.PatientGUID, -1);
            }

            for (int i = 0; i < _lists.Rows.Count; i++) {
				if (_lists.Rows[i].ID == playlistID) {
					// Should be used when adding playlist items but presentation is no longer available
					if (fileName.Trim() != "") {
						if (fileName.Contains("\\")) {
							string[] filenameparts = fileName.Split(new char[] { '\\' });
							fileName = filenameparts[filenameparts.Length - 1].Split(new char[] { '.' })[0];
						}
					}
					dbAquariumPlaylistItem item = new dbAquariumPlaylistItem("", _lists.Rows[i].ID, "", "", -1, presID, fileName, "", false, editStart, editEnd);
					dbAquariumPlaylistItems items = new dbAquariumPlaylistItems();
					return items.Insert(item);
				}
			}
			return false;
		}

		/// <summary>
		/// In the shares library, entries are keyed by presentation, so playlistItemID is matched
		/// against presID for the current patient. In other playlists it is matched against
		/// plitemID within the given playlist.
		/// </summary>
		public bool RemovePlaylistItem(string playlistID, string playlistItemID) {
			if (playlistID == "" || playlistItemID == "" ||
					(dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))){
				return false;
			}

			dbConnection sql = new dbConnection();
			string query;
            if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
                query = "DELETE FROM AquariumShares WHERE presID = " + sql.sqlGUID(playlistItemID) + " AND patID = " + sql.sqlGUID(Presentation.PatientGUID);
            }
            else {
                query = "DELETE FROM AquariumPlaylistItems WHERE playlistID = " + sql.sqlGUID(playlistID) + " AND plitemID = " + sql.sqlGUID(playlistItemID);
            }
			// True when at least one row was deleted.
			if (sql.ExecuteCommand(query) > 0) { 
				return true;
			}
			return false;
		}

		/// <summary>
		/// Static, so it needs no loaded list. It uses the same three-way routing as
		/// RemovePlaylistItem.
		/// </summary>
		public static bool UpdatePlaylistItemIndex( string playlistID, string playlistItemID, int itemIndex ) {
			if (playlistID == "" || playlistItemID == "" ||
					(dbAquariumPlaylists.IsLibrary( playlistID ) && !dbAquariumPlaylists.IsPatientSharesLibrary( playlistID ))) {
				return false;
			}

			dbConnection sql = new dbConnection();
			string query;
			if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
				query = "UPDATE AquariumShares SET shareIndex = " + itemIndex.ToString() + " WHERE presID = " + sql.sqlGUID(playlistItemID) + " AND patID = " + sql.sqlGUID(Presentation.PatientGUID);
			}
			else {
				query = "UPDATE AquariumPlaylistItems SET plitemIndex = " + itemIndex.ToString() + " WHERE playlistID = " + sql.sqlGUID(playlistID) + " AND plitemID = " + sql.sqlGUID(playlistItemID);
			}
			// Requires exactly one affected row. Zero rows give false, and so do several, although
			// the update of several rows still stands.
			return sql.ExecuteCommand(query) == 1;
		}
		#endregion
		#endregion
	}
	/// <summary>
	/// UserPlaylist aggregation class
	/// </summary>
	public class UserPlayList : ObservableCollection<dbAquariumPlaylist> {
		#region Private Fields
		private string _search;
		private dbAquariumPlaylists _lists;
		#endregion

		#region Public Properties
		public string Search {
			get {
				return _search;
			}
			set {
				_search = value;
				Load();
			}
		}
		public dbAquariumPlaylist this[string name] {
			get {
				foreach (dbAquariumPlaylist l in this) {
					if (l.Name == name) {
						return l;
					}
				}
				return null;
			}
		}
		#endregion

		#region Construtor(s)
		public UserPlayList() {
			this.Load();
		}
		#endregion
		#region Public Methods

		#region AP.AquariumPlaylists
		/// <summary>
		/// Load all Playlists from DB AQ_XXX.AQDX_Main.AquariumPlaylists
		/// </summary>
		public void Load() {
			this.Clear();
			// Unlike PlayList.Load, this restricts the query to rows whose playlistID is not null.
			_lists = new dbAquariumPlaylists("WHERE playlistID IS NOT NULL", "");
			for (int i = 0; i < _lists.Rows.Count; i++) {
				this.Add(_lists.Rows[i]);
			}
		}

		/// <summary>
		/// Same flow as PlayList.AddPlaylist: insert first, set the default only on success, then
		/// reload.
		/// </summary>
		public bool AddPlaylist(string name, string description, int index, bool isdefault) {
			dbAquariumPlaylist usr = new dbAquariumPlaylist("", name, description, index, isdefault, false);
			if (_lists.Insert(usr)) {
				if (isdefault) {
					this.SetPlaylistAsDefault(usr.ID);
				}
				this.Load();
				return true;
			}
			return false;
		}

		public bool DeletePlaylist(string id) {
			return _lists.Delete(id);
		}

		/// <summary>
		/// Clears the flag across the whole table, not only the rows this list loaded, then flags
		/// the given ID.
		/// </summary>
		public bool SetPlaylistAsDefault(string id) {
			dbConnection sql = new dbConnection();
			string query;

			query = "UPDATE AquariumPlaylists SET playlistDefault = 0";
			sql.ExecuteCommand(query);
			query = "UPDATE AquariumPlaylists SET playlistDefault = 1 WHERE playlistID = " + sql.sqlGUID(id);
			return sql.ExecuteCommand(query) > 0;
		}

		/// <summary>
		/// Same query as PlayList.GetDefaultPlaylist: null unless exactly one row is flagged.
		/// </summary>
		public static dbAquariumPlaylist GetDefaultPlaylist() {
			dbAquariumPlaylists lists = new dbAquariumPlaylists("WHERE playlistDefault = 1", "");
			if (lists.Rows.Count == 1) {
				return lists.Rows[0];
			}
			return null;
		}
		#endregion
		#region AP.AquariumPlaylistItems
		/// <summary>
		/// Same routing and defaults as PlayList's five-argument overload.
		/// </summary>
		public bool AddPlaylistItem(string playlistID, string itemDescription, string itemKeywords, string presID, string fileName) {
			if (playlistID == "" ||
									(dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))
									) {
				return false;
			}

			if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
				return PatientShares.AddPatientShare(presID, Presentation.PatientGUID, -1);
			}

			for (int i = 0; i < _lists.Rows.Count; i++) {
				if (_lists.Rows[i].ID == playlistID) {
					dbAquariumPlaylistItem item = new dbAquariumPlaylistItem("", _lists.Rows[i].ID, "", "", -1, presID, fileName, "", false, 0, 0);
					dbAquariumPlaylistItems items = new dbAquariumPlaylistItems();
					return items.Insert(item);
				}
			}
			return false;
		}

		/// <summary>
		/// Unlike PlayList's seven-argument overload, fileName is stored as given, without cutting
		/// a path down to its base name.
		/// </summary>
		public bool AddPlaylistItem(string playlistID, string itemDescription, string itemKeywords, string presID, string fileName, Int64 editStart, Int64 editEnd) {
			if (playlistID == "" ||
						(dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))
						) {
				return false;
			}

			if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
				return PatientShares.AddPatientShare(presID, Presentation.PatientGUID, -1);
			}

			for (int i = 0; i < _lists.Rows.Count; i++) {
				if (_lists.Rows[i].ID == playlistID) {
					dbAquariumPlaylistItem item = new dbAquariumPlaylistItem("", _lists.Rows[i].ID, "", "", -1, presID, fileName, "", false, editStart, editEnd);
					dbAquariumPlaylistItems items = new dbAquariumPlaylistItems();
					return items.Insert(item);
				}
			}
			return false;
		}

		/// <summary>
		/// Same two-table delete as PlayList.RemovePlaylistItem.
		/// </summary>
		public bool RemovePlaylistItem(string playlistID, string playlistItemID) {
			if (playlistID == "" || playlistItemID == "" ||
					(dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))) {
				return false;
			}

			dbConnection sql = new dbConnection();
			string query;
			if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
				query = "DELETE FROM AquariumShares WHERE presID = " + sql.sqlGUID(playlistItemID) + " AND patID = " + sql.sqlGUID(Presentation.PatientGUID);
			}
			else {
				query = "DELETE FROM AquariumPlaylistItems WHERE playlistID = " + sql.sqlGUID(playlistID) + " AND plitemID = " + sql.sqlGUID(playlistItemID);
			}
			if (sql.ExecuteCommand(query) > 0) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// Same as PlayList.UpdatePlaylistItemIndex: true only when exactly one row changes.
		/// </summary>
		public static bool UpdatePlaylistItemIndex(string playlistID, string playlistItemID, int itemIndex) {
			if (playlistID == "" || playlistItemID == "" ||
					(dbAquariumPlaylists.IsLibrary(playlistID) && !dbAquariumPlaylists.IsPatientSharesLibrary(playlistID))) {
				return false;
			}

			dbConnection sql = new dbConnection();
			string query;
			if (dbAquariumPlaylists.IsPatientSharesLibrary(playlistID)) {
				query = "UPDATE AquariumShares SET shareIndex = " + itemIndex.ToString() + " WHERE presID = " + sql.sqlGUID(playlistItemID) + " AND patID = " + sql.sqlGUID(Presentation.PatientGUID);
			}
			else {
				query = "UPDATE AquariumPlaylistItems SET plitemIndex = " + itemIndex.ToString() + " WHERE playlistID = " + sql.sqlGUID(playlistID) + " AND plitemID = " + sql.sqlGUID(playlistItemID);
			}
			return sql.ExecuteCommand(query) == 1;
		}
		#endregion
		#endregion
	}

	/// <summary>
	/// SearchList aggregation class
	/// </summary>
	public class SearchList : ObservableCollection<dbAquariumSearch> {
		#region Private Fields
		/// <summary>
		/// Used for quoting values in AddSearchString and RemoveSearchString.
		/// </summary>
		private dbConnection sql;
		/// <summary>
		/// Set while the Filter setter runs Load; a nested set during that time is ignored.
		/// </summary>
		private bool _filterLock;
		/// <summary>
		/// Holds the filter with single quotes already doubled, ready to go inside a SQL string
		/// literal.
		/// </summary>
		private string _filter;
		#endregion

		#region Construtor(s)
		/// <summary>
		/// Does not load, so the collection stays empty until Load is called or Filter is set.
		/// </summary>
		public SearchList() {
			sql = new dbConnection();
			_filter = "";
		}

		public SearchList(String filter) {
			sql = new dbConnection();
			// Null becomes empty, which loads with no where clause. Quotes are doubled, e.g.
			// O'Neil becomes O''Neil.
			this._filter = filter == null ? "" : filter.Replace("'", "''");
			this.Load();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Returns the escaped form, e.g. after setting O'Neil the getter returns O''Neil.
		/// </summary>
		public string Filter {
			get {
				return _filter;
			}
			set {
				if (!_filterLock) {
					_filterLock = true;
					_filter = value.Replace("'", "''");
					Load();
					_filterLock = false;
				}
			}
		}

		#endregion

		#region Public Methods
		public void Load() {
			this.Clear();
			string whereClause = "";
			// An empty filter means no where clause. Otherwise it is a prefix match on the
			// locale-suffixed searchText column, e.g. filter "ab" matches "abc" and "abdomen".
			if (this._filter != "") {
				whereClause = "WHERE searchText" + MisarioSettings.GetLocaleColumnID() + " LIKE '" + this._filter + "%'";
			}

			dbAquariumSearches searches = new dbAquariumSearches(whereClause, "");
			for (int i = 0; i < searches.Rows.Count; i++) {
				this.Add(searches.Rows[i]);
			}
		}

		/// <summary>
		/// Rows whose locale column equals searchString each get their SearchCount raised by one.
		/// When none exists, one row is inserted with a count of 1.
		/// </summary>
		public bool AddSearchString(String searchString) {
			// Empty input is rejected without touching the database.
			if (searchString == "") {
				return false;
			}

			dbAquariumSearches si = new dbAquariumSearches("WHERE searchText" + MisarioSettings.GetLocaleColumnID() + " = " + sql.sqlString(searchString), "");
			if (si.Rows.Count > 0) {
				bool b = true;
				for (int i = 0; i < si.Rows.Count; i++) {
					// A new object built from row i is incremented and then written back at index
					// i.
					dbAquariumSearch fSI = new dbAquariumSearch(si.Rows[i]);
					fSI.SearchCount = fSI.SearchCount + 1;
					// &= keeps updating later rows after a failure, while any single false makes
					// the result false.
					b &= si.Update(i, fSI);
				}
				return b;
			}
			// Empty strings fill the first two constructor arguments, and the count starts at 1.
			dbAquariumSearch AddSI = new dbAquariumSearch("", "", searchString, 1);
			return si.Insert(AddSI);
		}

		public bool RemoveSearchString(String searchString) {
			if (searchString == "") {
				return false;
			}

			bool ret = true;
			dbAquariumSearches si = new dbAquariumSearches("WHERE searchText" + MisarioSettings.GetLocaleColumnID() + " = " + sql.sqlString(searchString), "");
			// Walks from the last index down so that, if Delete removes the row from Rows, lower
			// indexes still point at the rows not yet visited, e.g. with 3 rows it deletes 2, then
			// 1, then 0.
			for (int i = si.Rows.Count - 1; i >= 0; i--) {
				ret &= si.Delete(i);
			}
			// No matching rows leaves ret true.
			return ret;
		}

		/// <summary>
		/// Exact SearchText match among the loaded rows only; returns null when none matches.
		/// </summary>
		public dbAquariumSearch this[string search] {
			get {
				foreach (dbAquariumSearch l in this) {
					if (l.SearchText == search) {
						return l;
					}
				}
				return null;
			}
		}
		#endregion
	}
}
