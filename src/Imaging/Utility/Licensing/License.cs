using System;
using System.Data;
namespace Imaging.Utility.Licensing
{
    /// <summary>
    /// Holds information regarding a program license.
    /// </summary>
    internal class License : object
    {
        #region private members
        /// <summary>
        /// The id of this program license
        /// </summary>
        private Guid _ID = Guid.NewGuid();
        /// <summary>
        /// Name of the program.
        /// </summary>
        private string _Program = "Misario Imaging";
        /// <summary>
        /// Name of the module.
        /// </summary>
        private string _Module = "";
        /// <summary>
        /// Employee id of this program license.
        /// </summary>
        private Guid _EmployeeID = Guid.Empty;
        /// <summary>
        /// Computer id.
        /// </summary>
        private Guid _ComputerID = Guid.Empty;
        /// <summary>
        /// Expiration time of the program license.
        /// </summary>
        private DateTime _ExpirationTime = DateTime.Now;
        #endregion

        #region properties
        /// <summary>
        /// The persistent id of this program license.
        /// </summary>
        public Guid ID
        {
            get { return _ID; }
        }
        /// <summary>
        /// Name of the program.
        /// </summary>
        public string Program
        {
            get { return _Program; }
            set { _Program = value; }
        }
        /// <summary>
        /// Name of the module.
        /// </summary>
        public string Module
        {
            get { return _Module; }
            set { _Module = value; }
        }
        /// <summary>
        /// The employee id of this program license.
        /// </summary>
        public Guid EmployeeID
        {
            get { return _EmployeeID; }
            set { _EmployeeID = value; }
        }
        /// <summary>
        /// The computer id of this program license.
        /// </summary>
        public Guid ComputerID
        {
            get { return _ComputerID; }
            set { _ComputerID = value; }
        }
        /// <summary>
        /// The expiration time ofthe program license.
        /// Gets or sets ExpirationTime
        /// </summary>
        private DateTime ExpirationTime
        {
            get { return _ExpirationTime; }
            set { _ExpirationTime = value; }
        }

        #endregion

        public License(string module)
        {
            _Module = module;
        }

        #region methods
        /// <summary>
        /// Returns true if this license has expired, false otherwwise.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                // Until Load sets it, the expiration is the construction time, so a license that
                // was never saved counts as expired almost at once.
                if (DateTime.Now > _ExpirationTime)
                {
                    return true;
                }
                return false;
            }
        }
        /// <summary>
        /// Load license data from database.
        /// </summary>
        public bool Load(DataTableReader recordSet)
        {
            if (recordSet != null)
            {
                if (!recordSet.IsClosed)
                {
                    if (recordSet.HasRows)
                    {
                        recordSet.Read();
                        Guid convertGuid = recordSet.GetGuid(0);
                        _ID = convertGuid;
                        // Column 6 of the first row holds the new expiration time; column 0 holds
                        // the session id the server kept, which replaces the locally generated
                        // one.
                        ExpirationTime = recordSet.GetDateTime(6);
                    }
                }
            }
            // Returns true even when the reader is null, closed or empty, so a missing row leaves
            // the id and expiration unchanged and is not reported as a failure.
            return true;
        }
        /// <summary>
        /// Saves this program license to the server.
        /// </summary>
        public bool Save(MisarioLicensing MisarioLicense)
        {
            try
            {
                SQL.dbConnection db = new SQL.dbConnection();

                string strSQL = "EXEC spSaveSession3 @sessID, @sessProgram, @sessModule, @empID, @compID, @lifetimeMinutes, @sessLicenseID";

                SQL.dbQueryParameters parameters = new SQL.dbQueryParameters();
                parameters.Add("@sessID", SqlDbType.UniqueIdentifier, ID);
                parameters.Add("@sessProgram", SqlDbType.VarChar, _Program);
                parameters.Add("@sessModule", SqlDbType.VarChar, _Module);
                parameters.Add("@empID", SqlDbType.UniqueIdentifier, _EmployeeID);
                parameters.Add("@compID", SqlDbType.UniqueIdentifier, _ComputerID);
                // The session lifetime sent is one minute, so the session must be refreshed more
                // often than that to keep IsExpired false.
                parameters.Add("@lifetimeMinutes", SqlDbType.Int, 1);
                // With no licensing object the license id is sent as Guid.Empty; otherwise the
                // returned id string must parse as a Guid or the save returns false.
                parameters.Add("@sessLicenseID", SqlDbType.UniqueIdentifier, MisarioLicense == null ? Guid.Empty : new Guid(MisarioLicense.GetLicenseID()));

                System.Data.DataTableReader recordSet = db.OpenRecordset(strSQL, parameters);

                bool returnValue = Load(recordSet);

                recordSet.Close();

                return returnValue;
            }
            catch (Exception)
            {
                // Any failure, including a connection or parse error, is reported only as false;
                // the exception is not kept.
                return false;
            }
        }
        /// <summary>
        /// Releases this program license from the server.
        /// </summary>
        public void Release()
        {
            SQL.dbConnection db = new SQL.dbConnection();

            string strSQL = "DELETE FROM Sessions WHERE sessID = @sessID";

            SQL.dbQueryParameters parameters = new SQL.dbQueryParameters();
            parameters.Add("@sessID", SqlDbType.UniqueIdentifier, _ID);

            // Deletes by the current _ID, which Load may have replaced with the server's session
            // id.
            db.ExecuteCommand(strSQL, parameters);
        }
        /// <summary>
        /// Renewing is the same call as saving: the procedure is sent the same session id and
        /// pushes the expiration forward again.
        /// </summary>
        public bool Refresh(MisarioLicensing MisarioLicense)
        {
            return Save(MisarioLicense);
        }
        #endregion
    }
}
