// Stand-in for the maker's updates assembly, with only the members that the library reflects on.
// There is no update server behind it: nothing is refreshed and the customer id is empty.
namespace Misario.Updates
{
    public class UpdateManager
    {
        public string CustomerID
        {
            get { return ""; }
        }

        /// <summary>
        /// Returns whether the licence data was refreshed: never, with no update server.
        /// </summary>
        public bool RefreshLicenseData(bool force)
        {
            return false;
        }
    }
}
