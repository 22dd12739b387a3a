// Stand-in for the maker's licensing assembly, with only the types and members that the library
// reflects on. It always refuses: IsValid() is false for every licence file, so no module is ever
// licensed.
using System;
using System.Collections.Generic;
using System.IO;

namespace Misario.Licensing
{
    public class License
    {
        private string _text;

        public Dictionary<string, LicensedItem> LicensedItems { get; } = new Dictionary<string, LicensedItem>();
        public string ID { get; private set; }
        public LicenseInfo LicenseInfo { get; private set; }
        public DateTime LastRefreshDate { get; private set; }

        /// <summary>
        /// Reads the licence file; a file that can't be read throws.
        /// </summary>
        public void Load(string path)
        {
            _text = File.ReadAllText(path);
        }

        /// <summary>
        /// No licence is valid here.
        /// </summary>
        public bool IsValid()
        {
            return false;
        }
    }

    public class LicensedItem
    {
        public string Value { get; set; }
        public DateTime EndDate { get; set; }
    }

    public class LicenseInfo
    {
        public Licensee Licensee { get; set; }
    }

    public class Licensee
    {
        public string Name { get; set; }
    }
}
