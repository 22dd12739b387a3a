namespace Imaging.Utility.Licensing
{
    class LicenseEntry
    {
        /// <summary>
        /// All four values are held as strings, counts included.
        /// </summary>
        public string Description { get; set; }
        public string LicenseCount { get; set; }
        public string AvailLicenses { get; set; }
        public string Computers { get; set; }
    }
}
