// Stand-in for the maker's licence client ZalriDor.Security.Client, which talks to a licence
// server that cannot be reached here. It always refuses: no activation is ever VALID.
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace ZalriDor.Security.Client
{
    public enum ActivationStatus
    {
        VALID,
        TRIAL,
        EXPIRED,
        INVALID,
        ERROR
    }

    public static class Security
    {
        /// <summary>
        /// Always INVALID, with an empty customer id and no time left.
        /// </summary>
        public static ActivationStatus GetActivationInfo(int productID, out string custID, out int daysLeft)
        {
            custID = string.Empty;
            daysLeft = 0;
            return ActivationStatus.INVALID;
        }

        /// <summary>
        /// No ad info is ever stored.
        /// </summary>
        public static bool GetAdInfo(int productID, out int custID, out string hashID)
        {
            custID = 0;
            hashID = string.Empty;
            return false;
        }

        public static string GetPurchaseURL(int productID)
        {
            return "http://zalridor.com/purchase.aspx?pid=" + productID;
        }

        /// <summary>
        /// The activation file is ApplicationData/ZalriDor.Security/{productID}.lic.
        /// </summary>
        public static void RemoveActivationFile(int productID)
        {
            string appDataDir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            File.Delete(Path.Combine(Path.Combine(appDataDir, "ZalriDor.Security"), productID + ".lic"));
        }
    }
}

namespace ZalriDor.Security.Client.Helpers
{
    public static class SecurityHelpers
    {
        /// <summary>
        /// Debian's Mono cannot shell-execute a URL, so xdg-open is started with it.
        /// </summary>
        public static void LaunchBrowser(IWin32Window owner, string url)
        {
            Process.Start("xdg-open", "\"" + url + "\"");
        }
    }
}
