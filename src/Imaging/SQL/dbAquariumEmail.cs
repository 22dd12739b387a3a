/*
 * Loads, adds, changes and removes rows of the AquariumEmail table, each holding a description,
 * header, footer and subject keyed by a GUID. dbAquariumEmails keeps a list of dbAquariumEmail
 * objects that mirrors the rows last loaded. Insert, Update and Delete(int) change that list only
 * after the database command reports at least one affected row, so the list and the table stay in
 * step. Delete(string) works on the table alone and leaves the list as it is.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;

namespace Imaging.SQL
{
    public class dbAquariumEmails : SQLTable
    {
        /// <summary>
        /// Cached rows in the order Load read them; the indexes passed to Update and Delete(int)
        /// are positions in this list.
        /// </summary>
        List<dbAquariumEmail> _rows;

        public dbAquariumEmails()
            : base()
        {
            _rows = new List<dbAquariumEmail>();
        }

        public dbAquariumEmails(string where, string orderby)
            : base()
        {
            _rows = new List<dbAquariumEmail>();
            Load(where, orderby);
        }

        /// <summary>
        /// Clears the list and refills it from the query. where and orderby are appended verbatim,
        /// so each must carry its own WHERE or ORDER BY keyword, and neither may be null because
        /// its Length is read. An empty orderby sorts by description. The method returns true even
        /// when the recordset is null or empty, which leaves the list empty.
        /// </summary>
        public bool Load(string where, string orderby)
        {
            _rows.Clear();

            string sqlx = "SELECT emailID, emailDescription, emailHeader, emailFooter, emailSubject FROM AquariumEmail";
            if (where.Length > 0)
                sqlx += " " + where;
            if(orderby.Length > 0)
                sqlx += " " + orderby;
            else
                sqlx += " ORDER BY emailDescription";

            DataTableReader dr = sql.OpenRecordset(sqlx, false);
            if (dr != null)
            {
                if (dr.HasRows)
                {
                    string sid, sdesc, sHeader, sFooter, sSubject;
                    while (dr.Read())
                    {
                        // The key column is read as a GUID and kept as its string form, and null
                        // text columns become empty strings.
                        Guid gid = dr.GetGuid(0);
                        sid = gid.ToString();
                        sdesc = dr.IsDBNull(1) ? "" : dr.GetString(1);
                        sHeader = dr.IsDBNull(2) ? "" : dr.GetString(2);
                        sFooter = dr.IsDBNull(3) ? "" : dr.GetString(3);
                        sSubject = dr.IsDBNull(4) ? "" : dr.GetString(4);

                        dbAquariumEmail row = new dbAquariumEmail(sid, sdesc, sHeader, sFooter, sSubject);
                        _rows.Add(row);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A fresh GUID is made here, so any ID already on newRow is ignored; only after the insert
        /// affects a row does newRow get that ID and join the list as the same object.
        /// </summary>
        public bool Insert(dbAquariumEmail newRow)
        {
            string sID, sql1;
            Guid gid = Guid.NewGuid();
            sID = gid.ToString();
            sql1 = "INSERT INTO AquariumEmail (emailID, emailDescription, emailHeader, emailFooter, emailSubject) ";
            sql1 += "VALUES (" + sql.sqlGUID(sID) + ", " + sql.sqlString(newRow.Description) + ", " + sql.sqlString(newRow.Header) +
                    ", " + sql.sqlString(newRow.Footer) + ", " + sql.sqlString(newRow.Subject) + ")";
            if (sql.ExecuteCommand(sql1) > 0)
            {
                newRow.ID = sID;
                _rows.Add(newRow);
                return true;
            }
            return false;
        }

        public bool Update(int index, dbAquariumEmail newRow)
        {
            // An index at or past the end fails before any SQL runs.
            if (index >= _rows.Count)
                return false;

            string sqlx = "UPDATE AquariumEmail SET emailDescription = " + sql.sqlString(newRow.Description) + 
                ", emailHeader = " + sql.sqlString(newRow.Header) + ", emailFooter = " + sql.sqlString(newRow.Footer) +
                ", emailSubject = " + sql.sqlString(newRow.Subject);
            
            // The row is found by the ID cached in the list rather than newRow.ID, so the stored
            // ID never changes.
            sqlx += " WHERE emailID = " + sql.sqlGUID(_rows[index].ID);
            if (sql.ExecuteCommand(sqlx) > 0)
            {
                _rows[index].Description = newRow.Description;
                _rows[index].Header = newRow.Header;
                _rows[index].Footer = newRow.Footer;
                _rows[index].Subject = newRow.Subject;
                return true;
            }
            return false;
        }

        public bool Delete(int index)
        {
            if (index >= _rows.Count)
                return false;

            string sqlx = "DELETE FROM AquariumEmail WHERE emailID = " + sql.sqlGUID(_rows[index].ID);
            if (sql.ExecuteCommand(sqlx) > 0)
            {
                _rows.RemoveAt(index);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Deletes by ID in the table only; a matching list entry stays until the next Load.
        /// </summary>
        public bool Delete(string id)
        {
            string sqlx = "DELETE FROM AquariumEmail WHERE emailID = " + sql.sqlGUID(id);
            return sql.ExecuteCommand(sqlx) > 0;
        }

        /// <summary>
        /// Returns the live list, so callers that add or remove entries shift what the index-based
        /// Update and Delete refer to.
        /// </summary>
        public List<dbAquariumEmail> Rows
        {
            get { return _rows; }
        }
    }

    /// <summary>
    /// One AquariumEmail row; ID holds GUID text, and the parameterless constructor leaves every
    /// field null.
    /// </summary>
    public class dbAquariumEmail : SQLRow
    {
        private string _id;
        private string _footer;
        private string _header;
        private string _description;
        private string _subject;

        public dbAquariumEmail()
            : base()
        {
        }

        public dbAquariumEmail(string id, string description, string header, string footer, string subject)
        {
            _id = id;
            _description = description;
            _header = header;
            _footer = footer;
            _subject = subject;
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public string Footer
        {
            get { return _footer; }
            set { _footer = value; }
        }

        public string Header
        {
            get { return _header; }
            set { _header = value; }
        }

        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }
    }
}
