using System;

namespace Imaging.SQL
{
    /// <summary>
    /// Base image record; subclasses supply the identifiers for where the image is stored.
    /// </summary>
    public abstract class TimepointImage
    {
        #region Class Members/Accessors
        private string _file;
        private DateTime _date;
        private string _keywords;
        private string _notes;
        private string _type;

        /// <summary>
        /// The name of the file associated with the timepoint image
        /// </summary>
        public string ImageFile
        {
            get { return _file; }
            set { _file = value; }
        }

        /// <summary>
        /// The date at which the image associated with this timepoint image was captured
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        public string Keywords
        {
            get { return _keywords; }
            set { _keywords = value; }
        }

        public string Notes
        {
            get { return _notes; }
            set { _notes = value; }
        }

        /// <summary>
        /// Image type indicator kept as text, for example "80", matched exactly by GetImage.
        /// </summary>
        public string ImageType
        {
            get { return _type; }
            set { _type = value; }
        }

        #endregion
    }
}
