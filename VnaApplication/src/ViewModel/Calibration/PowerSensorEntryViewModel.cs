/*
 * Edits one power sensor entry: a frequency wrapped for dialog editing with units, and a
 * calibration factor that is stored as a double but exposed as text.
 */
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration
{
    public class PowerSensorEntryViewModel : VnaViewModelBase
    {
        DialogPropertyWithUnitsViewModel<Frequency> _frequency;
        double _calibrationFactorDouble;


        /// <summary>
        /// Starts from a new PowerSensor and takes whatever values it holds.
        /// </summary>
        public PowerSensorEntryViewModel()
            : this(new PowerSensor())
        {
        }

        public PowerSensorEntryViewModel(PowerSensor powerSensor)
        {
            RegisterAndStartVnaStateProperties();
            Frequency = new DialogPropertyWithUnitsViewModel<Frequency>(powerSensor.Freq);
            CalibrationFactor = powerSensor.CalibrationFactor.ToString();
        }

        public DialogPropertyWithUnitsViewModel<Frequency> Frequency
        {
            get { return _frequency; }
            set
            {
                _frequency = value;
                RaisePropertyChanged("Frequency");
            }
        }

        public string CalibrationFactor
        {
            // Formats the stored double, so entered text such as 1.50 reads back as 1.5.
            get { return _calibrationFactorDouble.ToString(); }
            set
            {
                // double.Parse uses the current culture and throws on text that is not a number.
                // In that case the old factor stays and no change is raised.
                _calibrationFactorDouble = double.Parse(value);
                RaisePropertyChanged("CalibrationFactor");
            }
        }

        public double GetCalibrationFactorDouble()
        {
            return _calibrationFactorDouble;
        }
    }
}
