using GalaSoft.MvvmLight;
using log4net;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.Model.Calibration;
using VnaApplication.ViewModel.Calibration;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.Commands
{
    /// <summary>
    /// A generic Factory-Pattern class to generate objects (downcast to its parent class during instance)
    /// via a static funcs (called ClassFactory-Register)
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ClassFactory<T>
    {
        #region members
        /// <summary>
        /// Maps an element name to a function that creates a new instance.
        /// </summary>
        private Dictionary<string, Func<T>> _registrartionFunctions = new Dictionary<string, Func<T>>();
        #endregion

        /// <summary>
        /// Adds a func for generating an object.
        /// Note: Func, if registered to override the same key,
        /// will be overwritten
        /// </summary>
        /// <param name="key">key in the dictionary, it must be an inheritor of T</param>
        /// <param name="func">Func to generate an instance of I</param>
        public void Register(string key, Func<T> func)
        {
            // Registering an existing key replaces the earlier function, so the last registration
            // wins.
            _registrartionFunctions[key] = func;
        }

        /// <summary>
        /// For adding the same commandkey several types for differnet behavior.
        /// for instance
        /// T clickcommand = generateclass("applybtn");
        /// or 
        /// T keyboardcommand = generateclass("applybtn");
        /// 
        /// due to different commandtypes in list
        /// <CommandsList>
        ///  <ClickCommand Title="Apply"/> -> ClickCommand ViewModel class will be generated (seealso ViewModelLocator - RegisterCommandVMGenerationFuncs)
        ///  <Keyboard Title="Apply"/>-> Keyboard ViewModel class will be generated  (seealso ViewModelLocator - RegisterCommandVMGenerationFuncs)
        /// </CommandsList>
        /// </summary>
        /// <param name="key">Const command key seealso CommandKey </param>
        /// <returns></returns>
        public T GenerateClass(string key)
        {
            // An unknown key throws rather than returning null, so a typo in the definition fails
            // when the tree is built.
            T cmd = default(T);

            Func<T> commandVMGenerationFunc;
            if (_registrartionFunctions.TryGetValue(key, out commandVMGenerationFunc))
                cmd = commandVMGenerationFunc();
            else throw new ArgumentException(string.Format("Failed to generate Command. Can't find key ({0})", key), key);

            return cmd;
        }

        /// <summary>
        /// For mark some commands key to removed by strings.
        /// </summary>
        /// <param name="key"></param>
        public void Unregister(string key)
        {
            // Removing an unknown key does nothing.
            _registrartionFunctions.Remove(key);
        }
    }
}
