/*
 * Drives a four-port TRL calibration wizard whose ports PortA to PortD start at 1 to 4. Init
 * builds the PortSelectionManager over the four ports and a port section for each, in slot order.
 * It also builds titled Thru and Line sections, with one record for each of the six port pairs,
 * then sends the four-port method command. Each port setter swaps away a duplicate, rebuilds its
 * section and both pair sections, and resends the command. The setters need Init to have run,
 * since they use the manager and Sections.
 */
using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;
using VnaApplication.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GalaSoft.MvvmLight;

namespace VnaApplication.ViewModel.Calibration
{
    public class Trl4PortsViewModel : CalibrationWizardBaseViewModel
    {
        private int _PortA = 1;
        private int _PortB = 2;
        private int _PortC = 3;
        private int _PortD = 4;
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
                // An unchanged value causes no rebuild and no instrument command.
                if (_PortA == value) return;
                int oldVal = _PortA;
                _PortA = value;
                // If another port already held the new value, that port takes oldVal through its
                // own setter, which rebuilds its section and sends its own command first. For
                // example, changing PortA from 1 to 3 while PortC is 3 leaves A=3 and C=1.
                PortSelectionManager.ValidateAndSetDupToOld(0, oldVal);

                // Index 0 is the PortA section added in Init.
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

        public int PortD
        {
            get { return _PortD; }
            set
            {
                if (_PortD == value) return;
                int oldVal = _PortD;
                _PortD = value;
                // Slot 3 is PortD, the last item in the manager's lists.
                PortSelectionManager.ValidateAndSetDupToOld(3, oldVal);

                Sections[3] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortD");
            }
        }

        private void UpdateCalibrationMethod()
        {
            // Ports 1, 2, 3, 4 give :SENS{ch}:CORR:COLL:METH:TRL4 1,2,3,4;*OPC?; the doubled
            // braces keep {ch} literal.
            var scpiCommand = new ScpiCommand(String.Format(":SENS{{ch}}:CORR:COLL:METH:TRL4 {0},{1},{2},{3};*OPC?", PortA, PortB, PortC, PortD));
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
            // Base initialisation runs before the manager and sections are built.
            base.Init(commandBase);

            // Slots 0 to 3 map to PortA to PortD, matching the indexes each setter passes to
            // ValidateAndSetDupToOld.
            PortSelectionManager = new PortSelectionManager(
                new List<Func<int>>(){
                () => PortA,
                () => PortB,
                () => PortC,
                () => PortD
                },
                new List<Action<int>>(){
                  e => PortA = e,
                  e => PortB = e,
                  e => PortC = e,
                  e => PortD = e,
                });
            // Filled in port order, so Sections[i] is the section of slot i.
            Sections = new ObservableCollection<CalibrationSectionViewModel>();
            Sections.Add(CreatePortSection(PortA));
            Sections.Add(CreatePortSection(PortB));
            Sections.Add(CreatePortSection(PortC));
            Sections.Add(CreatePortSection(PortD));
            SetCommonSections();
            LoadCalKitSubClasses();
            Registrations(VnaApplication.Model.MultiWindowManager.Instance.ActiveChannel);
            // Sends the starting ports once the sections and registrations are in place.
            UpdateCalibrationMethod();
        }

        private void SetCommonSections()
        {
            ThruSection = CreateThruSection();
            LineSection = CreateLineSection();
            // LineSection's private auto setter raises no change, so the change is raised here;
            // ThruSection raises in its own setter.
            RaisePropertyChanged(nameof(LineSection));
        }

        private CalibrationSectionViewModel CreateThruSection()
        {
            var section = new CalibrationSectionViewModel();
            // Titled sections, unlike the three-port wizard.
            section.HasTitle = true;
            section.SectionTitle = new TranslatedItem(() => Resources.COMMAND_THRU);
            // Six records for four ports, in pair order (A,B),(A,C),(A,D),(B,C),(B,D),(C,D). With
            // the default ports the ids run thru12, thru13, thru14, thru23, thru24, thru34.
            var records = PortSelectionManager.GetGropusFuncs((a, b) =>
            {
                CalibrationRecordViewModel crvm = new CalibrationRecordViewModel();
                // The command measures the pair in both directions, for example TRLT 1,2 and then
                // TRLT 2,1, each followed by *OPC?.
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
            section.HasTitle = true;
            section.SectionTitle = new TranslatedItem(() => Resources.COMMAND_LINE);
            // Same pair order as the Thru records, with line ids and TRLL commands.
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
            // Shares the two-port wizard's port section builder.
            return Trl2PortsViewModel.CreatePortSection(port);
        }
    }
}
