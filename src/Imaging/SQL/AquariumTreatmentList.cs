/*
 * Loads treatments into an in-memory list and writes single-row inserts, updates and deletes back
 * to AquariumTreatment, in the same way the diagnosis list does. Load uses the first non-blank of
 * treatment ID, diagnosis ID and presentation ID. Otherwise it joins three optional conditions
 * with AND: a diagnosis-name filter, a search text and a playlist. It then orders the rows by
 * localized name. The Filter value holds a diagnosis display name; when set, it limits treatments
 * to that diagnosis and, inside the playlist condition, limits presentations to that diagnosis
 * too. As with diagnoses, the loaded list starts with an "All" entry whose empty ID shifts every
 * list index by one.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;

using Imaging.Utility;
using BELVIVEL.Utility.Resources;
using Imaging.Utility.Licensing;

namespace Imaging.SQL
{
    public class AquariumTreatmentList : SQLTable
    {
        public List<Treatment> Treatments { get { return _treatment; } }
        public string TreatmentID { get { return _treatID; } set { _treatID = value; } }
        public string DiagnosisID { get { return _diagID; } set { _diagID = value; } }
        public string PresentationID { get { return _presID; } set { _presID = value; } }
        public string Search { get { return _search; } set { _search = value; } }
        public string PlaylistID { get { return _playlistID; } set { _playlistID = value; } }
        public bool IsSearching { get { return _isSearching; } set { _isSearching = value; } }
        /// <summary>
        /// Compared by exact equality with the localized diagName; a blank value or the localized
        /// "All" label means no diagnosis filter.
        /// </summary>
        public string Filter { get { return _filter; } set { _filter = value; } }
        public bool IsSurgeryOnly { get; set; }

        public AquariumTreatmentList()
        {
            _treatment = new List<Treatment>();

            LicenseManager license = LicenseManager.Get();
            IsSurgeryOnly = license.IsEnabled("AQ_SurgeryOnly");
        }

        //if treatID is blank, then load all treatments for the specified diagnosis
        //if searchText is not blank, then use it for like query
        //if playlistID is not blank, then use it with custom sql queries that list fixed presIDs
        public bool Load()
        {
            // Fetched up front because it serves both as the "no filter" value for Filter and as
            // the label of the leading list entry.
            String all = BELVIVEL.Utility.Resources.Resource.All;
            _treatment.Clear();

            // Ordinals 0 to 3 match the reader calls below; the base treatName column is aliased
            // as the English fallback.
            string query = "SELECT treatID, treatName" + MisarioSettings.GetLocaleColumnID() + ", treatExternal, treatName treatName_english FROM AquariumTreatment ";
            // A treatment ID wins over a diagnosis ID, which wins over a presentation ID; only the
            // final branch looks at filter, search and playlist.
            if (_treatID != "")
                query += "WHERE treatID = " + sql.sqlGUID(_treatID);
            else if (_diagID != "")
                query += "WHERE treatID IN (SELECT treatID FROM AquariumDiagTreatment WHERE diagID = " + sql.sqlGUID(_diagID) + ")";
            else if (_presID != "")
                query += "WHERE treatID IN (SELECT treatID FROM AquariumTreatPresentation WHERE presID = " + sql.sqlGUID(_presID) + ")";
            else
            {
                // Collects conditions without the WHERE keyword; each later condition is prefixed
                // with AND when something is already present.
                String where = "";
                // Quotes are doubled so the name can sit inside the N'...' literals built below.
                String filter = _filter == null ? null : _filter.Replace("'", "''");

                // Choosing the "All" entry from a diagnosis list passes its label here, which
                // turns this filter off.
                if (_filter != "" && _filter != all)
                    where += " treatID IN (SELECT treatID FROM AquariumDiagTreatment WHERE diagID IN (SELECT diagID FROM AquariumDiagnosis WHERE diagName" + MisarioSettings.GetLocaleColumnID() + " = N'" + filter + "'))";

                if (_search != "")
                {
                    if (where != "")
                        where += " AND ";
                    String search = _search.Replace("'", "''");
                    // For a search of "stage ii", names containing it match, but "stage iii" is
                    // excluded by NOT LIKE '%stage iii%'; the same exclusion applies to diagnosis
                    // names and presentation text.
                    if (_search.EndsWith(" i", true, null) || _search.EndsWith(" ii", true, null)) // check for ends with i or ii
                    {//case that last character is i, also exclude any results that end in i (including ii)
                        where += " ((treatName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' AND treatName" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%')";
                        where += " OR treatID IN (SELECT treatID FROM AquariumDiagTreatment WHERE diagID IN (SELECT diagID FROM AquariumDiagnosis WHERE diagName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' AND diagName" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%'))";
                        where += " OR treatID IN (SELECT treatID FROM AquariumTreatPresentation WHERE presID IN (SELECT presID FROM AquariumPresentation WHERE (presDescription" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' OR presKeywords" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%') AND presHidden <> 1 AND presMisarioImage <> 1 AND presDescription" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%' AND presKeywords" + MisarioSettings.GetLocaleColumnID() + " NOT LIKE N'%" + search + "i%'"
                            + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0) " : "") + ")))";
                    }
                    else
                    {
                        where += " (treatName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%'";
                        where += " OR treatID IN (SELECT treatID FROM AquariumDiagTreatment WHERE diagID IN (SELECT diagID FROM AquariumDiagnosis WHERE diagName" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%'))";
                        where += " OR treatID IN (SELECT treatID FROM AquariumTreatPresentation WHERE presID IN (SELECT presID FROM AquariumPresentation WHERE (presDescription" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%' OR presKeywords" + MisarioSettings.GetLocaleColumnID() + " LIKE N'%" + search + "%') AND presHidden <> 1 AND presMisarioImage <> 1"
                            + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0) " : "") + ")))";
                    }
                }

                // Every branch below opens one more parenthesis than it closes, leaving two open.
                // The filter test after the branches closes them either way.
                if (_playlistID != "")
                {
                    if (where != "")
                        where += " AND ";
                    String script = "";
                    // Set when the AP alias is in scope, so the filter clause must write
                    // AP.presID; a bare presID would be ambiguous with both ATP and AP joined.
                    bool isRecentlyPlayedLibrary = false;
                    // The library script is pasted inside IN ( ... ) and must return presIDs;
                    // without a script, the playlist's AquariumPlaylistItems rows are used
                    // instead.
                    if (dbAquariumPlaylists.GetLibraryScript(_playlistID, false, out script))
                    {
                        // some libraries use AP so sql can use a JOIN to weed out the presentations specified by the library
                        if (dbAquariumPlaylists.IsRecentlyPlayedLibrary(_playlistID) || dbAquariumPlaylists.IsPatientSharesLibrary(_playlistID))
                        {
                            where += " (treatID IN (SELECT treatID FROM AquariumTreatPresentation ATP JOIN AquariumPresentation AP ON ATP.presID = cast(AP.presID as uniqueidentifier) WHERE AP.presID IN (" + script + ")" + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0)" : "");
                            isRecentlyPlayedLibrary = true;
                        }
                        else
                            where += " (treatID IN (SELECT treatID FROM AquariumTreatPresentation WHERE presID IN (" + script + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0)" : "") + ")";
                    }
                    else
                    {
                        where += " (treatID IN (SELECT treatID FROM AquariumTreatPresentation WHERE presID IN (SELECT API.presID FROM AquariumPlaylistItems API JOIN AquariumPresentation AP ON API.presID = AP.presID WHERE playlistID = " + sql.sqlGUID(_playlistID) + (IsSurgeryOnly ? " AND (presSurgeryOnly = 1 OR presExternal <> 0) " : "") + ")";
                    }
                    // When Filter is set, the playlist presentations must also belong to the named
                    // diagnosis. The trailing "))))" closes this subquery plus the two parentheses
                    // left open above.
                    if (_filter != "" && _filter != all)
                        where += "AND " + (isRecentlyPlayedLibrary ? "AP.presID" : "presID") + " IN (SELECT presID FROM AquariumDiagPresentation WHERE diagID IN (SELECT diagID FROM AquariumDiagnosis WHERE diagName" + MisarioSettings.GetLocaleColumnID() + " = N'" + filter + "'))))";
                    else
                        where += "))";
                }
                // With no filter, search or playlist, no WHERE is added and every treatment is
                // loaded.
                if (where != "")
                    query += "WHERE " + where;
            }

            // Treatments are sorted alphabetically by localized name, unlike diagnoses, which
            // follow diagOrder.
            query += " ORDER BY treatName" + MisarioSettings.GetLocaleColumnID();
            DataTableReader Data = sql.OpenRecordset(query, false);
            // A null or empty result leaves the list empty without the "All" entry, and Load still
            // returns true.
            if (Data != null && Data.HasRows)
            {
                Treatment treat = new Treatment("", all, false);
                _treatment.Add(treat);

                while (Data.Read())
                {
                    // A blank localized name falls back to the base treatName at ordinal 3.
                    String name = Data.IsDBNull(1) ? "" : Data.GetString(1);

                    //english localization
                    if (name.Trim().Length == 0)
                        name = Data.IsDBNull(3) ? "" : Data.GetString(3);

                    // treatExternal is read as a byte; any nonzero value is true and NULL is
                    // false.
                    bool external = Data.IsDBNull(2) ? false : Data.GetByte(2) != 0;
                    Treatment newTreat = new Treatment(Data.GetGuid(0).ToString(), name, external);
                    _treatment.Add(newTreat);
                }
            }
            return true;
        }

        public bool Insert(Treatment treat)
        {
            // An empty name is refused before any database call.
            if (treat.Name == "")
                return false;

            // check if a record already exists with the same name.
            string query = "SELECT treatID FROM AquariumTreatment WHERE treatName" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(treat.Name);
            DataTableReader Data = sql.OpenRecordset(query, false);
            // Inserts only when no row has this exact localized name; a null reader skips both
            // branches and returns false.
            if (Data != null && !Data.HasRows)
            {
                // generate a new unique row id.
                string rowid = Guid.NewGuid().ToString();

                query = "INSERT INTO AquariumTreatment (treatID, treatName" + MisarioSettings.GetLocaleColumnID() + ", treatExternal) ";
                query += "VALUES (" + sql.sqlGUID(rowid) + ", N" + sql.sqlString(treat.Name) + ", " + (treat.IsExternal ? "1" : "0") + ")";

                if (sql.ExecuteCommand(query) > 0)
                {
                    // The caller's object gets the new GUID and is appended at the end, outside
                    // the name ordering Load would give it.
                    treat.ID = rowid;
                    _treatment.Add(treat);
                    return true;
                }
            }
            else
            {
                // On a name clash, the existing ID is copied into the caller's object even though
                // the method returns false.
                if (Data != null && Data.Read())
                    treat.ID = Data.GetGuid(0).ToString();
            }
            return false;
        }

        public bool Update(int index, Treatment treat)
        {
            // Only the upper bound is checked; index 0 after a Load is the "All" entry with an
            // empty ID.
            if (index >= _treatment.Count)
                return false;

            string query =
                "UPDATE AquariumTreatment SET treatName" + MisarioSettings.GetLocaleColumnID() +
                " = N" + sql.sqlString(treat.Name) +
                ", treatExternal = " + (treat.IsExternal ? "1" : "0");

            // The target row comes from the ID stored in the list, not from treat.ID.
            query += " WHERE treatID = " + sql.sqlGUID(_treatment[index].ID);

            if (sql.ExecuteCommand(query) > 0)
            {
                // Fields are copied onto the existing list object instead of replacing it.
                _treatment[index].Name = treat.Name;
                _treatment[index].IsExternal = treat.IsExternal;
                return true;
            }
            return false;
        }

        public bool Delete(int index)
        {
            if (index >= _treatment.Count)
                return false;

            string query = "DELETE FROM AquariumTreatment WHERE treatID = " + sql.sqlGUID(_treatment[index].ID);
            if (sql.ExecuteCommand(query) > 0)
            {
                _treatment.RemoveAt(index);
                return true;
            }
            return false;
        }

        public bool Delete(string id)
        {
            // Removes the database row only; the in-memory list is refreshed only by Load.
            string query = "DELETE FROM AquariumTreatment WHERE treatID = " + sql.sqlGUID(id);
            return (sql.ExecuteCommand(query) > 0);
        }

        private List<Treatment> _treatment;
        private bool _isSearching;

        /// <summary>
        /// Empty-string defaults mean "not set" for every != "" test in Load.
        /// </summary>
        private string _treatID = "";
        private string _diagID = "";
        private string _presID = "";
        private string _search = "";
        private string _playlistID = "";
        private String _filter = "";
    }
}
