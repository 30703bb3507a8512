/*
 * Fixed English message and title texts. Those with {n} placeholders get their values through
 * string.Format, as the tests do for ABOUT_DAYSLEFT.
 */
namespace ZalriDor.TextToVoipStandalone
{
    /// <summary>
    /// The texts AppHelpers shows for the licence, the mail client and the sound control.
    /// </summary>
    public static class LicenseMessages
    {
        public const string ABOUT_EXPIRED1 = "Licensed to customer {0}.";
        public const string ABOUT_NEVER_EXPIRE = "This license never expires.";
        public const string ABOUT_NOTCONNECTED = "The license server could not be reached.";
        /// <summary>
        /// Formatted with 0, 0, 0 this reads "Time left: 0 days, 0 hours, 0 minutes.", which is the
        /// text the tests expect for a licence that is not activated.
        /// </summary>
        public const string ABOUT_DAYSLEFT = "Time left: {0} days, {1} hours, {2} minutes.";
        public const string ABOUT_EXPIRED2 = "Your license has expired.";
        public const string DELETELICENSE_TEXT = "Do you really want to delete the license from this computer?";
        public const string DELETELICENSE_TITLE = "Delete License";
        public const string MAILCLIENT_LAUNCH_TEXT = "Your mail client could not be started.";
        public const string MAILCLIENT_LAUNCH_TITLE = "Mail Client";
        /// <summary>
        /// {0} and {1} split this text into three parts, one after the first sentence and one after
        /// the colon.
        /// </summary>
        public const string MISSING_SNDVOL32 = "The volume control could not be started.{0}Please open it from the control panel:{1}Sounds and Audio Devices.";
        public const string MISSING_SNDVOL32_TITLE = "Volume Control";
    }
}
