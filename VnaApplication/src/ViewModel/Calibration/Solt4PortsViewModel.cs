/*
 * Three SOLT calibration wizard view models, for four, three and two ports. Each keeps its chosen
 * port numbers in properties. It builds an Open/Short/Load section for each port, plus shared thru
 * and isolation sections whose records are given SCPI command text, and sends the instrument the
 * selected method with its ports. Init must run before any port property is set, because it
 * creates the PortSelectionManager and Sections that every port setter uses. A port change
 * replaces that port's section, rebuilds the shared sections from the current ports, sends the
 * method command again and then raises the change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration
{
    /// <summary>
    /// Four-port wizard whose ports start as 1, 2, 3 and 4; slot indexes 0 to 3 tie PortA to PortD
    /// to Sections[0..3] and to the positions in the manager's getter and setter lists.
    /// </summary>
    public class Solt4PortsViewModel : CalibrationWizardBaseViewModel
    {
        public override string GetMethodId()
        {
            // Type.ToString gives the runtime type's full name including its namespace, so each
            // wizard class reports its own id.
            return GetType().ToString();
        }

        /// <summary>
        /// Built in Init from getter and setter lambdas for each port and null until then, so a
        /// port setter used before Init cannot reach it.
        /// </summary>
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
                // Assigning the port it already holds returns at once, so repeated writes,
                // including those made back through the manager's setters, do not rebuild sections
                // or send again.
                if (_PortA == value)
                {
                    return;
                }
                int oldValue = _PortA;
                // The field changes before the manager call, so the manager's getter for slot 0
                // already returns the new value while the previous one is passed in separately.
                _PortA = value;

                // The manager's setters are the port properties themselves, so any port it writes
                // runs that port's full setter, rebuilding its section and sending the method
                // command, before this setter goes on.
                PortSelectionManager.ValidateAndSetDupToOld(0, oldValue);

                // Setting an item of the ObservableCollection raises a Replace notification, so
                // bound views see only this port's block change.
                Sections[0] = CreatePortSection(value);

                // Thru and isolation records embed port numbers, so they are rebuilt from the
                // current ports after every change.
                SetCommonSections();
                UpdateCalibrationMethod();
                // Raised last, after the method command has been started without waiting for it.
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

                // Slot index 1 must match PortB's position in the lists given to the manager in
                // Init.
                PortSelectionManager.ValidateAndSetDupToOld(1, oldValue);

                Sections[1] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortB");
            }
        }

        #endregion
        #region PortC
        private int _PortC = 3;
        public int PortC
        {
            get
            {
                return _PortC;
            }
            set
            {
                if (_PortC == value)
                {
                    return;
                }
                int oldValue = _PortC;
                _PortC = value;

                // Slot 2 is PortC's position in Init's getter and setter lists.
                PortSelectionManager.ValidateAndSetDupToOld(2, oldValue);

                Sections[2] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortC");
            }
        }
        #endregion
        #region PortD

        private int _PortD = 4;
        public int PortD
        {
            get { return _PortD; }
            set
            {
                if (_PortD == value)
                {
                    return;
                }
                int oldValue = _PortD;
                _PortD = value;
                // Slot 3 is PortD's position in the lists built in Init; another index would check
                // and replace a different port's section.
                PortSelectionManager.ValidateAndSetDupToOld(3, oldValue);

                Sections[3] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortD");
            }
        }


        #endregion
        #region UpdateCalibrationMethod

        /// <summary>
        /// Sends the four ports in A to D order. With ports 1, 3, 2, 4 the text is
        /// :SENS{ch}:CORR:COLL:METH:SOLT4 1,3,2,4;*OPC?, because the doubled braces keep {ch} as
        /// literal text through String.Format.
        /// </summary>
        private void UpdateCalibrationMethod()
        {
            var cmd = new ScpiCommand(String.Format(":SENS{{ch}}:CORR:COLL:METH:SOLT4 {0},{1},{2},{3};*OPC?",
                PortA,
                PortB,
                PortC,
                PortD));
            // The send is not waited on, so the setter continues and raises its change while the
            // instrument may still be replying.
            cmd.Send().Forget();
        }

        #endregion
        #region Sections

        /// <summary>
        /// One section per port slot, index 0 to 3 for PortA to PortD; port setters replace items
        /// in place rather than assigning a new collection.
        /// </summary>
        private ObservableCollection<CalibrationSectionViewModel> _Sections;
        public ObservableCollection<CalibrationSectionViewModel> Sections
        {
            get
            {
                return _Sections;
            }
            set
            {
                // Raises Sections only when a whole collection is assigned; item replacements are
                // announced by the collection itself.
                _Sections = value;
                RaisePropertyChanged("Sections");
            }
        }
        #endregion
        #region ThruSection

        /// <summary>
        /// First half of the thru records, in the section that shows the Thru heading.
        /// </summary>
        private CalibrationSectionViewModel _ThruSection1;
        public CalibrationSectionViewModel ThruSection1
        {
            get
            {
                return _ThruSection1;
            }

            set
            {
                _ThruSection1 = value;
                RaisePropertyChanged("ThruSection1");
            }
        }

        /// <summary>
        /// Remaining thru records, shown without a heading.
        /// </summary>
        private CalibrationSectionViewModel _ThruSection2;
        public CalibrationSectionViewModel ThruSection2
        {
            get
            {
                return _ThruSection2;
            }

            set
            {
                _ThruSection2 = value;
                RaisePropertyChanged("ThruSection2");
            }
        }

        #endregion
        #region IsolationSection

        /// <summary>
        /// Rebuilt on every port change; SetCommonSections raises its change.
        /// </summary>
        public CalibrationSectionViewModel IsolationSection { get; private set; }

        #endregion

        #region Init
        /// <summary>
        /// Order matters: the manager and Sections must exist before SetCommonSections reads port
        /// pairs from the manager, and the sections are added in A to D order so slot indexes line
        /// up. The method command goes out last with the current ports, 1, 2, 3, 4 unless changed.
        /// </summary>
        public override void Init(CommandBase commandBase)
        {
            base.Init(commandBase);

            // The lambdas read and write through the properties rather than the fields, so the
            // manager sees current values and its writes run the setter logic.
            PortSelectionManager = new PortSelectionManager(new List<Func<int>> { () => PortA, () => PortB, () => PortC, () => PortD },
                new List<Action<int>> { (e) => PortA = e, (e) => PortB = e, (e) => PortC = e, (e) => PortD = e });

            Sections = new ObservableCollection<CalibrationSectionViewModel>();
            Sections.Add(CreatePortSection(PortA));
            Sections.Add(CreatePortSection(PortB));
            Sections.Add(CreatePortSection(PortC));
            Sections.Add(CreatePortSection(PortD));
            SetCommonSections();
            LoadCalKitSubClasses();

            Registrations(MultiWindowManager.Instance.ActiveChannel);

            UpdateCalibrationMethod();
        }
        #endregion

        #region SetCommonSections

        /// <summary>
        /// Rebuilds everything that depends on more than one port, from Init and from every port
        /// setter.
        /// </summary>
        private void SetCommonSections()
        {
            SetThruSections();

            IsolationSection = CreateIsolationSection();
            RaisePropertyChanged(nameof(IsolationSection));
        }
        #endregion

        #region SetThruSections()

        private void SetThruSections()
        {
            // The lambda receives two port numbers a and b and builds one thru record for them.
            var allThrus = PortSelectionManager.GetGropusFuncs((a, b) =>
            {
                var ret = new CalibrationRecordViewModel();

                // The record id is thru followed by both numbers, for example thru13 for ports 1
                // and 3. The command measures the thru in both directions: THRU 1,3 and then THRU
                // 3,1, each followed by *OPC?.
                ret.SetInitParameters(null, "CalibrationRecord", String.Format("thru{0}{1}", a, b),
                    String.Format(":SENS{{ch}}:CORR:COLL:THRU {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:THRU {2},{3};*OPC?", a, b, b, a), "", "");

                // The format call sits inside a lambda, so PORTS_FORMAT is read when
                // TranslatedItem evaluates it rather than here; a and b are captured per call.
                ret.Title = new TranslatedItem(() => String.Format(VnaApplication.Properties.Resources.PORTS_FORMAT, a, b));
                ret.PortName = String.Format("Port {0} {1}", a, b);
                return ret;
            });

            // Integer halving splits the records: with 6 thrus both sections get 3, and with 5 the
            // first gets 2 and the second gets 3.
            ThruSection1 = new CalibrationSectionViewModel
            {
                HasTitle = true,
                SectionTitle = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_THRU),
                CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>(allThrus.Take(allThrus.Count() / 2))
            };

            ThruSection2 = new CalibrationSectionViewModel
            {
                HasTitle = false,
                CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>(allThrus.Skip(allThrus.Count() / 2))
            };
        }
        #endregion

        #region CreateIsolationSection
        /// <summary>
        /// All pairs are merged into one Isolation record by joining their command strings with ';',
        /// so the user triggers a single step for every pair.
        /// </summary>
        CalibrationSectionViewModel CreateIsolationSection()
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            CalibrationRecordViewModel cr = new CalibrationRecordViewModel();

            // Each pair adds ISOL a,b and ISOL b,a. For pairs 1,2 and 1,3 the text begins
            // :SENS{ch}:CORR:COLL:ISOL 1,2;*OPC?;:SENS{ch}:CORR:COLL:ISOL 2,1;*OPC? and continues
            // with 1,3 and 3,1.
            var cmd = String.Join(";", PortSelectionManager.GetGropusFuncs((a, b) =>
                String.Format(":SENS{{ch}}:CORR:COLL:ISOL {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:ISOL {2},{3};*OPC?", a, b, b, a)));

            cr.SetInitParameters(null, "CalibrationRecord", "isolation", cmd, "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_ISOLATION);
            // The label lists all four ports, for example Port 1 2 3 4, since this one record
            // covers them all.
            cr.PortName = String.Format("Port {0} {1} {2} {3}", PortA, PortB, PortC, PortD);
            ret.CalibrationRecords.Add(cr);


            return ret;
        }
        #endregion

        #region Create Section Methods
        #region CreatePortSection
        /// <summary>
        /// Builds one port's Open, Short and Load records in that order, all with id 1. For port 3
        /// the Open command is :SENS{ch}:CORR:COLL:OPEN 3;*OPC?.
        /// </summary>
        CalibrationSectionViewModel CreatePortSection(int port)
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            var cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:OPEN {0};*OPC?", port), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_OPEN);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);

            // cr now points at a new instance, so the Open record already added stays unchanged.
            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:SHOR {0};*OPC?", port), "", "");

            cr.PortName = String.Format("Port {0}", port);
            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_SHORT);


            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:LOAD {0};*OPC?", port), "", "");


            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_LOAD);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);
            return ret;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Three-port wizard with the same setter flow using slots 0 to 2 and default ports 1, 2, 3,
    /// but with every thru record in a single ThruSection.
    /// </summary>
    public class Solt3PortsViewModel : CalibrationWizardBaseViewModel
    {
        public override string GetMethodId()
        {
            return GetType().ToString();
        }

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

                // Slot 0 must match PortA's position in the manager's lists built in Init.
                PortSelectionManager.ValidateAndSetDupToOld(0, oldValue);

                Sections[0] = CreatePortSection(value);

                SetCommonSections();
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
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortB");
            }
        }

        #endregion
        #region PortC

        private int _PortC = 3;
        public int PortC
        {
            get
            {
                return _PortC;
            }
            set
            {
                if (_PortC == value)
                {
                    return;
                }
                int oldValue = _PortC;
                _PortC = value;
                // Slot 2 is PortC, the last entry in the three-item lists.
                PortSelectionManager.ValidateAndSetDupToOld(2, oldValue);

                Sections[2] = CreatePortSection(value);
                SetCommonSections();
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortC");
            }
        }


        #endregion
        #region UpdateCalibrationMethod

        /// <summary>
        /// Same pattern as the four-port command: ports 2, 1, 3 give :SENS{ch}:CORR:COLL:METH:SOLT3
        /// 2,1,3;*OPC?.
        /// </summary>
        private void UpdateCalibrationMethod()
        {
            var cmd = new ScpiCommand(String.Format(":SENS{{ch}}:CORR:COLL:METH:SOLT3 {0},{1},{2};*OPC?",
                PortA,
                PortB,
                PortC));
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
        #region ThruSection

        /// <summary>
        /// Replaced on each port change through the property, which raises ThruSection.
        /// </summary>
        CalibrationSectionViewModel _ThruSection;
        public CalibrationSectionViewModel ThruSection
        {
            get
            {
                return _ThruSection;
            }

            set
            {
                _ThruSection = value;
                RaisePropertyChanged("ThruSection");
            }
        }
        #endregion
        #region IsolationSection

        /// <summary>
        /// Rebuilt on every port change; SetCommonSections raises its change.
        /// </summary>
        public CalibrationSectionViewModel IsolationSection { get; private set; }

        #endregion

        #region Init
        public override void Init(CommandBase commandBase)
        {
            base.Init(commandBase);

            // Three getters and three setters, so the manager works only with ports A to C.
            PortSelectionManager = new PortSelectionManager(new List<Func<int>> { () => PortA, () => PortB, () => PortC },
                new List<Action<int>> { (e) => PortA = e, (e) => PortB = e, (e) => PortC = e });

            Sections = new ObservableCollection<CalibrationSectionViewModel>();
            Sections.Add(CreatePortSection(PortA));
            Sections.Add(CreatePortSection(PortB));
            Sections.Add(CreatePortSection(PortC));
            SetCommonSections();
            LoadCalKitSubClasses();

            Registrations(MultiWindowManager.Instance.ActiveChannel);

            UpdateCalibrationMethod();
        }
        #endregion

        #region SetCommonSections

        private void SetCommonSections()
        {
            // Assigning through the property raises the ThruSection change, while IsolationSection
            // is raised on the next line.
            ThruSection = CreateThruSection();

            IsolationSection = CreateIsolationSection();
            RaisePropertyChanged(nameof(IsolationSection));
        }
        #endregion

        #region CreateThruSection

        /// <summary>
        /// Puts every thru record for the current ports into one section, with ids and
        /// two-direction commands built as in the four-port wizard.
        /// </summary>
        CalibrationSectionViewModel CreateThruSection()
        {

            var ret = new CalibrationSectionViewModel();
            ret.SectionTitle = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_THRU);
            ret.HasTitle = false;

            var allThrus = PortSelectionManager.GetGropusFuncs((a, b) =>
            {
                var cr = new CalibrationRecordViewModel();

                cr.SetInitParameters(null, "CalibrationRecord", String.Format("thru{0}{1}", a, b),
                    String.Format(":SENS{{ch}}:CORR:COLL:THRU {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:THRU {2},{3};*OPC?", a, b, b, a), "", "");

                cr.Title = new TranslatedItem(() => String.Format(VnaApplication.Properties.Resources.PORTS_FORMAT, a, b));
                cr.PortName = String.Format("Port {0} {1}", a, b);
                return cr;
            });
            // The ObservableCollection constructor copies the records out of allThrus.
            ret.CalibrationRecords = new ObservableCollection<CalibrationRecordViewModel>(allThrus);

            return ret;
        }
        #endregion

        #region CreateIsolationSection
        CalibrationSectionViewModel CreateIsolationSection()
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            CalibrationRecordViewModel cr = new CalibrationRecordViewModel();

            var cmd = String.Join(";", PortSelectionManager.GetGropusFuncs((a, b) =>
                String.Format(":SENS{{ch}}:CORR:COLL:ISOL {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:ISOL {2},{3};*OPC?", a, b, b, a)));

            cr.SetInitParameters(null, "CalibrationRecord", "isolation", cmd, "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_ISOLATION);
            // The label covers the three ports, for example Port 1 2 3.
            cr.PortName = String.Format("Port {0} {1} {2}", PortA, PortB, PortC);
            ret.CalibrationRecords.Add(cr);


            return ret;
        }
        #endregion

        #region Create Section Methods
        #region CreatePortSection
        /// <summary>
        /// Same Open, Short and Load layout as the four-port wizard; a new section is returned on
        /// each call, so replacing Sections[i] raises a change.
        /// </summary>
        CalibrationSectionViewModel CreatePortSection(int port)
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            var cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:OPEN {0};*OPC?", port), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_OPEN);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:SHOR {0};*OPC?", port), "", "");
            cr.PortName = String.Format("Port {0}", port);
            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_SHORT);


            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:LOAD {0};*OPC?", port), "", "");


            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_LOAD);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);
            return ret;
        }
        #endregion
        #endregion
    }

    /// <summary>
    /// Two-port wizard where the thru and isolation records for the one pair share CommonSection,
    /// and the method command is waited on before returning.
    /// </summary>
    public class Solt2PortsViewModel : CalibrationWizardBaseViewModel
    {
        public override string GetMethodId()
        {
            return GetType().ToString();
        }

        #region Is4PortInstrumnet

        public bool Is4PortInstrumnet
        {
            // True when State.NumberOfPorts is above 2, for example 3 or 4.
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

                PortSelectionManager.ValidateAndSetDupToOld(0, oldValue);

                Sections[0] = CreatePortSection(value);

                // Passes the new value directly together with the current PortB, so the common
                // records use the pair just chosen.
                CommonSection = CreateCommonSection(value, PortB);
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
                CommonSection = CreateCommonSection(PortA, value);
                UpdateCalibrationMethod();
                RaisePropertyChanged("PortB");
            }
        }

        #endregion


        #region UpdateCalibrationMethod

        /// <summary>
        /// Stores this wizard's method id for the active channel in CalibrationState before
        /// sending. Ports 1 and 3 give :SENS{ch}:CORR:COLL:METH:SOLT2 1,3;*OPC?.
        /// </summary>
        private void UpdateCalibrationMethod()
        {
            ViewModelLocator.Instance.CalibrationState.SetMethod(MultiWindowManager.Instance.ActiveChannel, GetMethodId());
            var cmd = new ScpiCommand(String.Format(":SENS{{ch}}:CORR:COLL:METH:SOLT2 {0},{1};*OPC?",
                PortA,
                PortB));
            // Wait blocks the calling thread until the send finishes, so a port setter does not
            // return before then.
            cmd.Send().Wait();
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
            // Sent before the manager and sections exist; UpdateCalibrationMethod does not use
            // them, so the default ports 1 and 2 are sent.
            UpdateCalibrationMethod();

            PortSelectionManager = new PortSelectionManager(new List<Func<int>> { () => PortA, () => PortB },
                new List<Action<int>> { (e) => PortA = e, (e) => PortB = e });

            // Sections are added in A, B order to match the slot indexes 0 and 1 used by the
            // setters.
            Sections = new ObservableCollection<CalibrationSectionViewModel>();
            Sections.Add(CreatePortSection(PortA));
            Sections.Add(CreatePortSection(PortB));
            CommonSection = CreateCommonSection(PortA, PortB);

            Registrations(MultiWindowManager.Instance.ActiveChannel);

            LoadCalKitSubClasses();
        }
        #endregion

        #region CreatePortSection
        CalibrationSectionViewModel CreatePortSection(int port)
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            var cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:OPEN {0};*OPC?", port), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_OPEN);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:SHOR {0};*OPC?", port), "", "");
            cr.PortName = String.Format("Port {0}", port);
            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_SHORT);


            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "1", String.Format(":SENS{{ch}}:CORR:COLL:LOAD {0};*OPC?", port), "", "");


            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_LOAD);
            cr.PortName = String.Format("Port {0}", port);
            ret.CalibrationRecords.Add(cr);
            return ret;
        }
        #endregion

        #region CreateCommonSection
        /// <summary>
        /// Two records that share id common: THRU first and then ISOL, each measured both ways.
        /// Ports 1 and 2 give THRU 1,2 then THRU 2,1, and the same for ISOL.
        /// </summary>
        CalibrationSectionViewModel CreateCommonSection(int portA, int portB)
        {
            var ret = new CalibrationSectionViewModel();
            ret.HasTitle = false;

            CalibrationRecordViewModel cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "common", String.Format(":SENS{{ch}}:CORR:COLL:THRU {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:THRU {2},{3};*OPC?",
                portA, portB, portB, portA), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_THRU);
            cr.PortName = String.Format("Port {0} {1}", portA, portB);
            ret.CalibrationRecords.Add(cr);

            cr = new CalibrationRecordViewModel();

            cr.SetInitParameters(null, "CalibrationRecord", "common", String.Format(":SENS{{ch}}:CORR:COLL:ISOL {0},{1};*OPC?;:SENS{{ch}}:CORR:COLL:ISOL {2},{3};*OPC?",
                portA, portB, portB, portA), "", "");

            cr.Title = new TranslatedItem(() => VnaApplication.Properties.Resources.COMMAND_ISOLATION);
            cr.PortName = String.Format("Port {0} {1}", portA, portB);
            ret.CalibrationRecords.Add(cr);
            return ret;
        }
        #endregion


        #region Cleanup
        /// <summary>
        /// Only calls the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            base.Cleanup();

        }
        #endregion
    }
}
