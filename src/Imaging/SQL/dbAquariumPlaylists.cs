/*
 * Supplies the fixed set of built-in media libraries and the user playlists stored in
 * AquariumPlaylists. Static members turn a library index (its LIBRARY_ID value) into a localized
 * display name, turn a name back into an index, and turn a name into a SQL query selecting presID
 * values, so callers can treat a library name like a playlist ID. The default library is kept in
 * application options under the key AQDefaultLib. Instance members hold a list of playlist rows:
 * Load can put the built-in libraries first as pseudo-rows, and Insert, Update and Delete change
 * the list only after the database command affects a row.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Text;

using Imaging.Utility;

using BELVIVEL.Utility.Resources;

namespace Imaging.SQL
{
	//=========================================================================
	//		SQL Table class
	//=========================================================================


	public class dbAquariumPlaylists : SQLTable
	{
        /// <summary>
        /// The numeric values 0 to 14 are the library indexes used throughout. LIB_SHAREDMEDIA must
        /// stay last: GetLibraryCount drops one from the count when no patient is set, and loops
        /// from 0 up to that count then leave out only the shared-media library.
        /// </summary>
        private enum LIBRARY_ID
        {
            LIB_ALLMISARIOMEDIA = 0,
            LIB_ORTHO,
            LIB_SURGERY,
            LIB_PEDO,
            LIB_MANUFACTURER,
            LIB_CUSTOM,
            LIB_EVERYTHING,
            LIB_FAVORITES,
            LIB_HIDDEN,
            LIB_HASCAPTION,
            LIB_HASAUDIO,
            LIB_HASANNOTATION,
            LIB_RECENTLYADDED,
            LIB_RECENTLYPLAYED,
            LIB_SHAREDMEDIA
        };

        /// <summary>
        /// Key read by the DefaultLibraryIndex getter; only the getter fills it, so the setter
        /// compares against whatever key was last read.
        /// </summary>
        private static string _defaultLibraryId = "";

        /// <summary>
        /// Key strings saved as the AQDefaultLib option value, one per library.
        /// </summary>
        private static Dictionary<LIBRARY_ID, string> strLibraries = new Dictionary<LIBRARY_ID, string>()
        {
                { LIBRARY_ID.LIB_ALLMISARIOMEDIA, "LIB_ALLMISARIOMEDIA" },
                { LIBRARY_ID.LIB_ORTHO, "LIB_ORTHO" },
                { LIBRARY_ID.LIB_SURGERY, "LIB_SURGERY" },
                { LIBRARY_ID.LIB_PEDO, "LIB_PEDO" },
                { LIBRARY_ID.LIB_MANUFACTURER, "LIB_MANUFACTURER" },
                { LIBRARY_ID.LIB_CUSTOM, "LIB_CUSTOM" },
                { LIBRARY_ID.LIB_EVERYTHING, "LIB_EVERYTHING" },
                { LIBRARY_ID.LIB_FAVORITES, "LIB_FAVORITES" },
                { LIBRARY_ID.LIB_HIDDEN, "LIB_HIDDEN" },
                { LIBRARY_ID.LIB_HASCAPTION, "LIB_HASCAPTION" },
                { LIBRARY_ID.LIB_HASAUDIO, "LIB_HASAUDIO" },
                { LIBRARY_ID.LIB_HASANNOTATION, "LIB_HASANNOTATION" },
                { LIBRARY_ID.LIB_RECENTLYADDED, "LIB_RECENTLYADDED" },
                { LIBRARY_ID.LIB_RECENTLYPLAYED, "LIB_RECENTLYPLAYED" },
                { LIBRARY_ID.LIB_SHAREDMEDIA, "LIB_SHAREDMEDIA" }
        };

        /// <summary>
        /// Finds the index whose display name equals libName (Resource.Hidden gives 8), or -1 when
        /// none does. Each comparison calls GetLibraryName, so every LIB_ORTHO, LIB_SURGERY or
        /// LIB_PEDO entry checked costs a database query.
        /// </summary>
        private static int GetLibraryIndex(string libName)
        {
            foreach (KeyValuePair<LIBRARY_ID, string> kvp in strLibraries)
                if(libName.CompareTo(GetLibraryName((int)kvp.Key)) == 0)
                    return (int)kvp.Key;
            return -1;
        }

        public static int DefaultLibraryIndex
        {
            get
            {
                // The option value is a key such as LIB_FAVORITES, which maps back to 7; a missing
                // row or an unknown or empty key gives -1.
                dbApplicationOptions appopts = new dbApplicationOptions("WHERE aoKey = 'AQDefaultLib'", "");
                if (appopts != null && appopts.Rows != null && appopts.Rows.Count > 0)
                {
                    string libraryKey = appopts.Rows[0].Value;
                    _defaultLibraryId = libraryKey;

                    foreach (KeyValuePair<LIBRARY_ID, string> kvp in strLibraries)
                        if (libraryKey.CompareTo(kvp.Value) == 0)
                            return (int)kvp.Key;
                }
                return -1;
            }
            set
            {
                string strLibrary = "";

                // An index outside 0 to 14 leaves strLibrary empty, so an empty value is stored
                // and the default is cleared.
                if (value >= 0 && value < dbAquariumPlaylists.strLibraries.Count)
                {
                    foreach (KeyValuePair<LIBRARY_ID, string> kvp in strLibraries)
                        if ((int)kvp.Key == value)
                        {
                            strLibrary = kvp.Value;
                            break;
                        }
                }

                dbApplicationOption appopt = new dbApplicationOption("", "AQDefaultLib", strLibrary, 1, "Aquarium Default Library Name");
                dbApplicationOptions appopts = new dbApplicationOptions("WHERE aoKey = 'AQDefaultLib'", "");
                if (appopts != null && appopts.Rows != null && appopts.Rows.Count > 0)
                {
                    // Setting the library the getter last read stores an empty value instead, so
                    // the same setting twice toggles the default off: after a read of LIB_HIDDEN,
                    // setting 8 makes the next get return -1.
                    if (_defaultLibraryId.Length > 0 && strLibrary == _defaultLibraryId)
                        appopt.Value = "";
                    appopts.Update(0, appopt);
                }
                else
                {
                    // With no option row yet, a new one is added, even when strLibrary is empty.
                    appopts.Insert(appopt);
                }
            }
        }

        /// <summary>
        /// Returns a label suffix with a leading space, such as " (12)". Internal libraries are
        /// counted by loading their presentations with the name as playlist ID. Playlists are
        /// counted by dbAquariumPlaylistItems rows matched on id, with a null id treated as empty
        /// and quotes doubled.
        /// </summary>
        public static string GetLibraryItemsCount(string name, string id, bool internalLibrary)
        {
            if (internalLibrary)
            {
                AquariumPresentationList apl = new AquariumPresentationList();
                apl.PlaylistID = name;
                apl.Load();
                List<Presentation> pl = apl.Presentations;
                return " (" + pl.Count.ToString() + ")";
            }
            else
            {
                dbAquariumPlaylistItems items = new dbAquariumPlaylistItems("WHERE playlistID = '" + (id ?? "").Replace("'", "''") + "'", "");
                return " (" + items.Rows.Count.ToString() + ")";
            }
        }

        public static string GetLibraryTooltip(string name)
        {
            // Built-in library names map straight to resource tooltips; LIB_ORTHO, LIB_SURGERY and
            // LIB_PEDO names are not among them and fall through to the table lookup below.
            if (name == Resource.AllMisarioMedia)
                return Resource.AllMisarioMediaLibTooltip;
            else if (name == Resource.Manufacturer)
                return Resource.ManufacturerLibTooltip;
            else if (name == Resource.Custom)
                return Resource.CustomLibTooltip;
            else if (name == Resource.Everything)
                return Resource.EverythingLibTooltip;
            else if (name == Resource.Favorites)
                return Resource.FavoritesLibTooltip;
            else if (name == Resource.Hidden)
                return Resource.HiddenLibTooltip;
            else if (name == Resource.HasCaption)
                return Resource.HasCaptionLibTooltip;
            else if (name == Resource.HasAudio)
                return Resource.HasAudioLibTooltip;
            else if (name == Resource.HasAnnotation)
                return Resource.HasAnnotationLibTooltip;
            else if (name == Resource.RecentlyAdded)
                return Resource.RecentlyAddedLibTooltip;
            else if (name == Resource.RecentlyPlayed)
                return Resource.RecentlyPlayedLibTooltip;
            else if (name == Resource.SharedMedia)
                return Resource.SharedMediaLibTooltip;

            // Empty names and GUIDs get no tooltip. Other names are looked up in the
            // AquariumLibrary columns for the current locale, with quotes doubled. The first row's
            // tooltip is used, a null becomes empty, and any exception also yields an empty
            // string.
            if (name != "" && !IsGUID(name))
            {
                try
                {
                    dbConnection conn = new dbConnection();
                    string sqlx = "SELECT libTooltip" + MisarioSettings.GetLocaleColumnID() + " FROM AquariumLibrary WHERE libName" + MisarioSettings.GetLocaleColumnID() + " = N'" + name.Replace("'", "''") + "'";
                    DataTableReader dr = conn.OpenRecordset(sqlx, true);
                    if (dr != null && dr.HasRows)
                    {
                        if (dr.Read())
                            return dr.IsDBNull(0) ? "" : dr.GetString(0);
                    }
                    return "";
                }
                catch (Exception)
                {
                    return "";
                }
            }
            return "";
        }

        /// <summary>
        /// 15 libraries, or 14 when no patient is set, which hides the shared-media library at the
        /// last index.
        /// </summary>
        public static int GetLibraryCount()
        {
            int libraryCount = strLibraries.Count;
            if (!ShowPatientShares)
                libraryCount--;
            return libraryCount;
        }

        /// <summary>
        /// Resolves the index through the display name, giving 14 (LIB_SHAREDMEDIA) when the name
        /// matches and -1 otherwise.
        /// </summary>
        public static int GetPatientSharesIndex()
        {
            return GetLibraryIndex(Resource.SharedMedia);
        }

		public static string GetLibraryName(int index)
		{
			// Out-of-range indexes yield an empty name; a -1 from a failed GetLibraryIndex ends
			// here too.
			if(index < 0 || index > GetLibraryCount())
				return "";
			LIBRARY_ID lib = LIBRARY_ID.LIB_ALLMISARIOMEDIA;
			foreach(KeyValuePair<LIBRARY_ID, string> kvp in strLibraries)
				if((int)kvp.Key == index)
				{
					lib = kvp.Key;
					break;
				}
            // Most libraries return a fixed resource string; LIB_ORTHO, LIB_SURGERY and LIB_PEDO
            // read their names from AquariumLibrary instead.
            switch (lib)
			{
			case LIBRARY_ID.LIB_ALLMISARIOMEDIA:
				return Resource.AllMisarioMedia;
			case LIBRARY_ID.LIB_MANUFACTURER:
				return Resource.Manufacturer;
			case LIBRARY_ID.LIB_CUSTOM:
				return Resource.Custom;
			case LIBRARY_ID.LIB_EVERYTHING:
				return Resource.Everything;
            case LIBRARY_ID.LIB_FAVORITES:
                return Resource.Favorites;
            case LIBRARY_ID.LIB_HIDDEN:
				return Resource.Hidden;
            case LIBRARY_ID.LIB_HASCAPTION:
                return Resource.HasCaption;
            case LIBRARY_ID.LIB_HASAUDIO:
                return Resource.HasAudio;
            case LIBRARY_ID.LIB_HASANNOTATION:
                return Resource.HasAnnotation;
            case LIBRARY_ID.LIB_RECENTLYADDED:
                return Resource.RecentlyAdded;
            case LIBRARY_ID.LIB_RECENTLYPLAYED:
                return Resource.RecentlyPlayed;
            case LIBRARY_ID.LIB_SHAREDMEDIA:
                return Resource.SharedMedia;
            case LIBRARY_ID.LIB_ORTHO:
            case LIBRARY_ID.LIB_SURGERY:
            case LIBRARY_ID.LIB_PEDO:
                // origIndex is the row position in the recordset: 0 for LIB_ORTHO, 1 for
                // LIB_SURGERY, 2 for LIB_PEDO.
                int origIndex = -1;
                switch (lib)
                {
                    case LIBRARY_ID.LIB_ORTHO: origIndex = 0; break;
                    case LIBRARY_ID.LIB_SURGERY: origIndex = 1; break;
                    case LIBRARY_ID.LIB_PEDO: origIndex = 2; break;
                }

                dbConnection conn = new dbConnection();
                // The locale column comes first, and the base libName column is aliased as the
                // fallback.
                string sqlx = "SELECT libName" + MisarioSettings.GetLocaleColumnID() + ", libName libName_english FROM AquariumLibrary ";
                DataTableReader dr = conn.OpenRecordset(sqlx, true);
                if (dr != null && dr.HasRows)
                {
                    // Reads origIndex+1 rows so the reader rests on the wanted row. For
                    // LIB_SURGERY, origIndex 1 gives two reads, landing on the second row.
                    // With fewer rows there is no such library, and its name is empty.
                    while (origIndex >= 0)
                    {
                        if (dr.Read() == false)
                            return "";
                        origIndex--;
                    }
                    string name = dr.IsDBNull(0) ? "" : dr.GetString(0);
                    // A blank localized name falls back to the base column, so an untranslated
                    // library still shows a name.
                    if (name.Trim().Length == 0)
                        name = dr.IsDBNull(1) ? "" : dr.GetString(1);
                    return name;
                }
                // With no rows at all, the name is empty.
                break;
            default:
				break;
			}
			return "";
		}

        /// <summary>
        /// Round trip through the index; returns Resource.RecentlyPlayed when the name resolves and
        /// an empty string otherwise.
        /// </summary>
        public static string GetRecentlyPlayedLibraryName()
        {
            return GetLibraryName(GetLibraryIndex(Resource.RecentlyPlayed));
        }

		/// <summary>
		/// Relies on the Guid constructor throwing on text it cannot parse, and on null, which also
		/// returns false; callers use it to tell GUID IDs apart from library names.
		/// </summary>
		public static bool IsGUID(string test)
		{
			try
			{
				Guid gid = new Guid(test);
				return true;
			}
			catch(Exception)
			{
			}
			return false;
		}

        /// <summary>
        /// Sets query to a SELECT returning presID values for the named library and returns true;
        /// empty names and GUIDs return false and leave query empty. Built-in names are checked
        /// first, then the shared-media name, and any other name is looked up as a row of
        /// AquariumLibrary, which covers LIB_ORTHO, LIB_SURGERY and LIB_PEDO.
        /// </summary>
        public static bool GetLibraryScript(string name, bool loadingPresentations, out string query)
        {
            query = "";
            dbConnection conn = new dbConnection();
            if (name == Resource.AllMisarioMedia)
            {
                // Leaves out hidden, presMisarioImage, external and manufacturer presentations; a
                // NULL manufacturer flag counts as not manufacturer.
                query = "SELECT presID FROM AquariumPresentation WHERE presHidden <> 1 AND presMisarioImage <> 1 AND presExternal <> 1 AND (presManufacturer <> 1 OR presManufacturer is NULL)";
                return true;
            }
            else if (name == Resource.Everything)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presHidden <> 1 AND presMisarioImage <> 1";
                return true;
            }
            else if (name == Resource.Manufacturer)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presManufacturer = 1 AND presHidden <> 1 AND presMisarioImage <> 1";
                return true;
            }
            else if (name == Resource.Custom)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presExternal = 1 AND presHidden <> 1 AND presMisarioImage <> 1";
                return true;
            }
            else if (name == Resource.RecentlyAdded)
            {
                // DATEDIFF counts day boundaries, so a presentation added 179 days ago is included
                // and one added 180 days ago is not.
                query = "SELECT presID FROM AquariumPresentation WHERE DATEDIFF(day, presDateAdded, GETDATE()) < 180 AND presHidden <> 1 AND presMisarioImage <> 1";
                return true;
            }
            else if (name == Resource.Hidden)
            {
                // This query and the caption, audio and annotation queries put no condition on
                // presHidden, so hidden presentations are listed in them.
                query = "SELECT presID FROM AquariumPresentation WHERE presHidden = 1";
                return true;
            }
            else if (name == Resource.HasCaption)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presHasCaption = 1";
                return true;
            }
            else if (name == Resource.HasAudio)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presHasSound = 1 OR presHasInternalSound = 1";
                return true;
            }
            else if (name == Resource.HasAnnotation)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presHasAnnotation = 1";
                return true;
            }
            else if (name == Resource.Favorites)
            {
                query = "SELECT presID FROM AquariumPresentation WHERE presIsFavorite = 1 AND presHidden <> 1";
                return true;
            }
            else if (name == Resource.RecentlyPlayed)
            {
                DatabaseLog dbLog = new DatabaseLog();

                // The recently played query comes from the database log, with loadingPresentations
                // passed through unchanged.
                query = dbLog.GetAQMoviePlayedSQL(loadingPresentations);
                return true;
            }
            else if (name == GetLibraryName(GetPatientSharesIndex()))
            {
                // Lists the presentations shared with the current patient, keyed by
                // Presentation.PatientGUID.
                query = "SELECT presID FROM AquariumShares WHERE patID = " + conn.sqlGUID(Presentation.PatientGUID);
                return true;
            }
            else if (name != "" && !IsGUID(name)) // there was a bug where a user managed to drag/drop playlists on-top of libraries
            {
                // The subquery finds the library ID by its localized name, written as a Unicode
                // literal; hidden and manufacturer presentations are left out.
                query = "SELECT L.presID FROM AquariumPresLibrary L, AquariumPresentation P WHERE L.libID = (SELECT libID FROM AquariumLibrary WHERE libName" + MisarioSettings.GetLocaleColumnID() + " = N" + conn.sqlString(name) + ") AND L.presID = P.presID AND P.presHidden <> 1 AND (p.presManufacturer <> 1 OR p.presManufacturer is NULL)";
                return true;
            }
            else
                return false; //PATIENT
        }

		public static bool IsLibrary(string playlistID)
		{
			// Compares against the names of indexes 0 to count-1, so the shared-media name counts
			// only while a patient is set; each call can run up to three AquariumLibrary queries.
			for(int i = 0; i < GetLibraryCount(); i++)
				if(playlistID == GetLibraryName(i))
					return true;
			return false;
		}

		public static bool IsEverythingLibrary(string playlistID)
		{
			// Like the checks below, this compares playlistID with the display name obtained
			// through a name-to-index-to-name round trip.
			return playlistID == GetLibraryName(GetLibraryIndex(Resource.Everything));
		}

		public static bool IsHiddenLibrary(string playlistID)
		{
			return playlistID == GetLibraryName(GetLibraryIndex(Resource.Hidden));
		}

        public static bool IsHasCaptionLibrary(string playlistID)
        {
            return playlistID == GetLibraryName(GetLibraryIndex(Resource.HasCaption));
        }

        public static bool IsHasAudioLibrary(string playlistID)
        {
            return playlistID == GetLibraryName(GetLibraryIndex(Resource.HasAudio));
        }

        public static bool IsHasAnnotationLibrary(string playlistID)
        {
            return playlistID == GetLibraryName(GetLibraryIndex(Resource.HasAnnotation));
        }

        public static bool IsFavoritesLibrary(string playlistID)
		{
            return playlistID == GetLibraryName(GetLibraryIndex(Resource.Favorites));
		}

        public static bool IsRecentlyPlayedLibrary(string playlistID)
        {
            return playlistID == GetLibraryName(GetLibraryIndex(Resource.RecentlyPlayed));
        }

		public static bool IsAllMisarioMediaLibrary(string playlistID)
		{
            return playlistID == GetLibraryName(GetLibraryIndex(Resource.AllMisarioMedia));
		}

        public static bool IsPatientSharesLibrary(string playlistID)
        {
            return playlistID == GetLibraryName(GetPatientSharesIndex());
        }

        public static bool CanDrop(string playlistID)
        {
            // True only for the hidden, favorites and patient-shares libraries.
            return IsHiddenLibrary(playlistID) || IsFavoritesLibrary(playlistID) || IsPatientSharesLibrary(playlistID);
        }

        public static bool ShowPatientShares
        {
            get 
            {
                // True whenever a patient GUID other than Guid.Empty is set; this decides whether
                // GetLibraryCount and IsLibrary include the shared-media library.
                if (Presentation.PatientGUID.Equals(Guid.Empty))
                    return false;
                return true;
            }
        }

		/*****************	instance members	*********************/


		List<dbAquariumPlaylist> _rows;

		/// <summary>
		/// Live list; positions in it are the indexes that Update and Delete(int) take.
		/// </summary>
		public List<dbAquariumPlaylist> Rows
		{
			get {return _rows;}
		}


		//	constructor with no search options
		public dbAquariumPlaylists()
			: base()
		{
			_rows = new List<dbAquariumPlaylist>();
		}

		//	constructor given search parameters
		public dbAquariumPlaylists(string where, string orderby)
			: base()
		{
			_rows = new List<dbAquariumPlaylist>();
			Load(where, orderby);
		}



		/*********************************************************************
		 *      Load
		 *		Given a search criteria "where" and "orderby" strings,
		 *		load all rows matching the criteria into the private
		 *		List<dbAquariumPlaylist>
		 *	Returns: true if load successful
		 *********************************************************************/

		public bool Load(string where, string orderby)
		{
			// Pseudo-rows for the built-in libraries come first, and only when where is empty.
			// Each uses the library name as ID, name and description, its index as position, and
			// true as the last constructor argument, where table rows get false. where must not be
			// null, and a non-empty where or orderby is appended verbatim with its own keyword.
			_rows.Clear();

            // full library query is blank, we must build it manaully
            if (where == "")
            {
                for (int i = 0; i < GetLibraryCount(); i++)
                {
                    string libName = GetLibraryName(i);
                    _rows.Add(new dbAquariumPlaylist(libName, libName, libName, i, false, true));
                }
            }
			// Columns 0 to 4 are fixed, then one localized name column per culture, then one
			// localized description column per culture. With two cultures, names sit at ordinals 5
			// and 6 and descriptions at 7 and 8, which the fallback loops below rely on.
			string sqlx = "SELECT playlistID, playlistName, playlistDescription, playlistIndex, playlistDefault";
            string descriptionColumns = "";
            foreach (int cid in MisarioSettings.localeCultures.Values)
            {
                sqlx += ", playlistName" + cid.ToString();
                descriptionColumns +=  ", playlistDescription" + cid.ToString();
            }
            sqlx += descriptionColumns + " FROM AquariumPlaylists ";
			if(where.Length > 0)
				sqlx += " " + where;
			// Without an explicit order, the alphabetize setting decides whether the localized
			// name or playlistIndex sorts first.
			if(orderby.Length > 0)
				sqlx += " " + orderby;
            else if (MisarioSettings.AQAlphabetizePlaylists)
                sqlx += " ORDER BY playlistName" + MisarioSettings.GetLocaleColumnID() + ", playlistIndex";
            else
                sqlx += " ORDER BY playlistIndex, playlistName" + MisarioSettings.GetLocaleColumnID();

			DataTableReader dr = sql.OpenRecordset(sqlx, false);
			if(dr != null)
			{
				if(dr.HasRows)
				{
                    string spname;
                    string pdesc;
					int idx;
					bool isDefault;
					while(dr.Read())
					{
                        // The base name column wins; if it is empty, the first non-empty localized
                        // name in culture order is used.
                        spname = dr.IsDBNull(1) ? "" : dr.GetString(1);
                        if (spname.Length == 0)
                        {
                            for (int i = 0; i < MisarioSettings.localeCultures.Count; i++)
                            {
                                spname = dr.IsDBNull(5 + i) ? "" : dr.GetString(5 + i);
                                if (spname.Length > 0)
                                    break;
                            }
                        }
                        pdesc = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        if (pdesc.Length == 0)
                        {
                            for (int i = 0; i < MisarioSettings.localeCultures.Count; i++)
                            {
                                // Description columns start after all name columns, hence the
                                // offset of 5 plus the culture count.
                                pdesc = dr.IsDBNull(5 + MisarioSettings.localeCultures.Count + i) ? "" : dr.GetString(5 + MisarioSettings.localeCultures.Count + i);
                                if (pdesc.Length > 0)
                                    break;
                            }
                        }
						// A null index becomes -1, and playlistDefault is read as a byte, where
						// any non-zero value means default.
						idx = dr.IsDBNull(3) ? -1 : dr.GetInt32(3);
						isDefault = dr.IsDBNull(4) ? false : dr.GetByte(4) == 0 ? false : true;
                        dbAquariumPlaylist row = new dbAquariumPlaylist(dr.GetGuid(0).ToString(), spname, pdesc, idx, isDefault, false);
						_rows.Add(row);
					}
				}
			}
			return true;
		}


		/*********************************************************************
		 *      Insert
		 *		Insert a new row into the table and monitored list
		 *	Returns:
		 *********************************************************************/

		public bool Insert(dbAquariumPlaylist newRow)
		{
			// Empty names are refused, and so is a name already used in the current locale's name
			// column; a null reader also refuses.
			if(newRow.Name == "")
				return false;
			string sqlx = "SELECT * FROM AquariumPlaylists WHERE playlistName" + MisarioSettings.GetLocaleColumnID() + " = " + sql.sqlString(newRow.Name);
			DataTableReader dr = sql.OpenRecordset(sqlx, false);
			if(dr == null || dr.HasRows)
				return false;
			
			string sID, sql1;
			Guid gid = Guid.NewGuid();
			sID = gid.ToString();
			// Name and description go only into the current locale's columns, as Unicode literals;
			// newRow gets the fresh ID and joins the list only after a row is inserted.
			sql1 = "INSERT INTO AquariumPlaylists (playlistID, playlistName" + MisarioSettings.GetLocaleColumnID() + ", playlistDescription" + MisarioSettings.GetLocaleColumnID() + ", playlistIndex, playlistDefault) ";
			sql1 += "VALUES (" + sql.sqlGUID(sID) + ", N" + sql.sqlString(newRow.Name) + ", N" + sql.sqlString(newRow.Description) + ", " + 
                newRow.Index.ToString() + ", " + (newRow.IsDefault ? "1" : "0") + ")";
			if(sql.ExecuteCommand(sql1) > 0)
			{
				newRow.ID = sID;
				_rows.Add(newRow);
				return true;
			}
			return false;
		}


		/*********************************************************************
		 *      Update
		 *		Update the requested row in the table and monitored list
		 *	Returns:
		 *********************************************************************/

		public bool Update(int index, dbAquariumPlaylist newRow)
		{
			if(index >= _rows.Count)
				return false;
			if(newRow.Name == "")
				return false;

			string sqlx = "SELECT * FROM AquariumPlaylists WHERE playlistName" + MisarioSettings.GetLocaleColumnID() + " = " + sql.sqlString(newRow.Name);
			// The duplicate check runs only when the name changes, so saving a playlist under its
			// own name passes.
			if(newRow.Name != _rows[index].Name)
			{
				DataTableReader dr = sql.OpenRecordset(sqlx, false);
				if(dr == null || dr.HasRows)
					return false;
			}
            
            //make sure that all versions of playlistName are empty if it is
            //currently using the default language, before localization, all
            //playlistNameX fields were not filled with values
            string nameCheck = "";
            sqlx = "SELECT playlistName" + MisarioSettings.GetLocaleColumnID() + " FROM AquariumPlaylists WHERE playlistID = " 
                + sql.sqlGUID(_rows[index].ID);
            DataTableReader ir = sql.OpenRecordset(sqlx, false);
            if (ir != null)
            {
                if (ir.HasRows)
                {
                    while (ir.Read())
                        nameCheck = ir.IsDBNull(0) ?  "" : ir.GetString(0);
                }
            }
            // The clearing runs before the UPDATE so that the name and description written next
            // survive it; it also runs when no row exists for the ID, since nameCheck then stays
            // empty.
            if (nameCheck == "")
                EmptyLocaleNames(_rows[index].ID);


			string sql1;
			// Only the current locale's name and description columns are written, together with
			// playlistIndex and playlistDefault.
			sql1 = "UPDATE AquariumPlaylists SET playlistName" + MisarioSettings.GetLocaleColumnID() +  " = N" + sql.sqlString(newRow.Name) + ", playlistDescription" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(newRow.Description) + ", playlistIndex = " + 
				newRow.Index.ToString() + ", playlistDefault = " + (newRow.IsDefault ? "1" : "0");
			sql1 += " WHERE playlistID = " + sql.sqlGUID(_rows[index].ID);
			if(sql.ExecuteCommand(sql1) > 0)
			{
				// The cached row changes only after the database confirms, and its ID stays the
				// same.
				_rows[index].Name = newRow.Name;
				_rows[index].Description = newRow.Description;
				_rows[index].Index = newRow.Index;
				_rows[index].IsDefault = newRow.IsDefault;
				return true;
			}
			return false;
		}

        /// <summary>
        /// Nulls the base and every localized name and description column of one playlist; it
        /// returns whether a row was affected, a result Update does not check.
        /// </summary>
        private bool EmptyLocaleNames(string id)
        {
            string sql1 = "UPDATE AquariumPlaylists SET playlistName = NULL, playlistDescription = NULL";
            foreach (int cid in MisarioSettings.localeCultures.Values)
            {
                sql1 += ", playlistName" + cid.ToString() + " = NULL";
                sql1 += ", playlistDescription" + cid.ToString() + " = NULL";
            }
            sql1 += " WHERE playlistID = " + sql.sqlGUID(id);
            if (sql.ExecuteCommand(sql1) > 0)
            {
                return true;
            }
            return false;
        }

		/*********************************************************************
		 *      Delete
		 *		Delete the selected row given the index
		 *	Returns:
		 *********************************************************************/

		public bool Delete(int index)
		{
			// An index past the end fails with no SQL run. On success the list entry is removed
			// too; unlike Delete(string), AquariumPlaylistItems rows are not touched.
			if(index >= _rows.Count)
				return false;
	
			string sqlx = "DELETE FROM AquariumPlaylists WHERE playlistID = " + sql.sqlGUID(_rows[index].ID);
			if(sql.ExecuteCommand(sqlx) > 0)
			{
				_rows.RemoveAt(index);
				return true;
			}
			return false;
		}


		/*********************************************************************
		 *      Delete
		 *		Delete the selected row given the ID
		 *	Returns:
		 *********************************************************************/

		public bool Delete(string id)
		{
			// Items are deleted first, and their count is ignored, so a playlist with no items
			// still goes on to the playlist delete; the list is left unchanged.
			string sqlx = "DELETE FROM AquariumPlaylistItems WHERE playlistID = " + sql.sqlGUID(id);
			sql.ExecuteCommand(sqlx);

			sqlx = "DELETE FROM AquariumPlaylists WHERE playlistID = " + sql.sqlGUID(id);
			return sql.ExecuteCommand(sqlx) > 0;
		}

	}
}
