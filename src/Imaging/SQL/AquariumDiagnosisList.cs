/*
 * Loads rows of the AquariumDiagnosis table into an in-memory list of Diagnosis objects and writes
 * single-row inserts, updates and deletes back to the table. Before calling Load, a caller sets
 * DiagnosisID, PresentationID, Search or PlaylistID. Load uses the first non-blank of the
 * diagnosis ID and the presentation ID; otherwise it joins the search and playlist conditions with
 * AND. When rows come back, the list starts with a label-only "All" entry that has an empty ID,
 * and the index-based Update and Delete count that entry. Insert, Update and Delete change the
 * list only after the database reports affected rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Imaging.Utility;
using Imaging.Utility.Licensing;

namespace Imaging.SQL
{
    public class AquariumDiagnosisList : SQLTable
    {
        /// <summary>
        /// The list that Load refills and that Insert, Update and Delete keep in step with the
        /// table; it is handed out by reference, not copied.
        /// </summary>
        public List<Diagnosis> Diagnoses { get { return _diagnosis; } }
        public string Search { get { return _search; } set { _search = value; } }
        public string PlaylistID { get { return _playlistID; } set { _playlistID = value; } }
        public bool IsSearching { get { return _isSearching; } set { _isSearching = value; } }
        public string DiagnosisID { get { return _diagID; } set { _diagID = value; } }
        public string PresentationID { get { return _presID; } set { _presID = value; } }
        /// <summary>
        /// Read from the license in the constructor; when true, every presentation subquery keeps
        /// only rows with presSurgeryOnly = 1 or a nonzero presExternal.
        /// </summary>
        public bool IsSurgeryOnly { get; set; }

        public AquariumDiagnosisList()
        {
            _diagnosis = new List<Diagnosis>();

            LicenseManager license = LicenseManager.Get();
            IsSurgeryOnly = license.IsEnabled("AQ_SurgeryOnly");
        }

        //if diagID is blank, then load all diagnoses for the specified presentation
        //if searchText is not blank, then use it for like query
        //if playlistID is not blank, then use it with custom sql queries that list fixed presIDs
        public bool Load()
        {
            // Clearing first makes a repeated Load replace the list instead of appending to it.
            _diagnosis.Clear();

            // Records whether a WHERE keyword has been written yet, so the playlist condition
            // starts with AND rather than a second WHERE.
            bool useWhere = false;
            // Column ordinals 0 to 3 (ID, localized name, external flag, base name aliased as the
            // English fallback) must match the reader calls below.
            string query = "SELECT diagID, diagName" + MisarioSettings.GetLocaleColumnID() + ", diagExternal, diagName diagName_english FROM AquariumDiagnosis ";
            // A non-blank diagnosis ID wins over a presentation ID, which wins over search and
            // playlist; the later fields are ignored whenever an earlier one is set.
            if (_diagID != "")
                query += "WHERE diagID = " + sql.sqlGUID(_diagID);
            else if(_presID != "")
                query += "WHERE diagID IN (SELECT diagID FROM AquariumDiagPresentation WHERE presID = " + sql.sqlGUID(_presID) + ")";
            else
            {
                if (_search != "")
                {
                    useWhere = true;
                    // Single quotes are doubled so the text can sit inside an N'...' literal, e.g.
                    // O'Neil becomes O''Neil.
                    String search = _search.Replace("'", "''");
                    // The match ignores case. For a search of "type i", names containing "type i"
                    // match, but a name containing "type ii" (and so "type iii") is dropped by the
                    // NOT LIKE '%type ii%' test.
                    if (_search.EndsWith(" i", true, null) || _search.EndsWith(" ii", true, null)) // check for ends with i or ii
                    {//case that last character is i, also exclude any results that end in i (including ii)
                        query += "WHERE ((diagName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' AND diagName" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%')";
                        query += " OR diagID IN (SELECT diagID FROM AquariumDiagTreatment WHERE treatID IN (SELECT treatID FROM AquariumTreatment WHERE treatName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' AND treatname" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%'))";
                        // The presentation branch matches description or keywords, but skips rows
                        // flagged presHidden or presMisarioImage.
                        query += " OR diagID IN (SELECT diagID FROM AquariumDiagPresentation WHERE presID IN (SELECT presID FROM AquariumPresentation WHERE (presDescription" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' OR presKeywords" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%') AND presHidden <> 1 AND presMisarioImage <> 1 AND presDescription" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%' AND presKeywords" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%'"
                            + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0) " : "") + ")))";
                    }
                    else
                    {
                        query += "WHERE (diagName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%'";
                        query += " OR diagID IN (SELECT diagID FROM AquariumDiagTreatment WHERE treatID IN (SELECT treatID FROM AquariumTreatment WHERE treatName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%'))";
                        query += " OR diagID IN (SELECT diagID FROM AquariumDiagPresentation WHERE presID IN (SELECT presID FROM AquariumPresentation WHERE (presDescription" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' OR presKeywords" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%') AND presHidden <> 1 AND presMisarioImage <> 1"
                            + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0) " : "") + ")))";
                    }
                }

                // The playlist condition can stack on top of a search, so results must satisfy
                // both.
                if (_playlistID != "")
                {
                    String script = "";
                    if (!useWhere)
                        query += "WHERE ";
                    else
                        query += " AND ";
                    useWhere = true;
                    // When the playlist is a library, its script is pasted directly inside IN (
                    // ... ) and must yield presIDs. Otherwise the presIDs come from
                    // AquariumPlaylistItems for this playlist.
                    if (dbAquariumPlaylists.GetLibraryScript(_playlistID, false, out script))
                    {
                        // some libraries use AP to compile the test for recently played items
                        if (dbAquariumPlaylists.IsRecentlyPlayedLibrary(_playlistID) || dbAquariumPlaylists.IsPatientSharesLibrary(_playlistID)) 
                            query += "(diagID IN (SELECT diagID FROM AquariumDiagPresentation ADP JOIN AquariumPresentation AP ON ADP.presID = AP.presID WHERE ADP.presID IN (" + script + ")" + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0)" : "") + "))";
                        else
                            query += "(diagID IN (SELECT diagID FROM AquariumDiagPresentation WHERE presID IN (" + script + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0) " : "") + ")))";
                    }
                    else
                    {
                        // For an ordinary playlist, the join to AquariumPresentation is what makes
                        // the surgery-only columns available to the filter.
                        query += "(diagID IN (SELECT diagID FROM AquariumDiagPresentation WHERE presID IN (SELECT API.presID FROM AquariumPlaylistItems API JOIN AquariumPresentation AP ON API.presID = AP.presID WHERE playlistID = " + sql.sqlGUID(_playlistID) + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0)" : "") + ")))";
                    }
                }
            }

            // new ordering for Diagnosis -- not alphabetical anymore
            query += " ORDER BY diagOrder";

            // A null or empty result leaves the list fully empty, without even the "All" entry,
            // yet Load still returns true.
            DataTableReader Data = sql.OpenRecordset(query, false);
            if (Data != null && Data.HasRows)
            {
                // The "All" entry has an empty ID and takes index 0 only when at least one row was
                // returned.
                String all = BELVIVEL.Utility.Resources.Resource.All;
                Diagnosis diag = new Diagnosis("", all, false);
                _diagnosis.Add(diag);

                while (Data.Read())
                {
                    // A blank localized name falls back to the base diagName column read as
                    // ordinal 3.
                    String name = Data.IsDBNull(1) ? "" : Data.GetString(1);

                    //english localization
                    if (name.Trim().Length == 0)
                        name = Data.IsDBNull(3) ? "" : Data.GetString(3);

                    // diagExternal is read as a byte, so any nonzero value counts as external and
                    // NULL counts as not external.
                    bool external = Data.IsDBNull(2) ? false : Data.GetByte(2) != 0;
                    Diagnosis newDiag = new Diagnosis(Data.GetGuid(0).ToString(), name, external);
                    _diagnosis.Add(newDiag);
                }
            }
            return true;
        }

        public bool Insert(Diagnosis diag)
        {
            // An empty name is refused before any query runs.
            if (diag.Name == "")
                return false;

            // check if a diagnosis already exists with the same name.
            string query = "SELECT diagID FROM AquariumDiagnosis WHERE diagName" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(diag.Name);
            // The duplicate check compares the exact localized name column only.
            DataTableReader Data = sql.OpenRecordset(query, false);
            // If the reader is null, neither branch runs and the method returns false without
            // inserting.
            if (Data != null && !Data.HasRows)
            {
                // generate a new unique row id.
                string rowid = Guid.NewGuid().ToString();

                query =
                    "INSERT INTO AquariumDiagnosis (diagID, diagName" + MisarioSettings.GetLocaleColumnID() + ", diagExternal) ";
                query +=
                    "VALUES (" + sql.sqlGUID(rowid) + ", N" + sql.sqlString(diag.Name) + ", " + (diag.IsExternal ? "1" : "0") + ")";

                if (sql.ExecuteCommand(query) > 0)
                {
                    // The same object the caller passed in gets the new GUID and is appended at
                    // the end of the list, not at its diagOrder position.
                    diag.ID = rowid;
                    _diagnosis.Add(diag);
                    return true;
                }
            }
            else
            {
                // On a name clash, the caller's object receives the existing row's ID, yet the
                // method still returns false.
                if (Data != null && Data.Read())
                    diag.ID = Data.GetGuid(0).ToString();
            }
            return false;
        }

        public bool Update(int index, Diagnosis diag)
        {
            // Only the upper bound is tested; a negative index reaches the list indexer and throws
            // ArgumentOutOfRangeException.
            if (index >= _diagnosis.Count)
                return false;

            string query =
                "UPDATE AquariumDiagnosis SET diagName" + MisarioSettings.GetLocaleColumnID() + 
                " = N" + sql.sqlString(diag.Name) +
                ", diagExternal = " + (diag.IsExternal ? "1" : "0");

            // The row is chosen by the ID already in the list, not by diag.ID, so the passed
            // object only supplies the new values.
            query += " WHERE diagID = " + sql.sqlGUID(_diagnosis[index].ID);

            if (sql.ExecuteCommand(query) > 0)
            {
                // The existing list object is updated in place, so other holders of that reference
                // see the change.
                _diagnosis[index].Name = diag.Name;
                _diagnosis[index].IsExternal = diag.IsExternal;
                return true;
            }
            return false;
        }

        public bool Delete(int index)
        {
            if (index >= _diagnosis.Count)
                return false;

            string query = "DELETE FROM AquariumDiagnosis WHERE diagID = " + sql.sqlGUID(_diagnosis[index].ID);
            if (sql.ExecuteCommand(query) > 0)
            {
                _diagnosis.RemoveAt(index);
                return true;
            }
            return false;
        }

        public bool Delete(string id)
        {
            // Only the database row is removed; the in-memory list keeps the entry until Load runs
            // again.
            string query = "DELETE FROM AquariumDiagnosis WHERE diagID = " + sql.sqlGUID(id);
            return (sql.ExecuteCommand(query) > 0);
        }

        private List<Diagnosis> _diagnosis;
        /// <summary>
        /// These fields start as "", which Load reads as not set.
        /// </summary>
        private String _search = "";
        private String _playlistID = "";
        private bool _isSearching;
        private String _diagID = "";
        private String _presID = "";
    }
}
