/*
 * Two-port TRL calibration wizard view model. It keeps two port numbers and builds one Reflect
 * section per port, plus a common section whose Thru and Line records each measure both
 * directions. It sends the TRL2 method command for the chosen pair. Init creates the
 * PortSelectionManager and Sections that the port setters depend on, so ports must not change
 * before Init. A port change replaces that port's section, rebuilds the common section from the
 * current ports and sends the method command again without waiting.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;


namespace VnaApplication.ViewModel.Calibration
{
    public class Trl2PortsViewModel : CalibrationWizardBaseViewModel
    {
        public override string GetMethodId()
        {
            return GetType().ToString();
        }

        #region Is4PortInstrumnet

        public bool Is4PortInstrumnet
        {
            // True when State.NumberOfPorts is above 2.
            get { return ViewModelLocator.Instance.State.NumberOfPorts > 2; }
        }
        #endregion

        public PortSelectionManager PortSelectionManager { get; private set; }

        #region PortA

        private int _PortA = 1;
        public int PortA
        {
            get
            {
                return _PortA;
            }
            set
            {
                if (_PortA == value)
                {
                    return;
                }
                int oldValue = _PortA;
                _PortA = value;

                // The manager's setters go through PortA and PortB, so if it writes the other
                // port, that port's setter also replaces its section and the common section.
                PortSelectionManager.ValidateAndSetDupToOld(0, oldValue);

                Sections[0] = CreatePortSection(value);

                // CreateCommonSection reads the properties instead of taking arguments, so the
                // field must already hold the new value, as it does here.
                CommonSection = CreateCommonSection();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortA");
            }
        }

        #endregion
        #region PortB

        private int _PortB = 2;
        public int PortB
        {
            get
            {
                return _PortB;
            }
            set
            {
                if (_PortB == value)
                {
                    return;
                }
                int oldValue = _PortB;
                _PortB = value;

                PortSelectionManager.ValidateAndSetDupToOld(1, oldValue);

                Sections[1] = CreatePortSection(value);
                CommonSection = CreateCommonSection();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortB");
            }
        }

        #endregion

        #region UpdateCalibrationMethod

        private void UpdateCalibrationMethod()
        {
            // With PortA 1 and PortB 2 this sends :SENS{ch}:CORR:COLL:METH:TRL2 1,2;*OPC? and does
            // not wait for the reply.
            var cmd = new ScpiCommand(String.Format(":SENS{{ch}}:CORR:COLL:METH:TRL2 {0},{1};*OPC?",
                PortA,
                PortB));
            cmd.Send().Forget();
        }

        #endregion

        #region Sections

        private ObservableCollection<CalibrationSectionViewModel> _Sections;
        public ObservableCollection<CalibrationSectionViewModel> Sections
        {
            get
            {
                return _Sections;
            }
            set
            {
                _Sections = value;
                RaisePropertyChanged("Sections");
            }
        }

        #endregion
        #region CommonSection

        CalibrationSectionViewModel _CommonSection;
        public CalibrationSectionViewModel CommonSection
        {
            get
            {
                return _CommonSection;
            }
            set
            {
                _CommonSection = value;
                RaisePropertyChanged("CommonSection");
            }
        }
        #endregion

        #region Init
        public override void Init(CommandBase commandBase)
        {
            base.Init(commandBase);

            // Both lambdas go through the properties, and the manager must exist before any port
            // setter runs.
            PortSelectionManager = new PortSelectionManager(new List<Func<int>> { () => PortA, () => PortB },
                new List<Action<int>> { (e) => PortA = e, (e) => PortB = e });

            // Added in A, B order so slots 0 and 1 match the indexes the setters replace.
            Sections = new ObservableCollection<CalibrationSectionViewModel>();
            Sections.Add(CreatePortSection(PortA));
            Sections.Add(CreatePortSection(PortB));
            CommonSection = CreateCommonSection();
            LoadCalKitSubClasses();

            Registrations(MultiWindowManager.Instance.ActiveChannel);

            UpdateCalibrationMethod();
        }
        #endregion

        #region CreatePortSection
        /// <summary>
        /// Static because it uses only its argument. It builds one Reflect record per port: port 2
        /// gives :SENS{ch}:CORR:COLL:TRLR 2;*OPC?.
        /// </summary>
        public static CalibrationSectionViewModel CreatePortSection(int port)
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            var cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "COMMAND_PORT_1_REFLECT", "1", String.Format(":SENS{{ch}}:CORR:COLL:TRLR {0};*OPC?", port), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.REFLECT);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);
            return ret;
        }
        #endregion

        #region CreateCommonSection
        CalibrationSectionViewModel CreateCommonSection()
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            CalibrationRecordViewModel cr = new CalibrationRecordViewModel();

            // Thru measures TRLT A,B and then TRLT B,A.
            cr.SetInitParameters(null, "CalibrationRecord", "common", String.Format(":SENS{{ch}}:CORR:COLL:TRLT {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:TRLT {2},{3};*OPC?",
                PortA, PortB, PortB, PortA), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_THRU);
            cr.PortName = String.Format("Port {0} {1}", PortA, PortB);
            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            // Line reverses the order: with A 1 and B 2 it sends TRLL 2,1 first and then TRLL 1,2,
            // while Thru starts with 1,2. Both records share id common.
            cr.SetInitParameters(null, "CalibrationRecord", "common", String.Format(":SENS{{ch}}:CORR:COLL:TRLL {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:TRLL {2},{3};*OPC?",
                PortB, PortA, PortA, PortB), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_LINE);
            cr.PortName = String.Format("Port {0} {1}", PortA, PortB);
            ret.CalibrationRecords.Add(cr);


            return ret;
        }
        #endregion
    }
}
