/*
 * Base for dialogs whose editable properties carry VnaStateDialogPropertyAttribute. Init creates
 * the Ok, Apply and Cancel commands, then finds each marked property by reflection. It stores the
 * attribute's DialogPropertyViewModel under the property's name and starts it with a callback that
 * writes state values into that property. Value or validity changes of an entry flow back into the
 * CLR property and refresh the buttons of this dialog or its parent. Apply pushes current property
 * values into the entries, collects SCPI commands from modified ones and sends them without
 * waiting.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Intrfaces;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Common
{
    public abstract class VnaDialogViewModelBase : VnaViewModelBase, IPopupDialogVM
    {
        /// <summary>
        /// These labels are static, so they are shared by every dialog instance.
        /// </summary>
        public static TranslatedItem OkLabel { get; set; } = new TranslatedItem(() => Resources.OK);
        public static TranslatedItem ApplyLabel { get; set; } = new TranslatedItem(() => Resources.APPLY);
        public static TranslatedItem CancelLabel { get; set; } = new TranslatedItem(() => Resources.CANCEL);
        public void RaiseCanExecuteButtonChanged()
        {
            // BeginInvoke queues the refresh on the UI thread, so entries may call this from any
            // thread without blocking.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ApplyCommand?.RaiseCanExecuteChanged();
                OkCommand?.RaiseCanExecuteChanged();
            }));
        }

        [Unity.Dependency]
        public IWindowService WindowService
        {
            get { return _WindowService; }
            // Every assignment subscribes the new service's Closing event to the derived class's
            // handler.
            set { _WindowService = value; WindowService.Closing += WindowService_Closing; }
        }
        private IWindowService _WindowService;

        internal abstract void WindowService_Closing(object sender, CancelEventArgs e);


        private TranslatedItem _Title;
        public TranslatedItem Title
        {
            get { return _Title; }
            set { _Title = value; RaisePropertyChanged("Title"); }
        }
        //-------------------------------------Commands-------------------------------------------------
        public RelayCommand OkCommand { get; protected set; }
        public RelayCommand ApplyCommand { get; protected set; }
        public RelayCommand CancelCommand { get; protected set; }


        /// <summary>
        /// Keys are the names passed to AddProperty; for attribute entries this is the CLR property
        /// name that GetCommands and the value-changed handler look up.
        /// </summary>
        public ConcurrentDictionary<String, DialogPropertyViewModel> DialogProperties { get; protected set; } = new ConcurrentDictionary<string, DialogPropertyViewModel>();

        /// <summary>
        /// Returns true for an empty dictionary.
        /// </summary>
        public virtual bool AreAllPropertiesValid() => DialogProperties.All(p => p.Value.IsValid);
        /// <summary>
        /// Only modified entries that carry a SCPI command count, so edits without a command leave
        /// Apply disabled.
        /// </summary>
        public virtual bool AreAnyPropertiesChanged()=>DialogProperties.Any(p => p.Value.IsModify && p.Value.ScpiCommand!=null);

        public VnaDialogViewModelBase()
        {

        }

        /// <summary>
        /// Commands are created before entries register, so can-execute refreshes raised during
        /// registration reach real commands.
        /// </summary>
        public virtual void Init(CommandBase commandBase)
        {
            SetCommands();
            AddDialogProperties();
        }

        private VnaDialogViewModelBase _parent = null;
        /// <summary>
        /// With a parent, entry changes refresh the parent's Ok and Apply buttons instead of this
        /// dialog's.
        /// </summary>
        public VnaDialogViewModelBase(VnaDialogViewModelBase parent)
        {
            _parent = parent;
        }

        public virtual void ClearDialog()
        {
            UnRegister();
            // The old entries are detached by UnRegister first; the fresh dictionary starts empty
            // until AddProperty runs again.
            DialogProperties = new ConcurrentDictionary<string, DialogPropertyViewModel>();
        }

        public override void UnRegister()
        {
            base.UnRegister();
            foreach (var p in DialogProperties.Values)
            {
                p.UnRegister();
                p.PropertyValueChanged -= StateProperty_PropertyValueChanged;
                p.ValidationChanged -= StateProperty_ValidationChanged;
            }
        }

        protected void AddProperty(string keyName, DialogPropertyViewModel stateProperty, bool isFromCustomAttrib = false)
        {
            stateProperty.IsFromCustomAttrib = isFromCustomAttrib;
            stateProperty.Name = keyName;
            // An existing key is replaced by the new entry.
            DialogProperties[keyName] = stateProperty;
            stateProperty.PropertyValueChanged += StateProperty_PropertyValueChanged;
            stateProperty.ValidationChanged += StateProperty_ValidationChanged;
            RaisePropertyChanged("DialogProperties");
        }

        private void StateProperty_ValidationChanged(object sender, EventArgs e)
        {
            RaiseCanExecuteButtonChanged();
            if (_parent == null)
                RaiseCanExecuteButtonChanged();
            else
                _parent.RaiseCanExecuteButtonChanged();
        }

        private void StateProperty_PropertyValueChanged(object s, EventArgs e)
        {
            var statePropertyVM = (DialogPropertyViewModel)s;
            // Attribute entries mirror their value into the CLR property of the same name via
            // reflection, then notify bindings and the OnStatePropertyChange hook.
            if (statePropertyVM.IsFromCustomAttrib)
            {
                GetType()
                    .GetProperty(statePropertyVM.Name)
                    .SetValue(this, statePropertyVM.Property);
                RaisePropertyChanged(statePropertyVM.Name);
                OnStatePropertyChange(statePropertyVM.Name);
            }

            RaisePropertyChanged("DialogProperties");
            if (_parent == null)
                RaiseCanExecuteButtonChanged();
            else
                _parent.RaiseCanExecuteButtonChanged();
        }

        protected virtual void OnStatePropertyChange(String name)
        {
        }

        public virtual List<ScpiCommand> GetCommands()
        {
            var vnaStatePropertyProperties = from p in GetType().GetProperties()
                                     where Attribute.IsDefined(p, typeof(VnaStateDialogPropertyAttribute))
                                     select p;

            foreach (var p in vnaStatePropertyProperties)
            {
                var attrib = (VnaStateDialogPropertyAttribute)p.GetCustomAttributes(typeof(VnaStateDialogPropertyAttribute), true).FirstOrDefault(e => e is VnaStateDialogPropertyAttribute);
                // Pushes current CLR values into the dialog entries before collecting commands, so
                // edits made directly on properties are sent too; the key is the property name,
                // which AddProperty keyed by the property name.
                DialogProperties[p.Name].SetAndUpdateProperty(p.GetValue(this));
            }
            // Only entries that are both modified and have a command are sent; an unmodified
            // dialog yields an empty list.
            var list = DialogProperties.Where(p => p.Value.ScpiCommand != null && p.Value.IsModify).Select(p => p.Value.ScpiCommand).ToList();
            return list;
        }

        protected virtual void SetCommands()
        {
            // Apply needs a change and full validity; Ok needs only validity, so Ok with no
            // changes sends an empty list and closes.
            ApplyCommand = new RelayCommand(() => OnApplyCommand(), () => AreAnyPropertiesChanged() && AreAllPropertiesValid());
            CancelCommand = new RelayCommand(() => OnCancelCommand());
            OkCommand = new RelayCommand(() => OnOkCommand(), () => AreAllPropertiesValid());
        }

        protected virtual void OnCancelCommand()
        {
            WindowService.CloseCurrentWindow();
        }

        protected virtual void OnApplyCommand()
        {
            SendScpiCommands();
        }

        protected virtual void OnOkCommand()
        {
            // Sending starts before the window closes, but the close does not wait for the
            // commands to finish.
            OnApplyCommand();
            WindowService.CloseCurrentWindow();
        }

        protected virtual void SendScpiCommands()
        {
            var scpiComands = new List<ScpiCommand>(GetCommands());
            // The returned task is not awaited, so send failures don't reach this method.
            ScpiCommand.SendListOfCommands(scpiComands, true, true).Forget();
        }


        protected virtual void AddDialogProperties()
        {
            var vnaStatePropertyProperties = from p in GetType().GetProperties()
                                     where Attribute.IsDefined(p, typeof(VnaStateDialogPropertyAttribute))
                                     select p;
            foreach (var p in vnaStatePropertyProperties)
            {
                var attrib = (VnaStateDialogPropertyAttribute)p.GetCustomAttributes(typeof(VnaStateDialogPropertyAttribute), true).FirstOrDefault(e => e is VnaStateDialogPropertyAttribute);
                AddProperty(p.Name, attrib.StatePropertyVM, true);
                // The callback writes each incoming state value into the marked CLR property
                // through reflection.
                attrib.StatePropertyVM.RegisterPropertyAndStart(attrib.StatePropertyVM.PropertyPath, e => p.SetValue(this, e));
            }
        }
    }
}
