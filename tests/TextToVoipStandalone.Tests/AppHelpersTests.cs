/*
 * Tests AppHelpers against the licence client stub and a faked desktop. xdg-open and
 * SoundVolumeView.exe are replaced by scripts on PATH that record their arguments, and a timer
 * answers the message boxes. ApplicationData and a registry value are set by the tests themselves.
 * LoadEmbeddedImage is run through Main in a separate application domain, and HsvToRgb is checked
 * against a table of colour cases.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using ZalriDor.Security.Client;

namespace ZalriDor.TextToVoipStandalone.Tests
{
    public class AppHelpersTests
    {
        const int PRODUCTID = AppHelpers.PRODUCTID;
        AppHelpers m_AppHelpers = new AppHelpers();

        [Fact]
        public void LicenceIsNotActivatedAndShowsNoTimeLeft()
        {
            // The stub licence client gives INVALID with zero days left, so the test expects no
            // activation and a time-left text formatted with 0, 0, 0.
            Assert.False(m_AppHelpers.IsActivated(PRODUCTID));
            Assert.Equal(string.Format(LicenseMessages.ABOUT_DAYSLEFT, 0, 0, 0), m_AppHelpers.GetLicenseInformation(PRODUCTID));
        }

        [Fact]
        public void DeleteLicenseRemovesTheActivationFileOnlyOnYes()
        {
            // On Unix runtimes ApplicationData follows XDG_CONFIG_HOME, so the licence folder
            // lands in an empty temporary directory.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", TestEnvironment.NewTempDirectory());
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalriDor.Security");
            Directory.CreateDirectory(dir);
            string activationFile = Path.Combine(dir, PRODUCTID + ".lic");
            File.WriteAllText(activationFile, "activation");

            // Answering No must leave the file in place, and the title shows that the box came
            // from DeleteLicense.
            string title = TestEnvironment.AnswerMessageBox(DialogResult.No, () => m_AppHelpers.DeleteLicense(PRODUCTID));
            Assert.Equal(LicenseMessages.DELETELICENSE_TITLE, title);
            Assert.True(File.Exists(activationFile));

            TestEnvironment.AnswerMessageBox(DialogResult.Yes, () => m_AppHelpers.DeleteLicense(PRODUCTID));
            Assert.False(File.Exists(activationFile));
        }

        [Fact]
        public void LaunchURLOpensTheProductPageWithItsParameters()
        {
            // The fake command goes first on PATH, so the stub's LaunchBrowser starts the script,
            // and ReadWhenWritten waits up to about ten seconds for its arguments.
            string output = TestEnvironment.FakeCommand("xdg-open");
            m_AppHelpers.LaunchURL(PRODUCTID, "1.2", "http://localhost/product");
            Assert.Equal("http://localhost/product?custid=&pid=0&product=13057&version=1.2&referrer=winui", TestEnvironment.ReadWhenWritten(output));
        }

        [Fact]
        public void LaunchPurchaseUrlOpensTheLicenceClientsPurchaseURL()
        {
            string output = TestEnvironment.FakeCommand("xdg-open");
            m_AppHelpers.LaunchPurchaseUrl(PRODUCTID);
            Assert.Equal(Security.Client.Security.GetPurchaseURL(PRODUCTID), TestEnvironment.ReadWhenWritten(output));
        }

        [Fact]
        public void CheckForUpdateAddsTheCultureNameOnlyWhenItHasOne()
        {
            // Saved and restored in finally; otherwise the culture set here would stay on the test
            // thread.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            string url = "http://zalridor.com/redir.aspx?pid=13057&return=version&version=1.2";
            try {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                string output = TestEnvironment.FakeCommand("xdg-open");
                m_AppHelpers.CheckForUpdate(PRODUCTID, "1.2");
                Assert.Equal(url + "&cultureName=en-US", TestEnvironment.ReadWhenWritten(output));

                // The invariant culture has no name, so no cultureName parameter is expected.
                Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
                // A fresh fake command writes to a new output file, so this read cannot return the
                // first URL.
                output = TestEnvironment.FakeCommand("xdg-open");
                m_AppHelpers.CheckForUpdate(PRODUCTID, "1.2");
                Assert.Equal(url, TestEnvironment.ReadWhenWritten(output));
            } finally {
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        [Fact]
        public void LaunchEmailShowsWhyNoMailClientStarted()
        {
            string title = TestEnvironment.AnswerMessageBox(DialogResult.OK, () => m_AppHelpers.LaunchEmail(PRODUCTID, "support@localhost"));
            Assert.Equal(LicenseMessages.MAILCLIENT_LAUNCH_TITLE, title);
        }

        [Fact]
        public void LaunchMicrophoneControlStartsSoundVolumeView()
        {
            string output = TestEnvironment.FakeCommand("SoundVolumeView.exe");
            AppHelpers.LaunchMicrophoneControl();
            // The fake must be started with exactly these two arguments.
            Assert.Equal("/DeviceWindow 2", TestEnvironment.ReadWhenWritten(output));
        }

        /// <summary>
        /// LoadEmbeddedImage reads the entry assembly, so this assembly is run as one in a domain of
        /// its own: the width of the image named in args[0], -1 when there is none.
        /// </summary>
        public static int Main(string[] args)
        {
            Image image = AppHelpers.LoadEmbeddedImage(args[0]);
            return image == null ? -1 : image.Width;
        }

        [Fact]
        public void LoadEmbeddedImageReadsTheEntryAssemblyElseNull()
        {
            AppDomain domain = AppDomain.CreateDomain("entry", null, AppDomain.CurrentDomain.SetupInformation);
            try {
                string path = typeof(AppHelpersTests).Assembly.Location;
                // ExecuteAssembly returns Main's result: 3 is the expected width of the embedded
                // dot.png, and -1 is the null returned for a name that is not embedded.
                Assert.Equal(3, domain.ExecuteAssembly(path, new[] { "dot.png" }));
                Assert.Equal(-1, domain.ExecuteAssembly(path, new[] { "missing.png" }));
            } finally {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void AeroColorComesFromTheRegistryElseDarkGrey()
        {
            string key = "HKEY_CURRENT_USER\\Software\\Microsoft\\Windows\\DWM";
            Registry.SetValue(key, "ColorizationColor", unchecked((int)0xC4123456));
            try {
                Assert.Equal(Color.FromArgb(unchecked((int)0xC4123456)), m_AppHelpers.GetAeroColor());
                // The hex form keeps only the red, green and blue bytes and drops the C4 alpha.
                Assert.Equal("#123456", m_AppHelpers.GetAeroColorHex());
            } finally {
                // The value is deleted so that the fallback check below, and later runs, find no
                // colour.
                Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\DWM", true).DeleteValue("ColorizationColor");
            }
            Assert.Equal("#505050", m_AppHelpers.GetAeroColorHex());
        }

        /// <summary>
        /// Worked cases: hue 90 is halfway through the 60 to 120 sector, so red falls to 127.5 and
        /// is expected cut to 127. -30 wraps to 330, and 725 wraps to 5, giving green 5/60 of 255,
        /// or 21.25, so 21. Saturation 0 gives grey at value times 255, and a value of 2 is
        /// expected to clamp at 255.
        /// </summary>
        [Theory]
        [InlineData(0, 1, 1, 255, 0, 0)]
        [InlineData(90, 1, 1, 127, 255, 0)]
        [InlineData(120, 1, 1, 0, 255, 0)]
        [InlineData(180, 1, 1, 0, 255, 255)]
        [InlineData(240, 1, 1, 0, 0, 255)]
        [InlineData(300, 1, 1, 255, 0, 255)]
        [InlineData(-30, 1, 1, 255, 0, 127)]
        [InlineData(725, 1, 1, 255, 21, 0)]
        [InlineData(200, 1, 0, 0, 0, 0)]
        [InlineData(200, 0, 0.5, 127, 127, 127)]
        [InlineData(200, 0, 2, 255, 255, 255)]
        public void HsvToRgbCoversEachSectorAndTheEdges(double h, double s, double v, int r, int g, int b)
        {
            Assert.Equal(Color.FromArgb(255, r, g, b), m_AppHelpers.HsvToRgb(h, s, v));
        }
    }
}
