/*
 * Exposes undo and redo commands over the shared UndoRedoManager, each enabled only while its
 * stack has entries. Two flags mirror whether the stacks are empty. They are seeded from the
 * current counts and kept up to date by CollectionChanged handlers that also make bound controls
 * re-query CanExecute. Both commands hide the data entry bar before acting.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using VnaApplication.Model.UndoRedo;

namespace VnaApplication.ViewModel
{
    public class UndoRedoViewModel : ViewModelBase
    {
        private UndoRedoManager _UndoRedoManager;
        private bool _IsUndoStackEmpty;
        private bool _IsRedoStackEmpty;

        public UndoRedoManager UndoRedoManager
        {
            get
            {
                return _UndoRedoManager;
            }
            set
            {
                _UndoRedoManager = value;
                RaisePropertyChanged(nameof(UndoRedoManager));
            }
        }

        public bool IsUndoStackEmpty
        {
            get
            {
                return _IsUndoStackEmpty;
            }
            // Only the constructor and the stack change handlers set this flag.
            private set
            {
                _IsUndoStackEmpty = value;
                RaisePropertyChanged("IsUndoStackEmpty");
            }
        }

        public bool IsRedoStackEmpty
        {
            get
            {
                return _IsRedoStackEmpty;
            }
            private set
            {
                _IsRedoStackEmpty = value;
                RaisePropertyChanged("IsRedoStackEmpty");
            }
        }

        public RelayCommand UndoCommand { get; private set; }
        public RelayCommand RedoCommand { get; private set; }

        public UndoRedoViewModel()
        {
            _UndoRedoManager = UndoRedoManager.Instance;
            // The CanExecute lambdas read the flags rather than the stacks, so they are only
            // current while the handlers below keep the flags updated.
            UndoCommand = new RelayCommand(() =>
           {
               ViewModelLocator.Instance.DataEntryBar.Hide();
               _UndoRedoManager.Undo();
           }, () => { return !IsUndoStackEmpty; });

            RedoCommand = new RelayCommand(() =>
            {
                ViewModelLocator.Instance.DataEntryBar.Hide();
                _UndoRedoManager.Redo();
            }, () => { return !IsRedoStackEmpty; });

            // Without this seeding, both flags would start false, and both commands would report
            // executable on empty stacks until the first change.
            IsUndoStackEmpty = UndoRedoManager.UndoStack.Count == 0;
            IsRedoStackEmpty = UndoRedoManager.RedoStack.Count == 0;

            ((System.Collections.Specialized.INotifyCollectionChanged)UndoRedoManager.UndoStack).CollectionChanged += (o, e) =>
            {
                // The flag is recomputed from Count on every kind of change, including add, remove
                // and reset, instead of tracking the change type.
                IsUndoStackEmpty = UndoRedoManager.UndoStack.Count == 0;
                UndoCommand.RaiseCanExecuteChanged();
            };

            ((System.Collections.Specialized.INotifyCollectionChanged)UndoRedoManager.RedoStack).CollectionChanged += (o, e) =>
            {
                IsRedoStackEmpty = UndoRedoManager.RedoStack.Count == 0;
                RedoCommand.RaiseCanExecuteChanged();
            };


        }
    }
}
