/*
 * Holds the application's current UI language and translates resource keys into it. Setting
 * Culture is the single entry point: it converts the language code to a numeric culture identifier
 * and builds a CultureInfo from it. It then points the Resources and Errors resource classes at
 * that culture, broadcasts a culture-change message and writes the code back to the instrument
 * registry. The constructor seeds all of this from the stored registry value. Translate and
 * TranslateError look keys up in the current culture and fall back to the key itself, and the
 * error helpers build those keys from numeric error ids.
 */
namespace VnaApplication.ViewModel.Localization
{
    using System;
    using System.Globalization;
    using GalaSoft.MvvmLight;

    using log4net;
    using VnaApplication.Model;
    using VnaApplication.ViewModel.Messages;
    using GUI.Tools;

    public class LocalizationManager : ViewModelBase
    {
        #region Fields

        /// <summary>
        /// Language codes recognized by ConvertLangToId; any other code falls back to the same
        /// identifier as ENGLISH.
        /// </summary>
        public const string ENGLISH = "en";

        public const string JAPANESE = "ja";

        public const string KOREAN = "ko";

        public const string VIETNAMESE = "vi";

        public const string CHINESE = "zh";

        public const string TAIWANESE_MANDARIN = "zh-tw";

        private static readonly ILog _log = LogManager.GetLogger("LocalizationManager");


        /// <summary>
        /// Starts as the "en" culture, but the constructor replaces it at once through Culture.
        /// </summary>
        CultureInfo _CultureInfo = new CultureInfo(ENGLISH);

        string _Culture;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LocalizationManager"/> class.
        /// </summary>
        public LocalizationManager()
        {
            Culture = RegistryManager.Instrument.CurLang;

        }

        #endregion

        #region Public Properties

        public CultureInfo CultureInfo
        {
            get => _CultureInfo;

            // Private, so a new culture can only arrive through the Culture setter. The resource
            // classes are switched before the change is raised and broadcast, so a listener that
            // re-reads a resource string on the notification or the message already gets the new
            // language.
            private set
            {
                _CultureInfo = value;
                Properties.Resources.Culture = CultureInfo;
                Properties.Errors.Culture = CultureInfo;
                RaisePropertyChanged(() => CultureInfo);
                MessengerInstance.Send(new ChangeCaltureMessage(CultureInfo));
            }
        }

        public string Culture
        {
            get => _Culture;
            set
            {
                // The raw code is stored and persisted as given, while ConvertLangToId trims it
                // before matching, so " ja " still selects the Japanese identifier. A null value
                // throws in Trim, after this field is set but before CultureInfo changes or the
                // registry is written.
                _Culture = value;
                RaisePropertyChanged(nameof(Culture));
                CultureInfo = new CultureInfo(ConvertLangToId(Culture));
                RegistryManager.Instrument.CurLang = Culture;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Maps a language code to the integer culture identifier passed to the CultureInfo(int)
        /// constructor. After trimming, the match is exact and case-sensitive, so "EN" or "zh-TW"
        /// fall through to the default. For example "zh-tw" returns 1028, and "fr" returns 9, the
        /// same as "en".
        /// </summary>
        int ConvertLangToId(string lang)
        {
            switch (lang.Trim())
            {
                case ENGLISH:
                    return 9;
                case JAPANESE:
                    return 17;
                case KOREAN:
                    return 18;
                case VIETNAMESE:
                    return 42;
                case CHINESE:
                    return 30724;
                case TAIWANESE_MANDARIN:
                    return 1028;
            }

            return 9;
        }



        /// <summary>
        /// Translates the specified name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The translated word.
        /// </returns>
        public string Translate(string name)
        {
            // GetString returns null when no resource has this key; returning the key instead
            // means the UI shows the raw key rather than nothing.
            string ans= Properties.Resources.ResourceManager.GetString(name, CultureInfo);
            if (ans == null)
            {
                  return name;
            }

            return ans;
        }

        /// <summary>
        /// Translates the specified name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="lang">
        /// The language.
        /// </param>
        /// <returns>
        /// The translated word.
        /// </returns>
        public string Translate(string name, string lang)
        {
            // Unlike the one-argument overload, this builds a culture from the given name on every
            // call and leaves the current culture alone. It returns null rather than the key when
            // the resource is missing. An unknown culture name makes the CultureInfo constructor
            // throw.
            return Properties.Resources.ResourceManager.GetString(name, new CultureInfo(lang));
        }

        /// <summary>
        /// Translates the specified name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The translated word.
        /// </returns>
        public string TranslateError(string name)
        {
            string ans = Properties.Errors.ResourceManager.GetString(name, CultureInfo);
            if (ans == null)
            {
                // A missing error string is logged together with the current language code, and
                // then the key is shown as is.
                _log.Warn($"Can't find matching error\"{Culture}\" translation for {name}");
                return name;
            }

            return ans;
        }

        public string GetErrorMessage(int? errorId) => GetError(errorId, "_MESSAGE");

        public string GetErrorDescription(int? errorId) => GetError(errorId, "_DESCRIPTION");

        /// <summary>
        /// Builds an Errors resource key from the id: negative ids get an "M" prefix before their
        /// absolute value. So -5 with "_MESSAGE" looks up "ErrorId_M5_MESSAGE", and 12 with
        /// "_DESCRIPTION" looks up "ErrorId_12_DESCRIPTION". A null id yields an empty string
        /// without any lookup or warning.
        /// </summary>
        private string GetError(int? errorId, string ext) {
            if (errorId == null) return string.Empty;
            var id = errorId < 0 ? "M" : "";
            id += Math.Abs(errorId ?? 0).ToString();
            return TranslateError($"ErrorId_{id}{ext}");
        }

        #endregion
    }
}
