/*
 * Drives a three-port TRL calibration wizard whose three port numbers start at 1, 2 and 3. Init
 * must run first. It builds the PortSelectionManager from delegates over PortA to PortC, then one
 * port section per port in that order. It then builds the shared Thru and Line sections, with one
 * record per port pair, and sends the method command. A port setter keeps the ports distinct
 * through the manager, rebuilds its own section and both pair sections, and resends the method
 * command, so the instrument and the lists follow the current ports.
 */
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace VnaApplication.ViewModel.Calibration
{
    public class Trl3PortsViewModel : CalibrationWizardBaseViewModel
    {
        private int _PortA = 1;
        private int _PortB = 2;
        private int _PortC = 3;
        private ObservableCollection<CalibrationSectionViewModel> _Sections;
        private CalibrationSectionViewModel _ThruSection;

        public override string GetMethodId()
        {
            return GetType().ToString();
        }

        public PortSelectionManager PortSelectionManager { get; private set; }

        public int PortA
        {
            get { return _PortA; }
            set
            {
                // Skips the rebuild and the instrument command when the value does not change.
                if (_PortA == value) return;
                int oldVal = _PortA;
                _PortA = value;
                // Swaps away a duplicate. Setting PortA to 2 while PortB is 2 sets PortB to 1
                // through its own setter, which rebuilds section 1 and sends its command before
                // this setter goes on.
                PortSelectionManager.ValidateAndSetDupToOld(0, oldVal);

                // Sections[0] is the section built for PortA in Init, so the index and the port
                // stay matched.
                Sections[0] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortA");
            }
        }

        public int PortB
        {
            get { return _PortB; }
            set
            {
                if (_PortB == value) return;
                int oldVal = _PortB;
                _PortB = value;
                PortSelectionManager.ValidateAndSetDupToOld(1, oldVal);

                Sections[1] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortB");
            }
        }
        public int PortC
        {
            get { return _PortC; }
            set
            {
                if (_PortC == value) return;
                int oldVal = _PortC;
                _PortC = value;
                PortSelectionManager.ValidateAndSetDupToOld(2, oldVal);

                Sections[2] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortC");
            }
        }

        private void UpdateCalibrationMethod()
        {
            // Doubled braces give a literal {ch} in the text. Ports 1, 3, 2 give
            // :SENS{ch}:CORR:COLL:METH:TRL3 1,3,2;*OPC?.
            var scpiCommand = new ScpiCommand(String.Format(":SENS{{ch}}:CORR:COLL:METH:TRL3 {0},{1},{2};*OPC?", PortA, PortB, PortC));
            scpiCommand.Send(true, true, false).Forget();
        }

        public ObservableCollection<CalibrationSectionViewModel> Sections
        {
            get
            {
                return _Sections;
            }
            set
            {
                _Sections = value;
                this.RaisePropertyChanged("Sections");
            }

        }

        public CalibrationSectionViewModel ThruSection
        {
            get { return _ThruSection; }
            set { _ThruSection = value; RaisePropertyChanged("ThruSection"); }
        }

        public CalibrationSectionViewModel LineSection { get; private set; }


        public override void Init(CommandBase commandBase)
        {
            base.Init(commandBase);

            // Must exist before the sections are built, because the Thru and Line builders
            // enumerate port pairs through it.
            PortSelectionManager = new PortSelectionManager(
                new List<Func<int>>(){
                () => PortA,
                () => PortB,
                () => PortC
                },
                new List<Action<int>>(){
                  e => PortA = e,
                  e => PortB = e,
                  e => PortC = e
                });
            // Added in the order A, B, C, so Sections[0], [1] and [2] match the indexes that the
            // port setters replace.
            Sections = new ObservableCollection<CalibrationSectionViewModel>();
            Sections.Add(CreatePortSection(PortA));
            Sections.Add(CreatePortSection(PortB));
            Sections.Add(CreatePortSection(PortC));
            SetCommonSections();
            LoadCalKitSubClasses();
            Registrations(VnaApplication.Model.MultiWindowManager.Instance.ActiveChannel);
            // Sent last, once the sections and registrations exist, with the current three ports.
            UpdateCalibrationMethod();
        }

        private void SetCommonSections()
        {
            ThruSection = CreateThruSection();
            LineSection = CreateLineSection();
            // LineSection has a private auto setter that raises nothing, so its change is raised
            // here by hand; ThruSection raises through its own setter.
            RaisePropertyChanged(nameof(LineSection));
        }

        private CalibrationSectionViewModel CreateThruSection()
        {
            var section = new CalibrationSectionViewModel();
            section.SectionTitle = new TranslatedItem(() => Resources.COMMAND_THRU);
            // Hides the section title, unlike the four-port wizard.
            section.HasTitle = false;
            // One record per port pair; ports 1, 3, 2 give thru13, thru12 and thru32. Each command
            // measures both directions, for example TRLT 1,3 and then TRLT 3,1.
            var records = PortSelectionManager.GetGropusFuncs((a, b) =>
            {
                CalibrationRecordViewModel crvm = new CalibrationRecordViewModel();
                crvm.SetInitParameters(null, "CalibrationRecord", String.Format("thru{0}{1}", a, b),
                    String.Format(":SENS{{ch}}:CORR:COLL:TRLT {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:TRLT {2},{3};*OPC?", a, b, b, a), "", "");
                crvm.Title = new TranslatedItem(() => String.Format(Resources.PORTS_FORMAT, a, b));
                crvm.PortName = String.Format("Port {0} {1}", a, b);
                return crvm;
            });
            section.CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>(records);
            return section;
        }

        private CalibrationSectionViewModel CreateLineSection()
        {
            var section = new CalibrationSectionViewModel();
            section.SectionTitle = new TranslatedItem(() => Resources.COMMAND_LINE);
            section.HasTitle = false;
            // Built like the Thru records, with line ids and TRLL commands for each pair.
            var records = PortSelectionManager.GetGropusFuncs((a, b) =>
            {
                CalibrationRecordViewModel crvm = new CalibrationRecordViewModel();
                crvm.SetInitParameters(null, "CalibrationRecord", String.Format("line{0}{1}", a, b),
                    String.Format(":SENS{{ch}}:CORR:COLL:TRLL {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:TRLL {2},{3};*OPC?", a, b, b, a), "", "");
                crvm.Title = new TranslatedItem(() => String.Format(Resources.PORTS_FORMAT, a, b));
                // The step status is keyed by port name and title, which the Thru of the same pair shares.
                crvm.PortName = String.Format("Line {0} {1}", a, b);
                return crvm;
            });
            section.CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>(records);
            return section;
        }
        private CalibrationSectionViewModel CreatePortSection(int port)
        {
            // Reuses the two-port wizard's static port section builder.
            return Trl2PortsViewModel.CreatePortSection(port);
        }
    }
}
