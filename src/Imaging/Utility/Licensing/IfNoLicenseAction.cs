/*
 * Enumerates three responses to a missing license: hide, disable, message.
 */
using System.Windows;
using System.Windows.Controls;

namespace Imaging.Utility.Licensing
{
    internal enum IfNoLicenseAction
    {
        Hide,
        Disable,
        ShowMessage
    }
}
