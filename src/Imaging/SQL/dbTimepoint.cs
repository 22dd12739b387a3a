/*
 * A timepoint stored in the database. Besides the inherited code, description and date, it keeps
 * its own row GUID and its patient's GUID. It loads its images by querying the TimepointImages
 * table for rows whose tpID equals that GUID.
 */
using System;

namespace Imaging.SQL
{
    public class dbTimepoint : Timepoint
    {
        private Guid _id;
        private Guid _patid;

        public Guid ID
        {
            get { return _id; }
            set { _id = value; }
        }

        public Guid PatientGUID
        {
            get { return _patid; }
            set { _patid = value; }
        }

        public dbTimepoint(Guid id, string tpcode, string desc, Guid patid, DateTime date)
        {
            ID = id;
            TPCode = tpcode;
            Description = desc;
            PatientGUID = patid;
            Date = date;

            // Starts with an empty dbTimepointImages, so LoadImages has a collection to fill.
            // Nothing is queried until LoadImages runs.
            _images = new dbTimepointImages();
        }

        override public void LoadImages()
        {
            // An empty ID has no database row to match, so no query runs and the image collection
            // keeps whatever it already holds.
            if (ID == Guid.Empty)
                return;

            dbConnection sql = new dbConnection();
            // Load clears the collection first, then adds the matching rows ordered by their
            // numeric image type.
            _images.Load("WHERE tpID = " + sql.sqlGUID(ID));
        }
    }
}
