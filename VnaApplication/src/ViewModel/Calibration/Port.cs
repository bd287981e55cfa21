/*
 * Holds one selectable port number and a translated label built from the port-label format
 * resource. The label text is kept in step with the number when the number changes.
 */
using System;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Localization;
using VnaApplication.Properties;

namespace VnaApplication.ViewModel.Calibration
{
    public class Port : ViewModelBase
    {
        private int _Nummber;
        private TranslatedItem _Label;

        public Port(int portNumber)
        {
            // Label must exist before Number is set, because the Number setter replaces the
            // label's callback.
            Label = new TranslatedItem(() => String.Format(Resources.PORT_LABEL_FORMAT, portNumber));
            Number = portNumber;
        }

        public int Number
        {
            get { return _Nummber; }
            set
            {
                _Nummber = value;
                RaisePropertyChanged("Number");
                // The callback captures the new value, so later translations show the new number.
                Label.UpdateCallback = () => String.Format(Resources.PORT_LABEL_FORMAT, value);
                RaisePropertyChanged("Label");
            }
        }

        public TranslatedItem Label
        {
            get { return _Label; }
            set { _Label = value; RaisePropertyChanged("Label"); }
        }
    }
}
