/*
 * A view model for a data entry bar. Assigning a property command copies the command's title and
 * tooltip, records whether the bar was hidden, and then shows the bar. Confirming hides the bar
 * again and sends the command. Key presses reach OnKeyDown through a bindable command, and unit
 * selection by key does nothing here.
 */
namespace VnaApplication.ViewModel.DataEntryBar
{
    using System.Windows.Input;

    using VnaApplication.ViewModel.Commands;


    public class DynamicComboBoxDataEntryBarViewModel : DataEntryBarBase, IDataEntryViewModel
    {
        private string _title;
        private string _TitleToolTip;



        public DynamicComboBoxDataEntryBarViewModel() : base()
        {
            this.IsOkEnabled = true;

            this.KeyDownCommand = new GalaSoft.MvvmLight.Command.RelayCommand<KeyEventArgs>(e => this.OnKeyDown(e));
        }

        public ICommand DataReadyCommand { get; private set; }

        public ICommand KeyDownCommand { get; private set; }


        public string Title
        {
            get { return this._title; }
            set
            {
                this._title = value;
                RaisePropertyChanged("Title");
            }
        }

        public string TitleToolTip
        {
            get { return this._TitleToolTip; }
            set
            {
                this._TitleToolTip = value;
                RaisePropertyChanged("TitleToolTip");
            }
        }

        private PropertyCommandViewModel _propertyCmd = null;
        public override PropertyCommandViewModel PropertyCmd
        {
            get
            {
                return this._propertyCmd;
            }
            set
            {
                this._propertyCmd = value;
                // The assigned value must be non-null, because its Title and TitleToolTip are read
                // right after it is stored.
                Title = PropertyCmd.Title.Value;
                TitleToolTip = PropertyCmd.TitleToolTip.Value;
                RaisePropertyChanged("PropertyCmd");
                // IsNeedSelectAll copies IsHidden before IsHidden is cleared, so it records
                // whether the bar was hidden when the command arrived.
                IsNeedSelectAll = IsHidden;
                IsHidden = false;
            }
        }

        public DataEntryButtonsToolTips ButtonsToolTips { get; set; } = new DataEntryButtonsToolTips();

        protected override void OnOk()
        {
            // The bar is hidden first, and then SendScpiCommand is called.
            IsHidden = true;
            SendScpiCommand();
        }


        /// <summary>
        /// This override is empty, so key presses never change the unit on this bar.
        /// </summary>
        protected override void SelectUnitByKey(Key key) { } 
    }
}
