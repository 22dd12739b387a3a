/*
 * The database form of a timepoint image. It adds the image row's GUID and the GUIDs of its
 * patient and timepoint to the inherited file, date, keywords, notes and type.
 * dbTimepointImages.Load builds one per row, passing Guid.Empty, empty strings or the current time
 * for null columns.
 */
using System;

namespace Imaging.SQL
{
    public class dbTimepointImage : TimepointImage
    {
        #region Class Members/Accessors

        private Guid _id;
        private Guid _patid;
        private Guid _tpid;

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

        public Guid TimepointGUID
        {
            get { return _tpid; }
            set { _tpid = value; }
        }

        #endregion
        #region Constructors

        /// <summary>
        /// Copies each argument as given with no checks; callers decide the defaults for missing
        /// values.
        /// </summary>
        public dbTimepointImage(Guid id, Guid patid, Guid tpid, string file, DateTime date, string keywords, string notes, string type)
        {
            ID = id;
            PatientGUID = patid;
            TimepointGUID = tpid;
            ImageFile = file;
            Date = date;
            Keywords = keywords;
            Notes = notes;
            ImageType = type;
        }
        #endregion
    }
}
