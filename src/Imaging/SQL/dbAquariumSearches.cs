/*
 * Keeps saved searches from the AquariumSearches table in an in-memory list of dbAquariumSearch
 * rows, and writes inserts, updates and deletes back. Load accepts raw WHERE and ORDER BY
 * fragments from the caller, and it always restricts rows to those whose localized search text is
 * not null. Update stamps the row with the current date and moves it to the front, mirroring the
 * default newest-first order. dbAquariumSearch is a plain holder for one row's ID, name, text and
 * use count.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using Imaging.Utility;

namespace Imaging.SQL
{
    public class dbAquariumSearches : SQLTable
    {
        public dbAquariumSearches()
        {
            _rows = new List<dbAquariumSearch>();
        }

        /// <summary>
        /// Loads immediately, so the where and orderby fragments must follow the rules Load
        /// expects.
        /// </summary>
        public dbAquariumSearches(string where, string orderby)
        {
            _rows = new List<dbAquariumSearch>();
            Load(where, orderby);
        }

        public bool Load(string where, string orderby)
        {
            _rows.Clear();

            string text = "SELECT searchID, searchName, searchText" + MisarioSettings.GetLocaleColumnID() +
                        ", searchCount";
            text += " FROM AquariumSearches";
            // A non-empty where must start with the WHERE keyword, because " AND" and the not-null
            // test are appended after it. For example, "WHERE searchName = N'x'" becomes "WHERE
            // searchName = N'x' AND searchText<suffix> is not null".
            if (where.Length > 0)
                text += " " + where + " AND";
            else
                text += " WHERE";
            text += " searchText" + MisarioSettings.GetLocaleColumnID() + " is not null";
            // A non-empty orderby must include the ORDER BY keyword. The default lists the newest
            // searchDate first, then ascending count, then name.
            if (orderby.Length > 0)
                text += " " + orderby;
            else
                text += " ORDER BY searchDate DESC, searchCount, searchName";

            DataTableReader Data = sql.OpenRecordset(text, false);
            if (Data != null && Data.HasRows)
            {
                while (Data.Read())
                {
                    String id = Data.GetGuid(0).ToString();
                    String name = Data.IsDBNull(1) ? "" : Data.GetString(1);
                    String searchText = Data.IsDBNull(2) ? "" : Data.GetString(2);
                    // A NULL count is read as 1.
                    int count = Data.IsDBNull(3) ? 1 : Data.GetInt32(3);

                    dbAquariumSearch newRow = new dbAquariumSearch(id, name, searchText, count);
                    _rows.Add(newRow);
                }
            }
            return true;
        }

        public bool Insert(dbAquariumSearch newRow)
        {
            // Empty search text is refused; an empty name is accepted.
            if (newRow.SearchText == "" ) return false;

            // generate a new unique row id.
            string rowid = Guid.NewGuid().ToString();

            string text = "INSERT INTO AquariumSearches (searchID, searchName, searchText" + MisarioSettings.GetLocaleColumnID() + ", searchCount) ";
            text += "VALUES (" +
                            sql.sqlGUID(rowid) + ", " +
                            sql.sqlString(newRow.Name) + ", N" +
                            sql.sqlString(newRow.SearchText) + ", " +
                            newRow.SearchCount + ")";

            // A new row is appended to the end of the list, wherever the default ordering would
            // put it.
            if (sql.ExecuteCommand(text) > 0)
            {
                newRow.ID = rowid;
                _rows.Add(newRow);
                return true;
            }
            return false;
        }

        public bool Update(int index, dbAquariumSearch newRow)
        {
            if (index >= _rows.Count) return false;
            if (newRow.SearchText == "" ) return false;

            // GETDATE() refreshes searchDate, which the default ordering sorts on first.
            string text = "UPDATE AquariumSearches SET searchDate = GETDATE(), " +
                "searchName = " + sql.sqlString(newRow.Name) + ", " +
                "searchText" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(newRow.SearchText) + ", " +
                "searchCount = " + newRow.SearchCount;
            text += " WHERE searchID = " + sql.sqlGUID(_rows[index].ID);
            if (sql.ExecuteCommand(text) > 0)
            {
                _rows[index].Name = newRow.Name;
                _rows[index].SearchText = newRow.SearchText;
                _rows[index].SearchCount = newRow.SearchCount;
                dbAquariumSearch row = _rows[index];
                _rows.RemoveAt(index);
                // Moving the row to index 0 keeps the list in the order a default Load would now
                // return.
                _rows.Insert(0, row);
                return true;
            }
            return false;
        }

        public bool Delete(int index)
        {
            if (index >= _rows.Count) return false;
            string text = "DELETE FROM AquariumSearches WHERE searchID = " + sql.sqlGUID(_rows[index].ID);
            if (sql.ExecuteCommand(text) > 0)
            {
                _rows.RemoveAt(index);
                return true;
            }
            return false;
        }

        public bool Delete(string searchtext)
        {
            string text = "DELETE FROM AquariumSearches WHERE searchText" + MisarioSettings.GetLocaleColumnID() + " = N" + sql.sqlString(searchtext);
            if (sql.ExecuteCommand(text) > 0)
            {
                // The list removal ignores case, so every entry matching the text in any casing is
                // removed.
                _rows.RemoveAll(row => string.Compare(row.SearchText, searchtext, true) == 0);
                return true;
            }
            return false;
        }

        public bool DeleteAll()
        {
            string text = "DELETE FROM AquariumSearches";
            // The in-memory list is left unchanged. The method returns false when the table was
            // already empty, because no rows were affected.
            return (sql.ExecuteCommand(text) > 0);
        }

        public List<dbAquariumSearch> Rows
        {
            get { return _rows; }
        }

        private List<dbAquariumSearch> _rows;
    }

    public class dbAquariumSearch
    {
        public dbAquariumSearch(string id, string name, string searchText, int searchCount)
        {
            this.ID = id;
            this.Name = name;
            this.SearchText = searchText;
            this.SearchCount = searchCount;
        }

        /// <summary>
        /// Copies the four values into a new object, so later edits to one object's fields do not
        /// reach the other.
        /// </summary>
        public dbAquariumSearch(dbAquariumSearch search)
        {
            this.ID = search.ID;
            this.Name = search.Name;
            this.SearchText = search.SearchText;
            this.SearchCount = search.SearchCount;
        }

        public string ID { get { return _id; } set { _id = value; } }
        public string Name { get { return _name; } set { _name = value; } }
        public string SearchText { get { return _text; } set { _text = value; } }
        public int SearchCount { get { return _count; } set { _count = value; } }

        private string _id, _name, _text;
        private int _count;
    }

}
