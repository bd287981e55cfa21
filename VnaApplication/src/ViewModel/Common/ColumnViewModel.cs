/*
 * Describes one table column: its value type, field name, translated header, and a visibility flag
 * announced to bindings on change. Type and name are fixed at construction.
 */
using System;
using System.Reflection;
using System.Windows;
using GalaSoft.MvvmLight;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Common
{
    public class ColumnViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Columns start shown.
        /// </summary>
        private bool _isVisible = true;
        #endregion

        /*----------------------------------------------------------------------------*/

        #region Properties
        public Type FiledType { get; private set; }
        public TranslatedItem Header { get; set; }
        public bool IsVisible
        {
            get
            {
                return _isVisible;
            }
            
            set
            {
                _isVisible = value;
                // The literal must match the property name or bound views stop refreshing; it
                // fires even when the value is unchanged.
                RaisePropertyChanged("IsVisible");
            }
        }
        public string FieldName { get; private set; }
        #endregion

        /*----------------------------------------------------------------------------*/

        #region Constructor
        public ColumnViewModel(Type type, string filedName, TranslatedItem header)
        {
            FiledType = type;
            FieldName = filedName;
            Header = header;
        }

        /// <summary>
        /// For a property int Count, this gives FiledType int and FieldName "Count".
        /// </summary>
        public ColumnViewModel(PropertyInfo info, TranslatedItem header) : this(info.PropertyType, info.Name, header) { }
        #endregion
    }
}
