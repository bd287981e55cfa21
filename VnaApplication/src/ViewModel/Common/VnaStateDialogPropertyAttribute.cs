/*
 * Marks a dialog property with a state path and optional SCPI template, building the
 * DialogPropertyViewModel that VnaDialogViewModelBase registers and mirrors into that property.
 */
using System;
using VnaApplication.Model;

namespace VnaApplication.ViewModel.Common
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = true)]
    public class VnaStateDialogPropertyAttribute : Attribute  
    {
        public VnaStateDialogPropertyAttribute(string path, string scpiTemplate = null)
        {
            StatePropertyVM = new DialogPropertyViewModel(path, scpiTemplate);
        }

        public DialogPropertyViewModel StatePropertyVM { get; private set; }
    }
}
