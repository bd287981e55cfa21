// J25 instrument status bar (last error text), J26 language: LocalizationManager as ViewModelLocator builds it (its
// default constructor), TranslatedItem, the Resources / Errors string tables. The status bar view model, the title
// and the :GUI:CULTURE handler reach ViewModelLocator, which cannot run under Mono.
using System.Globalization;
using System.Reflection;
using GalaSoft.MvvmLight.Messaging;
using GUI.Tools;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;
using Xunit;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]   // the language is global (resource cultures, registry)
    public class ShellTests
    {
        static CultureInfo ResourceCulture(string table) =>
            (CultureInfo)typeof(LocalizationManager).Assembly.GetType("VnaApplication.Properties." + table)
                .GetProperty("Culture", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(null);

        /// <summary>J25: the status bar shows the text and description of the id the last ErrorMessage carries
        /// (ErrorId_M&lt;n&gt; for negative SCPI ids), and nothing once the error is removed.</summary>
        [Fact]
        public void Status_bar_last_error_text_and_description_follow_the_error_message()
        {
            var manager = new LocalizationManager();

            var added = new ErrorMessage(-100);
            Assert.Equal("Error -100", manager.GetErrorMessage(added.ScpiErrorId));
            Assert.Equal("Unexpected Error While Reading Error Queue", manager.GetErrorDescription(added.ScpiErrorId));
            Assert.Equal("Error Parsing Trace Names. Please Retry Operation.", manager.GetErrorMessage(1000));
            var removed = new ErrorMessage();
            Assert.Equal("", manager.GetErrorMessage(removed.ScpiErrorId));
            Assert.Equal("", manager.GetErrorDescription(removed.ScpiErrorId));
        }

        /// <summary>J26: switching the language (:GUI:CULTURE) sets the culture of both string tables, keeps the choice
        /// for the next start and re-evaluates every translated text; an unknown code reads as English.</summary>
        [Fact]
        public void Language_switch_sets_the_tables_culture_keeps_it_and_retranslates_the_texts()
        {
            var saved = RegistryManager.Instrument.CurLang;
            var manager = new LocalizationManager();
            var title = new TranslatedItem(() => manager.Translate("APPPLICATION_NAME") + " " + manager.CultureInfo.Name);
            try
            {
                manager.Culture = LocalizationManager.JAPANESE;

                Assert.Equal("eVNA Studio ja", title.Value);
                Assert.Equal("ja", ResourceCulture("Resources").Name);
                Assert.Equal("ja", ResourceCulture("Errors").Name);
                Assert.Equal("ja", new LocalizationManager().CultureInfo.Name);

                manager.Culture = "xx";
                Assert.Equal("eVNA Studio en", title.Value);
            }
            finally
            {
                Messenger.Default.Unregister(title);
                manager.Culture = saved;
                RegistryManager.Instrument.CurLang = saved;
            }
        }
    }
}
