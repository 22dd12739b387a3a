using System;
using System.Data;

namespace Imaging.SQL
{
    /// <summary>
    /// Database-backed image collection; each instance keeps its own connection object for every
    /// Load.
    /// </summary>
    public class dbTimepointImages : TimepointImages
    {
        #region Class Members

        private dbConnection sql = null;

        #endregion
        #region Constructors

        /// <summary>
        /// A default Constructor to instantiate a new dbTimepointImages object
        /// </summary>
        public dbTimepointImages()
        {
            sql = new dbConnection();
        }

        #endregion
        #region Abstract Method Overrides

        /// <summary>
        /// Retrieves the timepoint image with the given image type indicator (i.e. "80") from the collection
        /// </summary>
        /// <param name="typeView">The image type indicator of the image to retrieve</param>
        /// <returns>The timepoint image associated with the given image type indicator</returns>
        public override TimepointImage GetImage(string typeView)
        {
            foreach (dbTimepointImage image in this)
            {
                if (image.ImageType == typeView)
                    return image;
            }

            return null;
        }

        /// <summary>
        /// Retrieves the timepoint image with the given image type and view, from the collection
        /// </summary>
        /// <param name="type">The image type indicator of the image to retrieve</param>
        /// <param name="view">The image view to retrieve</param>
        /// <returns>The timepoint image associated with the given image type and view</returns>
        public override TimepointImage GetImage(int type, int view)
        {
            // Type and view are joined as digits, so type 8 with view 0 looks up "80".
            string typeView = type.ToString() + view.ToString();

            // Returns the first match in load order, which is ascending numeric image type.
            foreach (dbTimepointImage image in this)
            {
                if (image.ImageType == typeView)
                    return image;
            }

            return null;
        }

        /// <summary>
        /// Loads the timepoint image collection from the database
        /// </summary>
        public override void Load(string where)
        {
            // Clearing first makes Load a full replace, so a repeat call never duplicates images.
            Clear();

            string grabTPsQuery = "SELECT tpiID, patID, tpID, tpiImageFile, tpiImageDate, tpiKeywords, tpiNotes, tpiImageType " +
                "FROM TimepointImages ";
            grabTPsQuery += where;
            // Casting sorts "9" before "80"; a plain text sort would put "80" first. Every stored
            // image type must therefore convert to an integer.
            grabTPsQuery += " ORDER BY CAST(tpiImageType AS INT)";

            DataTableReader tpReader = sql.OpenRecordset(grabTPsQuery, false);
            // No reader or no rows leaves the collection empty rather than throwing.
            if (tpReader != null && tpReader.HasRows)
            {
                while (tpReader.Read())
                {
                    // The image ID is read without a null check, so every row must carry one.
                    Guid id = tpReader.GetGuid(0);
                    Guid patid = tpReader.IsDBNull(1) ? Guid.Empty : tpReader.GetGuid(1);
                    Guid tpid = tpReader.IsDBNull(2) ? Guid.Empty : tpReader.GetGuid(2);
                    string file = tpReader.IsDBNull(3) ? "" : tpReader.GetString(3);
                    // A missing capture date falls back to the load time, so such images show a
                    // different date on each load.
                    DateTime date = tpReader.IsDBNull(4) ? DateTime.Now : tpReader.GetDateTime(4);
                    string keywords = tpReader.IsDBNull(5) ? "" : tpReader.GetString(5);
                    string notes = tpReader.IsDBNull(6) ? "" : tpReader.GetString(6);
                    string type = tpReader.IsDBNull(7) ? "" : tpReader.GetString(7);

                    dbTimepointImage tp = new dbTimepointImage(id, patid, tpid, file, date, keywords, notes, type);

                    Add(tp);
                }
            }
        }

        #endregion
    }
}
