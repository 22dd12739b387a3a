/*
 * Reads and writes playlist item rows. Load joins each item to its presentation, reads the columns
 * by position into Rows, and picks description and keywords through a chain of fallbacks. Insert,
 * Update and Delete(int) change the database first and apply a success to Rows afterwards, so
 * their indexes refer to positions in this object's Rows. ClearCustomFields and Delete(string) act
 * on the database only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows;
using Imaging.Utility;
using BELVIVEL.Utility.Resources;

namespace Imaging.SQL {
	public class dbAquariumPlaylistItems : SQLTable{
		#region Private Fields
		/// <summary>
		/// Filled by Load and extended by Insert. The indexes passed to Update, ClearCustomFields
		/// and Delete(int) are positions in this list.
		/// </summary>
		private List<dbAquariumPlaylistItem> _rows;
		#endregion
		#region Public Properties
		public List<dbAquariumPlaylistItem> Rows {
			get {
				return _rows;
			}
		}
		#endregion
		#region Construtor(s)
		/// <summary>
		/// Creates an empty table without querying, for callers that only insert.
		/// </summary>
		public dbAquariumPlaylistItems() {
			_rows = new List<dbAquariumPlaylistItem>();
		}

		public dbAquariumPlaylistItems(string where, string orderby) {
			_rows = new List<dbAquariumPlaylistItem>();
			Load( where, orderby );
		}
		#endregion

		#region Retrieve
		public bool Load( string where, string orderby ) {
			// Cleared first, so Rows reflect only this query.
			_rows.Clear();
			// Columns are read by position below, so this order fixes indexes 0 to 16. Suffixed
			// columns give the locale text, and the aliased plain columns give the _english
			// fallbacks. The inner JOIN drops items whose presID has no presentation row.
			string query = "SELECT plitemID, playlistID, plitemDescription" + MisarioSettings.GetLocaleColumnID() + ", plitemIndex, API.presID, plitemFilename, API.langID, plitemIsEdited, plitemEditStart, plitemEditEnd, plitemKeywords" + MisarioSettings.GetLocaleColumnID() + ", plitemDescription plitemDescription_english, plitemKeywords plitemKeywords_english, AP.presDescription" + MisarioSettings.GetLocaleColumnID() + ", AP.presKeywords" + MisarioSettings.GetLocaleColumnID() + ", AP.presDescription presDescription_english, AP.presKeywords presKeywords_english FROM AquariumPlaylistItems API JOIN AquariumPresentation AP ON API.presID = AP.presID ";
			StringBuilder q = new StringBuilder(query);
            // where and orderby must be whole clauses such as "WHERE ...", and each is appended
            // after a space. Passing null throws on Length.
            if (where.Length > 0) {
                q.Append(" ");
                q.Append(where);
            }
            if (orderby.Length > 0) {
                q.Append(" ");
                q.Append(orderby);
            }
			else {
				// With no explicit ordering, items come back sorted by plitemIndex.
				q.Append(" ORDER BY plitemIndex");
			}

            // A null reader or an empty result leaves Rows empty and still returns true.
            DataTableReader data = sql.OpenRecordset(q.ToString(), false);
            if (data != null) {
                if (data.HasRows) {
                    while (data.Read()) {
                        string playlistid, desc, presdesc, presmultilangdesc, keywords, presmultilangkeywords;
                        int plitemorder;
                        string presID, filename, langID;
                        bool isedited;
                        long startframe, endframe;
                        dbAquariumPlaylistItem al;

						playlistid = data.IsDBNull(1) ? "" : data.GetGuid(1).ToString();

						desc = data.IsDBNull( 2 ) ? "" : data.GetString( 2 );
						presmultilangdesc = data.IsDBNull(13) ? "" : data.GetString(13);
						// The item's locale description (2) is kept unless it is empty or equal to
						// the presentation's (13). Then the item's plain description (11) is used,
						// and if that is empty, the presentation's plain one (15). E.g. 2 empty
						// and 11 "Knee" give "Knee"; 2 and 11 both empty give 15.
						if (desc.Length == 0 || desc == presmultilangdesc) {
							desc = data.IsDBNull(11) ? "" : data.GetString(11);
							presdesc = data.IsDBNull(15) ? "" : data.GetString(15);
							if (desc.Length == 0 || desc == presdesc) {
								if (desc.Length == 0) {
									desc = presdesc;
								}
								if (desc.Length == 0) {
									desc = data.IsDBNull(15) ? "" : data.GetString(15);
								}
							}
						}

						keywords = data.IsDBNull( 10 ) ? "" : data.GetString( 10 );
						presmultilangkeywords = data.IsDBNull(14) ? "" : data.GetString(14);
						// Same fallback chain for keywords: item locale (10), compared with the
						// presentation locale (14), then item plain (12), then presentation plain
						// (16).
						if (keywords.Length == 0 || keywords == presmultilangkeywords) {
							keywords = data.IsDBNull(12) ? "" : data.GetString(12);
							presdesc = data.IsDBNull(16) ? "" : data.GetString(16);
							if (keywords.Length == 0 || keywords == presdesc) {
								if (keywords.Length == 0) {
									keywords = presdesc;
								}
								if (keywords.Length == 0) {
									keywords = data.IsDBNull(16) ? "" : data.GetString(16);
								}
							}
						}

						// A null index becomes -1, the same value Insert turns into "append at the
						// end".
						plitemorder = data.IsDBNull(3) ? -1 : data.GetInt32(3);

						presID = data.IsDBNull(4) ? "" : data.GetGuid(4).ToString();

						filename = data.IsDBNull(5) ? "" : data.GetString(5);

						langID = data.IsDBNull(6) ? "" : data.GetGuid(6).ToString();

						// The edited flag is read as a byte; any non-zero value counts as edited.
						isedited = data.IsDBNull(7) ? false : (data.GetByte(7) != 0);
						startframe = data.IsDBNull(8) ? 0 : data.GetInt64(8);
						endframe = data.IsDBNull(9) ? 0 : data.GetInt64(9);

                        // Column 0 is read without a null check, so every row must have an item
                        // ID.
                        al = new dbAquariumPlaylistItem( data.GetGuid( 0 ).ToString(), playlistid, desc, keywords, plitemorder, presID, filename, langID, isedited, startframe, endframe );
						_rows.Add( al );
                    }
				}
			}
			return true;
		}
		#endregion
		
		#region Update
		public bool Insert(dbAquariumPlaylistItem newRow) {
			// Needs a playlist ID and at least one of file name or presentation ID.
			if (newRow.PlaylistID == "" || (newRow.Filename == "" && newRow.PresentationID == "")) {
				return false;
			}

			string query = "";

			// Index -1 becomes the number of items already in the playlist, e.g. 4 existing rows
			// give index 4. If the count can't be read, -1 is written as is.
			if (newRow.Index == -1) {
				query = "SELECT COUNT(*) FROM AquariumPlaylistItems WHERE playlistID = " + sql.sqlGUID(newRow.PlaylistID);
				DataTableReader data = sql.OpenRecordset(query, false);
				if (data != null && data.HasRows && data.Read()) {
					newRow.Index = data.GetInt32( 0 );
				}
			}

			string strGUID;
			// The ID is generated here, not by the database, and is copied into newRow only after
			// the insert succeeds.
			Guid g = Guid.NewGuid();
			strGUID = g.ToString();

			query = "INSERT INTO AquariumPlaylistItems (plitemID, playlistID, plitemDescription" + MisarioSettings.GetLocaleColumnID() + ", plitemKeywords" + MisarioSettings.GetLocaleColumnID() + ", plitemIndex, presID, plitemFilename, langID, plitemIsEdited, plitemEditStart, plitemEditEnd) ";
			// Description and keywords get an N prefix, which makes them Unicode literals in SQL
			// Server, and go to the locale-suffixed columns.
			query += "VALUES (" + sql.sqlGUID(strGUID) + ", " + sql.sqlGUID(newRow.PlaylistID) + ", N" + sql.sqlString(newRow.Description) + ", N" + sql.sqlString(newRow.Keywords) + ", " + newRow.Index.ToString() + ", " + sql.sqlGUID(newRow.PresentationID) + ", " + sql.sqlString(newRow.Filename) + ", " + sql.sqlGUID(newRow.LangID) + ", " + (newRow.IsEdited ? "1" : "0") + ", " + newRow.EditStart.ToString() + ", " + newRow.EditEnd.ToString() + ")";

			if (sql.ExecuteCommand(query) > 0) {
				newRow.ID = strGUID;
				// newRow itself, not a copy, is added to Rows, so later changes to the caller's
				// object show here.
				_rows.Add(newRow);
				return true;
			}
			return false;
		}

		public bool Update(int index, dbAquariumPlaylistItem newRow) {
			// Only the upper bound is checked; a negative index throws at the _rows access.
			if (index >= _rows.Count) {
				return false;
			}

			if (newRow.PlaylistID == "" || (newRow.Filename == "" && newRow.PresentationID == "")) {
				return false;
			}

			string query = "UPDATE AquariumPlaylistItems SET playlistID = " + sql.sqlGUID(newRow.PlaylistID) + ", plitemDescription" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(newRow.Description) + ", plitemKeywords" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(newRow.Keywords) + ", plitemIndex = " + newRow.Index.ToString() + ", presID = " + sql.sqlGUID(newRow.PresentationID) + ", plitemFilename = " + sql.sqlString(newRow.Filename) + ", langID = " + sql.sqlGUID(newRow.LangID) + ", plitemIsEdited = " + (newRow.IsEdited ? "1" : "0") + ", plitemEditStart = " + newRow.EditStart.ToString() + ", plitemEditEnd = " + newRow.EditEnd.ToString();
			// The target row is identified by the cached row's ID, not by newRow.ID.
			query += " WHERE plitemID = " + sql.sqlGUID(_rows[index].ID);

			if (sql.ExecuteCommand(query) > 0) {
				// On success only these five fields are copied into the cached row; the others
				// keep their loaded values.
				_rows[index].PlaylistID = newRow.PlaylistID;
				_rows[index].Description = newRow.Description;
				_rows[index].Index = newRow.Index;
				_rows[index].PresentationID = newRow.PresentationID;
				_rows[index].Filename = newRow.Filename;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Empties the plain description and keyword columns and sets the listed suffixed columns
		/// to null for the cached row at index.
		/// </summary>
		public bool ClearCustomFields(int index, dbAquariumPlaylistItem newRow) {
			if (index >= _rows.Count) {
				return false;
			}

			string query = "UPDATE AquariumPlaylistItems SET plitemDescription = '', plitemDescription1040 = null, plitemDescription1046 = null, plitemDescription1041 = null, plitemDescription1049 = null, plitemDescription2052 = null, plitemDescription1028 = null, plitemDescription1034 = null, plitemDescription1036 = null, plitemDescription1055 = null, plitemKeywords = '', plitemKeywords1040 = null, plitemKeywords1046 = null, plitemKeywords1041 = null, plitemKeywords1049 = null, plitemKeywords2052 = null, plitemKeywords1028 = null, plitemKeywords1034 = null, plitemKeywords1036 = null, plitemKeywords1055 = null";
			query += " WHERE plitemID = " + sql.sqlGUID(_rows[index].ID);

			if (sql.ExecuteCommand(query) > 0) {
				return true;
			}
			return false;
		}

		public bool Delete(int index) {
			if (index >= _rows.Count) {
				return false;
			}

			string query = "DELETE FROM AquariumPlaylistItems WHERE plitemID = " + sql.sqlGUID(_rows[index].ID);

			// The cached row is removed only when the database delete affected a row.
			if (sql.ExecuteCommand(query) > 0) {
				_rows.RemoveAt(index);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Deletes by ID with no lookup in Rows and leaves Rows untouched.
		/// </summary>
		public bool Delete( string id ) {
			string query = "DELETE FROM AquariumPlaylistItems WHERE plitemID = " + sql.sqlGUID(id);
			return sql.ExecuteCommand(query) > 0;
		}
		#endregion
	}
}
