/*
 * Pairs a power meter's model and address for display, keeping the raw SCPI values next to a
 * translated model name and a readable address. The two-argument constructor fills all of these;
 * the parameterless one builds a placeholder for when no meter is available, with an empty Address
 * and both SCPI values left null. Equality and hashing use only the displayed Address and the
 * Model item.
 */
namespace VnaApplication.ViewModel.Calibration
{
    using System;

    using GalaSoft.MvvmLight;

    using VnaApplication.ViewModel.Localization;
    using VnaApplication.Properties;

    public class PowerMeterModelAndAddress : ViewModelBase
    {

        private const string MODEL_PREFIX = "POWER_METER_MODEL_";
        public TranslatedItem Model { get; set; }

        private string _Address;

        public string Address
        {
            get { return this._Address; }

            set
            {
                this._Address = value;
                this.RaisePropertyChanged("Address");
            }
        }

        public string ScpiModel { get; private set; }

        public string ScpiAddress { get; private set; }

        public PowerMeterModelAndAddress(string address, string model)
        {
            this.ScpiAddress = address;
            this.ScpiModel = model;

            // The key is the prefix plus the raw model, so a model "X" is looked up as
            // "POWER_METER_MODEL_X"; the lookup is passed as a delegate, so the text comes from
            // the localization manager whenever the item invokes it.
            string modelKey = MODEL_PREFIX + model;
            this.Model = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate(modelKey));

            // Removes double quotes and turns commas into spaces, so "\"a,b\"" is shown as "a b";
            // ScpiAddress keeps the unchanged text, and a null address throws here.
            this.Address = address.Replace("\"", "").Replace(',', ' ');
        }

        public PowerMeterModelAndAddress()
        {
            this.Model = new TranslatedItem(() => Resources.NO_AVAILABLE_POWER_METER);
            this.Address = "";
        }

        public override bool Equals(object obj)
        {
            if (obj is PowerMeterModelAndAddress && obj != null)
            {
                PowerMeterModelAndAddress powerMeterModelAndAddress = obj as PowerMeterModelAndAddress;
                // Model equality is left to TranslatedItem.Equals.
                if (powerMeterModelAndAddress.Address.Equals(this.Address) && powerMeterModelAndAddress.Model.Equals(this.Model))
	                return true;
            }
            return false;
        }

        public override int GetHashCode()
        {
            // Combines the same two fields that Equals compares, so objects that are equal get the
            // same hash.
            return this.Model.GetHashCode()^this.Address.GetHashCode();
        }
    }
}
