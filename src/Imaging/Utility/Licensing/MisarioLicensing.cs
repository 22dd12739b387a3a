/*
 * Reads feature licenses by loading a licensing assembly and an updates assembly at run time,
 * reaching their types only by name through reflection. The constructor registers one
 * LicensedItemStatus per license point under the code the license file uses, then calls
 * LoadLicensing. LoadLicensing gets the customer ID, loads that customer's .lic file from the
 * working DPDAT folder and, if the license is valid, copies each item's value and end date into
 * the registered statuses. IsEnabled and GetLicenseCount read those statuses and retry loading
 * while no valid license has been loaded. GetUsedLicenses separately reads current sessions from
 * the database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;     
using System.IO;
using System.Data;
using Imaging.Utility;       
using Imaging.SQL;

namespace Imaging.Utility.Licensing
{
    /// <summary>
    /// Each instance holds its own license state; only _customerID is static, so it is shared by
    /// all instances.
    /// </summary>
    internal class MisarioLicensing
    {
        #region Class Members
        private IfNoLicenseAction _IfNoLicenseAction;
        /// <summary>
        /// Keyed by license point. Each value carries the code string searched in the license item
        /// collection. It is filled only in the constructor, so a point not added there is never
        /// enabled.
        /// </summary>
        private Dictionary<MisarioLicensePoint, LicensedItemStatus> _LicensedItems = new Dictionary<MisarioLicensePoint, LicensedItemStatus>();
        /// <summary>
        /// Set only after a license file loads and reports itself valid. While it is false,
        /// IsEnabled and GetLicenseCount call LoadLicensing again.
        /// </summary>
        private bool _IsLicenseLoaded;

        /// <summary>
        /// Read from the DM_ConcurrentUsers item of a valid license; it stays 0 when the item is
        /// absent or its value is not an integer.
        /// </summary>
        private int _ConcurrentUsers;
        /// <summary>
        /// MinValue until a valid license supplies an end date for DM_ConcurrentUsers.
        /// </summary>
        private DateTime _ConcurrentUsersExpDate = DateTime.MinValue;
        /// <summary>
        /// Read from the DM_OceanClients item in the same way as the concurrent user count.
        /// </summary>
        private int _OceanClients;
        private DateTime _OceanClientsExpDate = DateTime.MinValue;

        private string _LicenseID;
        /// <summary>
        /// Cache for GetCustomerID, shared by every instance. An empty value makes the next call
        /// query the updates assembly again.
        /// </summary>
        public static string _customerID = string.Empty;
        private string _LicenseeName = "";
        #endregion

        /// <summary>
        /// Registers all 27 license points before LoadLicensing runs, because loading only updates
        /// statuses already in the dictionary. Dictionary.Add throws on a duplicate key, so each
        /// point can appear only once. Entries built with the one-argument constructor or with
        /// false read a yes/no value; those built with true read a numeric count.
        /// </summary>
        public MisarioLicensing()
        {
            _LicensedItems.Add(MisarioLicensePoint.DI_Main, new LicensedItemStatus("DI_Main"));
            // Two points use AQ codes here: DM_Aquarium reads AQ_Main and DI_Aquarium reads
            // AQ_View, the same pairing LicensePointFromString uses.
            _LicensedItems.Add(MisarioLicensePoint.DM_Aquarium, new LicensedItemStatus("AQ_Main"));
            _LicensedItems.Add(MisarioLicensePoint.DI_Aquarium, new LicensedItemStatus("AQ_View", true));
            _LicensedItems.Add(MisarioLicensePoint.DLS_Main, new LicensedItemStatus("DLS_Main"));
            _LicensedItems.Add(MisarioLicensePoint.DI_View, new LicensedItemStatus("DI_View", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_Capture, new LicensedItemStatus("DI_Capture", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_Digitize, new LicensedItemStatus("DI_Digitize", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_VTO, new LicensedItemStatus("DI_VTO", true));
            // The code looked up is DI_ConsultationLib, which differs from the enum name.
            _LicensedItems.Add(MisarioLicensePoint.DI_ConsultationImagingLib, new LicensedItemStatus("DI_ConsultationLib", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_Implanner, new LicensedItemStatus("DI_Implanner", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_3DCapture, new LicensedItemStatus("DI_3DCapture", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_3DDigitize, new LicensedItemStatus("DI_3DDigitize", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_3DSurgery, new LicensedItemStatus("DI_3DSurgery", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_3DSTLUnencrypted, new LicensedItemStatus("DI_3DSTLUnencrypted", false));
            _LicensedItems.Add(MisarioLicensePoint.DI_DICOM, new LicensedItemStatus("DI_DICOM", false));
            _LicensedItems.Add(MisarioLicensePoint.DI_ExtendedGrayscale, new LicensedItemStatus("DI_ExtendedGrayscale", false));
            _LicensedItems.Add(MisarioLicensePoint.DI_TreatmentCard, new LicensedItemStatus("DI_TreatmentCard", false));
            _LicensedItems.Add(MisarioLicensePoint.DI_ArnettGunson, new LicensedItemStatus("DI_ArnettGunson", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_McLaughlin, new LicensedItemStatus("DI_McLaughlin", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_DocumentOrganizer, new LicensedItemStatus("DI_DocumentOrganizer", false));
            _LicensedItems.Add(MisarioLicensePoint.DI_XRay, new LicensedItemStatus("DI_XRay", false));
            _LicensedItems.Add(MisarioLicensePoint.DI_3DStudyModels, new LicensedItemStatus("DI_3DStudyModels", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_3DImplants, new LicensedItemStatus("DI_3DImplants", true));
            _LicensedItems.Add(MisarioLicensePoint.DI_DBConCurr, new LicensedItemStatus("DI_DBConCurr", false));
            _LicensedItems.Add(MisarioLicensePoint.AQ_SurgeryOnly, new LicensedItemStatus("AQ_SurgeryOnly"));
            _LicensedItems.Add(MisarioLicensePoint.AQ_DisableExport, new LicensedItemStatus("AQ_DisableExport"));
            _LicensedItems.Add(MisarioLicensePoint.AQ_DBConCurr, new LicensedItemStatus("AQ_DBConCurr", false));

            // Loading swallows its exceptions, so construction succeeds even without a license.
            // Callers must check IsEnabled rather than rely on the constructor failing.
            LoadLicensing();
        }

        #region Class Properties

        public Dictionary<MisarioLicensePoint, LicensedItemStatus> LicensedItems
        {
            // Returns the live dictionary itself, so callers see the status changes made by later
            // loads.
            get { return _LicensedItems; }
        }

        public LicensedItemStatus GetLicensedItem(MisarioLicensePoint dlp)
        {
            // Returns the registered status, or null for a point the constructor did not add, such
            // as DM_DMS. Unlike IsEnabled, it never triggers a reload.
            if (_LicensedItems.ContainsKey(dlp))
            {
                return _LicensedItems[dlp];
            }
            return null;
        }

        public string LicenseeName
        {
            get { return _LicenseeName; }
        }

        /// <summary>
        /// Stays MinValue until a valid license supplies LastRefreshDate, so LastRefresh shows that
        /// minimum date before then.
        /// </summary>
        private DateTime _LastRefreshDate = DateTime.MinValue;
        public string LastRefresh
        {
            get
            {
                // Formatted with the current culture's short date and long time patterns, so the
                // text varies by locale.
                return _LastRefreshDate.ToShortDateString() + " " + _LastRefreshDate.ToLongTimeString();
            }
        }
        #endregion

        /// <summary>
        /// Tells DUS to refresh the local license data
        /// </summary>
        public void RefreshLicense()
        {
            // Looks for the updates assembly beside the running assembly first, then in the folder
            // named by the SYS key of the ini file's Environment section.
            string dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Misario.Updates.dll");
            if (!File.Exists(dllPath))
            {
                IniClass ini = new IniClass("Misario.ini");
                dllPath = ini.IniReadValue("Environment", "SYS", "") + @"\Misario.Updates.dll";
            }

            // When neither location has the file, nothing is refreshed and the loaded license
            // stays as it is.
            if (File.Exists(dllPath))
            {
                Assembly reflectionAssm = Assembly.LoadFrom(dllPath);
                Type UpdateManager = reflectionAssm.GetType("Misario.Updates.UpdateManager");
                object UpdateManagerInst = reflectionAssm.CreateInstance("Misario.Updates.UpdateManager");

                // Calls RefreshLicenseData(bool) with true through reflection. Its return value is
                // not used, and this method catches no exceptions, so a failure reaches the
                // caller.
                MethodInfo method = UpdateManager.GetMethod("RefreshLicenseData", new Type[] { typeof(bool) });
                object UpdateManagerReturn = method.Invoke(UpdateManagerInst, new object[] { true });

                // Reloads afterward so the statuses match the refreshed data. A license that is no
                // longer valid leaves the earlier statuses in place.
                LoadLicensing();
            }
        }

        /// <summary>
        /// Gets the customer id from the dus.
        /// </summary>
        public static string GetCustomerID()
        {
            // Returns the cached ID without loading the assembly. An empty result is never cached,
            // so it is fetched again on the next call.
            if (!string.IsNullOrEmpty(_customerID))
            {
                return _customerID;
            }

            // Uses the same two-step search for the updates assembly as RefreshLicense.
            string dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Misario.Updates.dll");
            if (!File.Exists(dllPath))
            {
                IniClass ini = new IniClass("Misario.ini");
                dllPath = ini.IniReadValue("Environment", "SYS", "") + @"\Misario.Updates.dll";
            }

            if (File.Exists(dllPath))
            {
                Assembly reflectionAssm = Assembly.LoadFrom(dllPath);
                Type UpdateManager = reflectionAssm.GetType("Misario.Updates.UpdateManager");
                object UpdateManagerInst = reflectionAssm.CreateInstance("Misario.Updates.UpdateManager");

                // Reads the CustomerID property from a fresh UpdateManager instance. The result is
                // stored in the static field shared by every instance.
                PropertyInfo pi = UpdateManager.GetProperty("CustomerID");
                var getMethod = pi.GetGetMethod();
                var id = getMethod.Invoke(UpdateManagerInst, new object[] { });
                _customerID = (string)id;
                return (string)id;
            }

            // An empty string when the updates assembly cannot be found. LoadLicensing then builds
            // a file name of just .lic.
            return "";
        }

        /// <summary>
        /// Gets the License ID
        /// </summary>
        /// <returns>The License ID</returns>
        public string GetLicenseID()
        {
            // Null until a valid license has been loaded, because only LoadLicensing sets it.
            return _LicenseID;
        }

        /// <summary>
        /// Gets a dictionary of licensed items that are currently in use.
        /// </summary>
        public Dictionary<MisarioLicensePoint, string> GetUsedLicenses()
        {
            // Maps each recognised module in the Sessions table to a comma-separated list of
            // distinct computer names. Example: rows (DI_View, PC1), (DI_View, PC2) and (DI_View,
            // PC1) give DI_View mapped to "PC1,PC2".
            Dictionary<MisarioLicensePoint, string> UsedModules = new Dictionary<MisarioLicensePoint, string>();

            dbConnection c = new dbConnection();

            // The LEFT JOIN keeps sessions whose computer row is missing. Their name comes back
            // null and is handled below.
            string dql = "SELECT sessModule, compName FROM Sessions a LEFT JOIN Computers b ON a.compID = b.compID";
            DataTableReader dtr = c.OpenRecordset(dql, false);

            // A null reader or a result with no rows yields an empty dictionary.
            if (dtr != null && dtr.HasRows)
            {
                while (dtr.Read())
                {
                    string module = dtr.IsDBNull(0) ? "" : dtr.GetString(0);
                    string computer = dtr.IsDBNull(1) ? "" : dtr.GetString(1);

                    // A module string that is not a known license code maps to None and the row is
                    // skipped.
                    MisarioLicensePoint dlp = LicensePointFromString(module);

                    if (dlp != MisarioLicensePoint.None)
                    {
                        // A session with a blank or missing computer name is counted against the
                        // machine running this code.
                        if (computer.Trim().Length == 0)
                            computer = System.Environment.MachineName;

                        if (UsedModules.ContainsKey(dlp))
                        {
                            // Checks the stored list so each computer is listed once per module.
                            // CompareTo returns 0 only for strings equal under the current
                            // culture.
                            string[] comps = UsedModules[dlp].Split(',');
                            bool found = false;
                            foreach (string comp in comps)
                            {
                                if (comp.CompareTo(computer) == 0)
                                {
                                    found = true;
                                    break;
                                }
                            }

                            if (!found)
                                UsedModules[dlp] = UsedModules[dlp] + "," + computer;
                        }
                        else
                        {
                            UsedModules.Add(dlp, computer);
                        }
                    }
                }
            }

            return UsedModules;
        }

        /// <summary>
        /// Returns the misario license point of the given license item string
        /// </summary>
        /// <param name="module">The license item that is retrieved from the license files</param>
        public MisarioLicensePoint LicensePointFromString(string module)
        {
            // Matches the whole code string exactly, so case and spacing must match. Several codes
            // map to points with other names: AQ_Main to DM_Aquarium, AQ_View to DI_Aquarium,
            // DM_Main to DM_DMS and DI_ConsultationLib to DI_ConsultationImagingLib. Some points
            // returned here, such as DM_DMS, are not registered in _LicensedItems.
            switch (module)
            {
                case "DI_Main":
                    return MisarioLicensePoint.DI_Main;
                case "DM_Main":
                    return MisarioLicensePoint.DM_DMS;
                case "DM_TreatmentCard":
                    return MisarioLicensePoint.DM_TreatmentCard;
                case "DM_LightBar":
                    return MisarioLicensePoint.DM_LightBar;
                case "DM_TimeClock":
                    return MisarioLicensePoint.DM_TimeClock;
                case "DMZFE_Main":
                    return MisarioLicensePoint.DM_Zuelke;
                case "DMROI_Main":
                    return MisarioLicensePoint.DM_Roncone;
                case "AQ_Main":
                    return MisarioLicensePoint.DM_Aquarium;
                case "AQ_View":
                    return MisarioLicensePoint.DI_Aquarium;
                case "DMSOS_Main":
                    return MisarioLicensePoint.DM_CharleneWhite;
                case "DLS_Main":
                    return MisarioLicensePoint.DLS_Main;
                case "DM_NoFinancials":
                    return MisarioLicensePoint.DM_NoFinancials;
                case "DI_View":
                    return MisarioLicensePoint.DI_View;
                case "DI_Capture":
                    return MisarioLicensePoint.DI_Capture;
                case "DI_Digitize":
                    return MisarioLicensePoint.DI_Digitize;
                case "DI_VTO":
                    return MisarioLicensePoint.DI_VTO;
                case "DI_3DCapture":
                    return MisarioLicensePoint.DI_3DCapture;
                case "DI_3DDigitize":
                    return MisarioLicensePoint.DI_3DDigitize;
                case "DI_3DSurgery":
                    return MisarioLicensePoint.DI_3DSurgery;
                case "DI_3DSTLUnencrypted":
                    return MisarioLicensePoint.DI_3DSTLUnencrypted;
                case "DI_ArnettGunson":
                    return MisarioLicensePoint.DI_ArnettGunson;
                case "DI_ConsultationLib":
                    return MisarioLicensePoint.DI_ConsultationImagingLib;
                case "DI_DocumentOrganizer":
                    return MisarioLicensePoint.DI_DocumentOrganizer;
                case "DI_ExtendedGrayscale":
                    return MisarioLicensePoint.DI_ExtendedGrayscale;
                case "DI_Implanner":
                    return MisarioLicensePoint.DI_Implanner;
                case "DI_McLaughlin":
                    return MisarioLicensePoint.DI_McLaughlin;
                case "DI_TreatmentCard":
                    return MisarioLicensePoint.DI_TreatmentCard;
                case "DI_DICOM":
                    return MisarioLicensePoint.DI_DICOM;
                case "DI_XRay":
                    return MisarioLicensePoint.DI_XRay;
                case "DI_3DStudyModels":
                    return MisarioLicensePoint.DI_3DStudyModels;
                case "DI_3DImplants":
                    return MisarioLicensePoint.DI_3DImplants;
                case "DI_DBConCurr":
                    return MisarioLicensePoint.DI_DBConCurr;
                case "AQ_SurgeryOnly":
                    return MisarioLicensePoint.AQ_SurgeryOnly;
                case "AQ_DisableExport":
                    return MisarioLicensePoint.AQ_DisableExport;
                case "AQ_DBConCurr":
                    return MisarioLicensePoint.AQ_DBConCurr;
                // Unknown codes and null both fall through to None.
                default:
                    return MisarioLicensePoint.None;
            }
        }

        #region Private methods

        /// <summary>
        /// Populates MisarioLicensing properties with information from the Misario.Licensing class
        /// </summary>
        private void LoadLicensing()
        {
            // Everything below sits in one try whose catch discards every exception. A failure
            // therefore leaves _IsLicenseLoaded as it was, with the item statuses not updated or
            // only partly updated.
            try
            {
                // Looks for the licensing assembly beside the running assembly first, then in the
                // ini file's SYS folder.
                string dllPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Misario.Licensing.dll");
                if (!File.Exists(dllPath))
                {
                    IniClass ini = new IniClass("Misario.ini");
                    dllPath = ini.IniReadValue("Environment", "SYS", "") + @"\Misario.Licensing.dll";
                }

                if (File.Exists(dllPath))
                {
                    //Load library
                    Assembly reflectionAssm = Assembly.LoadFrom(dllPath);
                    if (reflectionAssm != null)
                    {
                        Version v = reflectionAssm.GetName().Version;
                        // The licensing assembly's version must pass IsValidDUSVersion before any
                        // of its types are used; otherwise loading ends silently.
                        if (IsValidDUSVersion(v))
                        {

                            Type License = reflectionAssm.GetType("Misario.Licensing.License");
                            //Create a new license instance
                            object licObj = reflectionAssm.CreateInstance("Misario.Licensing.License");
                            if (licObj != null)
                            {
                                // Resolves Load(string), IsValid() and the LicensedItems getter by
                                // name. If any member is missing, a later call on the null result
                                // throws and the outer catch ends the load.
                                MethodInfo loadMethod = License.GetMethod("Load", new Type[] { typeof(string) });
                                MethodInfo validMethod = License.GetMethod("IsValid", new Type[0]);

                                PropertyInfo LicItemsProp = License.GetProperty("LicensedItems");
                                var LicItemsGetMethod = LicItemsProp.GetGetMethod();

                                string customerId = GetCustomerID();

                                // The license file is named after the customer ID, so ID 1234
                                // gives 1234.lic. It is read from the DPDAT folder under the ini
                                // file's Working directory.
                                string licenseName = customerId + ".lic";

                                IniClass ini = new IniClass("Misario.ini");
                                string DPDatDir = ini.IniReadValue("Environment", "Working", "") + @"\DPDAT\";

                                string licenseFile = DPDatDir + licenseName;
                                // If the file is absent nothing is loaded, and the next IsEnabled
                                // or GetLicenseCount call tries again.
                                if (File.Exists(licenseFile))
                                {
                                    try
                                    {
                                        loadMethod.Invoke(licObj, new object[] { licenseFile });
                                    }
                                    catch (Exception)
                                    {
                                        // A file that fails to load ends loading without marking
                                        // the license as loaded.
                                        return;
                                    }

                                    // Only a license that reports itself valid is copied into this
                                    // object.
                                    if ((bool)validMethod.Invoke(licObj, null))
                                    {
                                        PropertyInfo IDProp = License.GetProperty("ID");
                                        var IDGetMethodInfo = IDProp.GetGetMethod();
                                        this._LicenseID = (string)IDGetMethodInfo.Invoke(licObj, new object[] { });

                                        //Get the licensee name
                                        PropertyInfo reflectedInfo = License.GetProperty("LicenseInfo");
                                        // Reads the licensee name through
                                        // LicenseInfo.Licensee.Name. A null at either step keeps
                                        // the previous name, which starts as an empty string.
                                        var getMethodInfo = reflectedInfo.GetGetMethod();
                                        var licenseinfo = getMethodInfo.Invoke(licObj, new object[] { });
                                        if (licenseinfo != null)
                                        {
                                            Type LicenseInfo = reflectionAssm.GetType("Misario.Licensing.LicenseInfo");
                                            Type LicenseeType = reflectionAssm.GetType("Misario.Licensing.Licensee");

                                            PropertyInfo licensee = LicenseInfo.GetProperty("Licensee");
                                            var licenseeMethodInfo = licensee.GetGetMethod();
                                            var licenseeprop = licenseeMethodInfo.Invoke(licenseinfo, new object[] { });
                                            if (licenseeprop != null)
                                            {
                                                PropertyInfo name = LicenseeType.GetProperty("Name");
                                                var namegetMethodInfo = name.GetGetMethod();
                                                this._LicenseeName = (string)namegetMethodInfo.Invoke(licenseeprop, new object[] { });
                                            }
                                        }

                                        //get the last refresh date.
                                        try
                                        {
                                            // Read inside its own try, so a missing or
                                            // non-DateTime LastRefreshDate does not stop the item
                                            // copy below.
                                            PropertyInfo LastRefreshDateProp = License.GetProperty("LastRefreshDate");
                                            var LastRefreshDateMethodInfo = LastRefreshDateProp.GetGetMethod();
                                            this._LastRefreshDate = (DateTime)LastRefreshDateMethodInfo.Invoke(licObj, new object[] { });
                                        }
                                        catch { }

                                        // licItems is used only through reflection. The helpers
                                        // below need a ContainsKey method, a string indexer, and
                                        // Value and EndDate properties on each item.
                                        var licItems = LicItemsGetMethod.Invoke(licObj, new object[] { });

                                        // Every registered item is overwritten, and an item whose
                                        // code is absent gets false or 0. A reload therefore
                                        // clears features the new license lacks.
                                        foreach (LicensedItemStatus li in this._LicensedItems.Values)
                                        {
                                            // Counted items parse the value as an integer count.
                                            // The others treat any value other than "0" or empty
                                            // as enabled.
                                            if (li.IsCountedLicense)
                                            {
                                                li.SetLicense(GetValueInt32(licItems, li.Code), GetExpirationDate(licItems, li.Code));
                                            }
                                            else
                                            {
                                                li.SetLicense(GetValueBool(licItems, li.Code), GetExpirationDate(licItems, li.Code));
                                            }
                                        }

                                        // Read from the license's DM_ConcurrentUsers and
                                        // DM_OceanClients codes, which are not registered as
                                        // license points.
                                        this._ConcurrentUsers = GetValueInt32(licItems, "DM_ConcurrentUsers");
                                        this._ConcurrentUsersExpDate = GetExpirationDate(licItems, "DM_ConcurrentUsers");

                                        this._OceanClients = GetValueInt32(licItems, "DM_OceanClients");
                                        this._OceanClientsExpDate = GetExpirationDate(licItems, "DM_OceanClients");

                                        // Set last, so a failure anywhere above leaves it false
                                        // and causes later calls to retry loading.
                                        _IsLicenseLoaded = true;
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Accepts a version whose Major is 2 or more, otherwise one whose Minor is above 0,
        /// otherwise one whose Build is 3539 or more. Examples: 2.0.0 passes, 1.1.0 passes,
        /// 1.0.3539 passes and 1.0.3538 fails.
        /// </summary>
        private bool IsValidDUSVersion(Version v)
        {
            if (v.Major >= 2)
                return true;

            if (v.Minor > 0)
                return true;

            if (v.Build >= 3539)
                return true;

            return false;
        }

        /// <summary>
        /// Gets the boolean value of the specific license from the given license item collection.
        /// </summary>
        /// <param name="licItems">The license items.</param>
        /// <param name="key">The licenseitem to retrieve.</param>
        /// <returns>The licenseitem.</returns>
        private bool GetValueBool(object licItems, string key)
        {
            // Example: "0", or a missing key read as "", gives false; "1", "5" or any other text
            // gives true.
            bool retVal = false;
            try
            {
                string value = GetValueString(licItems,key);
                if (value == "0" || value == "")
                {
                    retVal = false;
                }
                else
                {
                    retVal = true;
                }
            }
            catch (Exception)
            {

            }

            return retVal;
        }

        private string GetValueString(object licItems, string key)
        {
            // Returns licItems[key].Value read by reflection, or "" when the key is absent or any
            // reflection step throws.
            string retVal = "";

            try
            {
                MethodInfo containsMethod = licItems.GetType().GetMethod("ContainsKey");
                PropertyInfo itemProp = licItems.GetType().GetProperty("Item", new Type[] { typeof(string) });
                var itemGetMethodInfo = itemProp.GetGetMethod();

                // Checks the key first, because the indexer of a keyed collection throws on a
                // missing key.
                if ((bool)containsMethod.Invoke(licItems, new object[] { key }))
                {
                    var li = itemGetMethodInfo.Invoke(licItems, new object[] { key });

                    PropertyInfo valueProp = li.GetType().GetProperty("Value");
                    var valueGetMethodInfo = valueProp.GetGetMethod();

                    retVal = (string)valueGetMethodInfo.Invoke(li, new object[] { });
                }
            }
            catch (Exception)
            {
                //Error getting string? return ""
            }

            return retVal;
        }

        /// <summary>
        /// Gets the int value of the specific license from the given license item collection.
        /// </summary>
        /// <param name="licItems">The license items.</param>
        /// <param name="key">The licenseitem to retrieve.</param>
        /// <returns>The value of the licenseitem.</returns>
        private int GetValueInt32(object licItems, string key)
        {
            // TryParse leaves 0 for text that is not an integer. For example, "12" gives 12, while
            // "abc" or "" gives 0.
            int retVal = 0;

            try
            {
                string value = GetValueString(licItems, key);
                Int32.TryParse(value, out retVal);
            }
            catch(Exception)
            {
            }

            return retVal;
        }

        /// <summary>
        /// Gets the expiration date of the licensed item.
        /// </summary>
        /// <param name="licItems">The licensed items</param>
        /// <param name="key">The key of the licensed item to find.</param>
        /// <returns>The expiration date of the licensed item.</returns>
        private DateTime GetExpirationDate(object licItems, string key)
        {
            // MinValue when the key is missing or EndDate cannot be read.
            // LicensedItemStatus.IsLicensed treats any date before 1900 as having no expiry.
            DateTime exp = DateTime.MinValue;

            try
            {
                MethodInfo containsMethod = licItems.GetType().GetMethod("ContainsKey");
                PropertyInfo itemProp = licItems.GetType().GetProperty("Item", new Type[] { typeof(string) });
                var itemGetMethodInfo = itemProp.GetGetMethod();

                if ((bool)containsMethod.Invoke(licItems, new object[] { key }))
                {
                    var li = itemGetMethodInfo.Invoke(licItems, new object[] { key });

                    PropertyInfo endDateProp = li.GetType().GetProperty("EndDate");
                    var enddateGetMethodInfo = endDateProp.GetGetMethod();

                    // The unboxing cast throws if EndDate is not a DateTime; the catch then
                    // returns MinValue.
                    exp = (DateTime)enddateGetMethodInfo.Invoke(li, new object[] { });
                }
            }
            catch(Exception)
            {
            }

            return exp;
        }

        /// <summary>
        /// Display name for each license point. None and any point not listed return an empty
        /// string, and some points share a name: DI_Main and DI_View, DM_Aquarium and DI_Aquarium.
        /// </summary>
        public static string GetLicensePointDescription(MisarioLicensePoint lp)
        {
            string description = "";

            switch (lp)
            {
                case MisarioLicensePoint.DI_Main:
                    description = "Misario Imaging";
                    break;
                case MisarioLicensePoint.DM_Aquarium:
                case MisarioLicensePoint.DI_Aquarium:
                    description = "Misario Aquarium";
                    break;
                case MisarioLicensePoint.DM_CharleneWhite:
                    description = "Jane Sample's SOS Module";
                    break;
                case MisarioLicensePoint.DI_View:
                    description = "Misario Imaging";
                    break;
                case MisarioLicensePoint.DM_DMS:
                    description = "Misario Management";
                    break;
                case MisarioLicensePoint.DM_LightBar:
                    description = "Light Bar"; 
                    break;
                case MisarioLicensePoint.DM_Roncone:
                    description = "Harlow Module"; 
                    break;
                case MisarioLicensePoint.DM_TimeClock:
                    description = "Time Clock";
                    break;
                case MisarioLicensePoint.DM_TreatmentCard:
                    description = "Treatment Card";
                    break;
                case MisarioLicensePoint.DM_Zuelke:
                    description = "Brennan Financial Expert";
                    break;
                case MisarioLicensePoint.DLS_Main:
                    description = "Misario Letter System";
                    break;
                case MisarioLicensePoint.DM_NoFinancials:
                    description = "No Financials";
                    break;
                case MisarioLicensePoint.DI_3DCapture:
                    description = "3D Capture";
                    break;
                case MisarioLicensePoint.DI_3DDigitize:
                    description = "3D Digitize";
                    break;
                case MisarioLicensePoint.DI_3DSurgery:
                    description = "3D Surgery";
                    break;
                case MisarioLicensePoint.DI_3DSTLUnencrypted:
                    description = "Unencrypted STL Files";
                    break;
                case MisarioLicensePoint.DI_ArnettGunson:
                    description = "Arnett/Gunson";
                    break;
                case MisarioLicensePoint.DI_Capture:
                    description = "Capture";
                    break;
                case MisarioLicensePoint.DI_ConsultationImagingLib:
                    description = "Consultation & Image Library";
                    break;
                case MisarioLicensePoint.DI_DICOM:
                    description = "2D DICOM";
                    break;
                case MisarioLicensePoint.DI_Digitize:
                    description = "Digitize";
                    break;
                case MisarioLicensePoint.DI_DocumentOrganizer:
                    description = "Document Organizer";
                    break;
                case MisarioLicensePoint.DI_ExtendedGrayscale:
                    description = "16-bit Grayscale";
                    break;
                case MisarioLicensePoint.DI_Implanner:
                    description = "Implanner";
                    break;
                case MisarioLicensePoint.DI_McLaughlin:
                    description = "McLaughlin";
                    break;
                case MisarioLicensePoint.DI_TreatmentCard:
                    description = "Treatment Card";
                    break;
                case MisarioLicensePoint.DI_VTO:
                    description = "Treatment Simulation";
                    break;
                case MisarioLicensePoint.DI_XRay:
                    description = "X-ray Integration";
                    break;
                case MisarioLicensePoint.DI_3DStudyModels:
                    description = "3D Study Models";
                    break;
                case MisarioLicensePoint.DI_3DImplants:
                    description = "3D Implants";
                    break;
                case MisarioLicensePoint.DI_DBConCurr:
                    description = "Pool Licenses for Multiple Locations";
                    break;
                case MisarioLicensePoint.AQ_SurgeryOnly:
                    description = "Misario Aquarium Surgery Only";
                    break;
                case MisarioLicensePoint.AQ_DisableExport:
                    description = "Misario Aquarium for Schools";
                    break;
                case MisarioLicensePoint.AQ_DBConCurr:
                    description = "AQ Pool Licenses for Multi Locations";
                    break;
            }

            return description;
        }

        /// <summary>
        /// Retries LoadLicensing while no valid license is loaded, so each call can reread the
        /// license file. Unregistered points return false. Registered ones use IsLicensed, which
        /// also compares the expiration with the current time.
        /// </summary>
        public bool IsEnabled(MisarioLicensePoint dlp)
        {
            if (!_IsLicenseLoaded)
                LoadLicensing();

            return _IsLicenseLoaded && _LicensedItems.ContainsKey(dlp) && _LicensedItems[dlp].IsLicensed;
        }

        /// <summary>
        /// Uses the same lazy retry. Yes/no items return 1 or 0 and counted items return the parsed
        /// number; unregistered points or no loaded license return 0.
        /// </summary>
        public int GetLicenseCount(MisarioLicensePoint dlp)
        {
            if (!_IsLicenseLoaded)
                LoadLicensing();

            if (_IsLicenseLoaded && _LicensedItems.ContainsKey(dlp))
            {
                // Reads the stored count directly, without the expiration check that IsEnabled
                // applies.
                return _LicensedItems[dlp].LicenseCount;
            }

            return 0;
        }

        #endregion

    }

    /// <summary>
    /// Holds one license point's code, value and end date. The code is the key looked up in the
    /// license item collection, and the counted flag decides which SetLicense overload
    /// LoadLicensing calls.
    /// </summary>
    class LicensedItemStatus
    {
        private string _Code = "";
        public string Code
        {
            get { return _Code; }
            set { _Code = value; }
        }

        /// <summary>
        /// MinValue until SetLicense runs. Any value before 1900 is read as no expiry.
        /// </summary>
        private DateTime _Expiration = DateTime.MinValue;
        public DateTime Expiration
        {
            get { return _Expiration; }
            set { _Expiration = value; }
        }

        /// <summary>
        /// A yes/no item: IsCountedLicense stays false.
        /// </summary>
        public LicensedItemStatus(string code)
        {
            _Code = code;
        }

        public LicensedItemStatus(string code, bool isCounted)
        {
            _Code = code;
            _IsCountedLicense = isCounted;
        }

        private bool _IsLicensed = false;
        public bool IsLicensed
        {
            get 
            {
                // With the flag set, a date before 1900, such as MinValue, means no expiry and
                // returns true. A later date returns true only while it is still in the future. A
                // date of exactly 1 January 1900 matches neither branch and returns false.
                DateTime lowDate = new DateTime(1900, 1, 1);
                if (_Expiration < lowDate && _IsLicensed )
                {
                    return true;
                }
                else if (_Expiration > lowDate && DateTime.Now < _Expiration && _IsLicensed )
                {
                    return true;
                }
                return false;
            }
        }

        private bool _IsCountedLicense = false;
        public bool IsCountedLicense
        {
            get { return _IsCountedLicense; }
        }

        private int _LicenseCount = 0;
        public int LicenseCount
        {
            get { return _LicenseCount; }
        }

        /// <summary>
        /// Yes/no form: the count mirrors the flag as 1 or 0, so GetLicenseCount also works for
        /// these items.
        /// </summary>
        public void SetLicense(bool licensed, DateTime expiration)
        {
            _Expiration = expiration;
            _IsLicensed = licensed;
            if( _IsLicensed )
            {
                _LicenseCount = 1;
            }
            else
            {
                _LicenseCount = 0;
            }
        }

        /// <summary>
        /// Counted form: licensed only when the count is above zero. Zero or a negative count
        /// leaves the item unlicensed, with the count stored as given.
        /// </summary>
        public void SetLicense(int licensecount, DateTime expiration)
        {
            _Expiration = expiration;
            _LicenseCount = licensecount;

            if (_LicenseCount > 0)
            {
                _IsLicensed = true;
            }
            else
            {
                _IsLicensed = false;
            }
        }
    }


}
