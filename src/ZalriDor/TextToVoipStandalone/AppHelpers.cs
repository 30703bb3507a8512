/*
 * Wraps the licensing client and a few shell actions for a Windows Forms app. It turns activation
 * status into a yes/no flag or a readable license message, removes the license file after the user
 * confirms, and opens the browser, the mail client or a volume control. It also reads the desktop
 * colorization color from the registry and converts HSV to RGB for drawing. The class holds no
 * fields, so each call stands alone; the licensing methods go to the static Security API with a
 * product id the caller supplies.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using ZalriDor.Security.Client;
using ZalriDor.Security.Client.Helpers;
using System.Drawing;
using System.Reflection;
using System.Resources;
using Microsoft.Win32;

namespace ZalriDor.TextToVoipStandalone
{
    using Security = ZalriDor.Security.Client.Security;

    public class AppHelpers
    {
        /// <summary>
        /// The methods below take the product id as a parameter rather than reading this constant.
        /// </summary>
        public const int PRODUCTID = 13057;

        public AppHelpers() { }



        public bool IsActivated(int productID)
        {
            string custID;
            int daysLeft;
            // Only the status matters here, so the customer id and remaining time are discarded.
            ActivationStatus status = Security.GetActivationInfo(productID, out custID, out daysLeft);

            // Only VALID counts as activated, so a running TRIAL returns false.
            return (status == ActivationStatus.VALID);
        }

        public string GetLicenseInformation(int productID)
        {
            string custID;
            int daysLeft;
            ActivationStatus status = Security.GetActivationInfo(productID, out custID, out daysLeft);

            // daysLeft is treated as minutes and split into days, hours and minutes. For example,
            // 1500 gives days = 1 (1500/1440), hours = 1 ((1500-1440)/60) and mins = 0
            // (1500-1440-60).
            int days = (int)(daysLeft / 60.0 / 24.0);
            int hours = (int)((daysLeft - days * 24 * 60) / 60.0);
            int mins = (daysLeft - (days * 24) * 60 - hours * 60);
            string message = string.Empty;
            // INVALID and TRIAL both show the remaining time. Any status not listed leaves the
            // message empty.
            switch (status)
            {
                case ActivationStatus.VALID:
                    message = string.Format(LicenseMessages.ABOUT_EXPIRED1, custID) + Environment.NewLine + LicenseMessages.ABOUT_NEVER_EXPIRE;
                    break;
                case ActivationStatus.ERROR:
                    // On ERROR the custID out value is shown as the first line of text.
                    message = custID + Environment.NewLine + LicenseMessages.ABOUT_NEVER_EXPIRE + Environment.NewLine + LicenseMessages.ABOUT_NOTCONNECTED;
                    break;
                case ActivationStatus.INVALID:
                    message = string.Format(LicenseMessages.ABOUT_DAYSLEFT, days, hours, mins);
                    break;
                case ActivationStatus.EXPIRED:
                    message = LicenseMessages.ABOUT_EXPIRED2;
                    break;
                case ActivationStatus.TRIAL:
                    message = string.Format(LicenseMessages.ABOUT_DAYSLEFT, days, hours, mins);
                    break;
                default:
                    break;
            }
            return message;
        }

        public void DeleteLicense(int productID)
        {
            // The activation file is removed only when the user answers Yes; No leaves it in
            // place.
            if (MessageBox.Show(LicenseMessages.DELETELICENSE_TEXT, LicenseMessages.DELETELICENSE_TITLE, MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                Security.RemoveActivationFile(productID);
            }
        }


        public void LaunchURL(int productID, string version, string url)
        {
            int custID;
            string hashID;

            // The two ad-info values and the product id and version fill the query string, with
            // referrer fixed to winui; the result goes to the browser helper.
            Security.GetAdInfo(productID, out custID, out hashID);

            string launchURL = string.Format("{0}?custid={1}&pid={2}&product={3}&version={4}&referrer=winui", url, hashID, custID, productID, version);
            SecurityHelpers.LaunchBrowser(null, launchURL);
        }

        public void LaunchEmail(int productID, string email)
        {
            try
            {
                Process emailProcess = new Process();
                // With UseShellExecute, a mailto: target is handed to whatever program the system
                // has registered for mail links.
                emailProcess.StartInfo.FileName = "mailto:" + email;
                emailProcess.StartInfo.UseShellExecute = true;
                emailProcess.StartInfo.RedirectStandardOutput = false;
                emailProcess.StartInfo.Arguments = string.Empty;
                emailProcess.Start();
            }
            catch (Exception ex)
            {
                // Any failure to start the mail handler is reported with the exception text
                // instead of being rethrown.
                MessageBox.Show(null, LicenseMessages.MAILCLIENT_LAUNCH_TEXT + Environment.NewLine + Environment.NewLine + ex.Message, LicenseMessages.MAILCLIENT_LAUNCH_TITLE);
            }
        }

        public void LaunchPurchaseUrl(int productID)
        {
            // The purchase address comes entirely from the licensing client; nothing is added to
            // it here.
            string purchaseUrl = Security.GetPurchaseURL(productID);

            SecurityHelpers.LaunchBrowser(null, purchaseUrl);
        }

        public void CheckForUpdate(int prodID, string prodVersion)
        {
            string currentUICulture = string.Empty;

            // If the culture cannot be read, the name stays empty and the cultureName parameter is
            // left off below.
            try { if (Thread.CurrentThread.CurrentUICulture != null) currentUICulture = Thread.CurrentThread.CurrentUICulture.Name; }
            catch { } //happens occasionally

            string url = "http://zalridor.com/redir.aspx?pid=" + prodID + "&return=version&version=" + prodVersion;

            int custId;
            string hashId;
            // Customer and hash ids are appended only when GetAdInfo reports that ad info exists.
            bool adInfoExists = Security.GetAdInfo(prodID, out custId, out hashId);
            if (adInfoExists)
            {
                url = url + "&custId=" + custId + "&hashId=" + hashId;
            }

            // For example, en-US adds &cultureName=en-US; an empty name adds nothing.
            if (currentUICulture.Length > 0)
                url = url + "&cultureName=" + currentUICulture;

            SecurityHelpers.LaunchBrowser(null, url);
        }


        public static void LaunchMicrophoneControl()
        {
            // A major OS version above 5 starts the first program with a device-window argument
            // and returns. This path has no try, so a failure to start it reaches the caller.
            if (Environment.OSVersion.Version.Major > 5)
            {
                Process sndVolProcess = new Process();
                sndVolProcess.StartInfo.FileName = "SoundVolumeView.exe";
                sndVolProcess.StartInfo.UseShellExecute = true;
                sndVolProcess.StartInfo.RedirectStandardOutput = false;
                sndVolProcess.StartInfo.Arguments = "/DeviceWindow 2";
                sndVolProcess.Start();
                return;
            }

            // On older systems, each fallback runs only if the one before it threw, and a message
            // box appears only after all three have failed.
            try
            {
                Process.Start("sndvol32.exe", "-t");
            }
            catch
            {
                try
                {
                    Process.Start("sndvol.exe", "-t");
                }
                catch
                {
                    try
                    {
                        Process.Start("HtmlViewer.exe", "sndvol32 -t");
                    }
                    catch
                    {
                        MessageBox.Show(
                            string.Format(LicenseMessages.MISSING_SNDVOL32, Environment.NewLine + Environment.NewLine, Environment.NewLine), LicenseMessages.MISSING_SNDVOL32_TITLE);
                    }
                }
            }
        }

        public static Image LoadEmbeddedImage(string resFile)
        {
            Image image = null;
            Assembly asm = Assembly.GetEntryAssembly();
            // The resource name is the entry assembly's name, a dot, then resFile. A missing
            // resource returns null. The image keeps its stream open for as long as it lives.
            Stream strm = asm.GetManifestResourceStream(asm.GetName().Name + "." + resFile);
            if (strm != null)
            {
                image = Image.FromStream(strm);
            }

            return image;
        }

        public string GetAeroColorHex()
        {
            // The alpha channel is dropped, so only the RGB part appears in the hex text.
            return ToHexColor(GetAeroColor());
        }

        public Color GetAeroColor()
        {
            // This opaque dark gray (80,80,80) is used when the registry value is absent;
            // Registry.GetValue returns null both for a missing key and, with a null default, for
            // a missing value.
            Color color = Color.FromArgb(255, 80, 80, 80);

            object ob = Microsoft.Win32.Registry.GetValue("HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\DWM", "ColorizationColor", null);
            if (ob != null)
            {
                // The DWORD is read as an int, and FromArgb takes alpha from its high byte, so the
                // stored transparency is kept.
                color = Color.FromArgb((int)ob);
            }

            return color;
        }


        private static string ToHexColor(Color c)
        {
            // Each channel is written as two uppercase hex digits, so (80,80,80) becomes #505050.
            return string.Format("#{0}{1}{2}", c.R.ToString("X2"), c.G.ToString("X2"), c.B.ToString("X2"));
        }




        //
        // Convert HSV formatted color to RGB
        //
        public Color HsvToRgb(double h, double S, double V)
        {
            double H = h;
            // The hue is wrapped into [0, 360) degrees; for example, -30 becomes 330 and 725
            // becomes 5.
            while (H < 0)
            {
                H += 360;
            };
            while (H >= 360)
            {
                H -= 360;
            }
            double R, G, B;
            // Zero or negative brightness gives black whatever S is; zero or negative saturation
            // gives a gray equal to V.
            if (V <= 0)
            {
                R = G = B = 0;
            }
            else if (S <= 0)
            {
                R = G = B = V;
            }
            else
            {
                // The sector index i picks which channel is V, and f is the position within that
                // 60-degree sector. For h = 330 with S = V = 1, hf = 5.5, i = 5 and f = 0.5, so pv
                // = 0 and qv = 0.5, giving R = 1, G = 0, B = 0.5.
                double hf = H / 60.0;
                int i = (int)Math.Floor(hf);
                double f = hf - i;
                double pv = V * (1 - S);
                double qv = V * (1 - S * f);
                double tv = V * (1 - S * (1 - f));
                switch (i)
                {

                    // Red is the dominant color

                    case 0:
                        R = V;
                        G = tv;
                        B = pv;
                        break;

                    // Green is the dominant color

                    case 1:
                        R = qv;
                        G = V;
                        B = pv;
                        break;
                    case 2:
                        R = pv;
                        G = V;
                        B = tv;
                        break;

                    // Blue is the dominant color

                    case 3:
                        R = pv;
                        G = qv;
                        B = V;
                        break;
                    case 4:
                        R = tv;
                        G = pv;
                        B = V;
                        break;

                    // Red is the dominant color

                    case 5:
                        R = V;
                        G = pv;
                        B = qv;
                        break;

                    // Just in case we overshoot on our math by a little, we put these here. Since its a switch it won't slow us down at all to put these here.

                    case 6:
                        R = V;
                        G = tv;
                        B = pv;
                        break;
                    case -1:
                        R = V;
                        G = pv;
                        B = qv;
                        break;

                    default:
                        R = G = B = V; // Just pretend its black/white
                        break;
                }
            }

            // S and V are expected in 0..1. Scaling truncates rather than rounds, so 0.5 becomes
            // 127, and V above 1 is clamped to 255. The result is always fully opaque.
            int r = ClampToByte((int)(R * 255.0));
            int g = ClampToByte((int)(G * 255.0));
            int b = ClampToByte((int)(B * 255.0));
            return Color.FromArgb(255, r, g, b);
        }

        // Clamp a value to 0-255
        private int ClampToByte(int value)
        {
            if (value < 0) { return 0; }
            if (value > 255) { return 255; }
            return value;
        }
    }
}
