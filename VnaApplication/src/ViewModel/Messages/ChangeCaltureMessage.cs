/*
 * Carries a new CultureInfo, either given directly or built from a culture name, so an invalid
 * name fails when the message is constructed.
 */
using System.Globalization;

namespace VnaApplication.ViewModel.Messages
{
    public class ChangeCaltureMessage
    {
        public CultureInfo NewCultureInfo { get; private set; }

        public ChangeCaltureMessage(CultureInfo newCultureInfo)
        {
            NewCultureInfo = newCultureInfo;
        }


        public ChangeCaltureMessage(string cultue)
        {
            NewCultureInfo = new CultureInfo(cultue);
        }
    }
}
