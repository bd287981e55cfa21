using System.Collections.Generic;
using System.Xml.Linq;
using VnaApplication.Model;
using GalaSoft.MvvmLight.CommandWpf;
using VnaApplication.ViewModel.Localization;
using log4net;
using VnaApplication.Services.VnaApiWrapper;
using System.Windows.Input;
using System.Linq;
using System;

using static System.Reflection.MethodInfo;
using System.Windows;
using System.Text.RegularExpressions;
using System.Reflection;
using VnaApplication.ViewModel.Commands.EnableExpressionHandler;
using VnaApplication.ViewModel.Common;
using System.Globalization;
using VnaApplication.Properties;

namespace VnaApplication.ViewModel.Commands
{
    /// <summary>
    /// Abstract class for all command view models. Its supports to define most VM (abstract - needs to be implemented)
    /// </summary>
    public abstract class CommandBase : VnaViewModelBase
    {
        protected const string NOT_IMPLEMENTED = "not implemented";

        #region static fields

        private static readonly ILog log = LogManager.GetLogger("CommandBase");

        /// <summary>
        /// Up to eight children fit directly: the check allows adding while the count is at most 7.
        /// After that, the rest go into a "more" menu.
        /// </summary>
        const int _MAX_NUMBER_OF_SOFTKEYS = 7;

        /// <summary>
        /// Matches "#Name(a,b)": Name becomes the handler class name and the text in brackets
        /// becomes its parameters.
        /// </summary>
        protected static readonly Regex _funcParserEx = new Regex(@"#(?<FuncName>[\w\d]+)\((?<Param>[\w\d\s,]*)\)",
            RegexOptions.Compiled);

        //  The tooltip format
        protected const string TOOL_TIP_FORMAT = "{0}_T_P";

        //To allow localized commandsnames from Commands.xaml.cs file
        private static readonly CultureInfo EnglishCultureInfo = new CultureInfo("en");
        #endregion

        #region Abstract methodes

        /// <summary>
        /// Executes the command when it is clicked
        /// </summary>
        protected abstract void OnClickCommand();
        #endregion

        #region Membfer

        // Is command visible
        private bool _IsVisible = true;

        // Should hide in case disabled
        private bool _IsHiddenIfDisabled = false;

        private bool _IsEnabled;

        private CommandBase _parent;

        /// <summary>
        /// Handler that evaluates the enable expression of the command.
        /// </summary>
        protected EnableExpressionHandler.IEnableExpressionHandler _EnableExpressionHandelr = null;

        //internal flag for menu open leafs
        public bool IsMenuItem { get; internal set; } = true;

        MenuCommandViewModel _moreCmd = null;

        private List<string> _CommandsPath = null;
        #endregion

        #region Public members

        /// <summary>
        /// This property indicate if the command is visible
        /// </summary>
        public bool IsVisible
        {
            get { return _IsVisible; }
            set
            {
                _IsVisible = value;
                RaisePropertyChanged("IsVisible");
            }
        }

        /// <summary>
        /// Hide the command completly in case IsEnabled turned false
        /// </summary>
        public bool IsHiddenIfDisabled
        {
            get { return _IsHiddenIfDisabled; }
            set
            {
                _IsHiddenIfDisabled = value;
                RaisePropertyChanged("IsHiddenIfDisabled");
            }
        }

        public virtual bool IsEnabled
        {
            get { return _IsEnabled; }
            set
            {
                _IsEnabled = value;
                RaisePropertyChanged("IsEnabled");
                // CanExecute is raised through the dispatcher because IsEnabled is also set from
                // worker threads, such as a running calibration step.
                Application.Current.Dispatcher.BeginInvoke((Action)(() => ClickCommand.RaiseCanExecuteChanged()));
                if (IsHiddenIfDisabled)
                    IsVisible = IsEnabled;
            }
        }
        #endregion

        #region Helper methodes

        /// <summary>
        /// Generates an Expression hanlder instance by the Expression string that appears in the scml file.
        /// </summary>
        /// <param name="enableExpression">Expression string like #FuncName(Param1,Param2,...)</param>
        /// <returns>Expression Instance handler</returns>
        public static IEnableExpressionHandler GetBoolenExpressionInstance(string enableExpression)
        {
            string assemblyName = Assembly.GetExecutingAssembly().GetName().Name;
            Match matchEnableExpressioFuncParser = _funcParserEx.Match(enableExpression);

            // The handler class must live in the same namespace as IEnableExpressionHandler, in
            // this assembly. An unknown name makes CreateInstance return null, and the cast then
            // fails at the next line.
            string funcName = string.Format("{0}.{1}", typeof(IEnableExpressionHandler).Namespace, matchEnableExpressioFuncParser.Groups["FuncName"].Value);

            IEnableExpressionHandler parserEx
                = (IEnableExpressionHandler)Assembly.GetExecutingAssembly().CreateInstance(funcName);

            parserEx.Parameters = matchEnableExpressioFuncParser.Groups["Param"].Value.Split(',').ToList();

            return parserEx;
        }

        /// <summary>
        /// Register to the isEnabled expression handler instance.
        /// register to the returned instance with the received enableExpression.
        /// </summary>
        protected void RegisterEnableExpression()
        {
            // return if EnableExpression is null
            if (EnableExpression == null)
                return;

            if (_EnableExpressionHandelr == null)
                //Getting Expression handler instance.
                _EnableExpressionHandelr = (EnableExpression.StartsWith("#"))
                    ? GetBoolenExpressionInstance(EnableExpression)
                    : new DefaultEnableExpressionHandler();

            // Removing a new lambda never matches the one added earlier, so a handler is added on
            // every call.
            _EnableExpressionHandelr.ValueChanged -= (o, e) => OnUpdateIsEnabled();
            _EnableExpressionHandelr.ValueChanged += (o, e) => OnUpdateIsEnabled();
            _EnableExpressionHandelr.Register(EnableExpression);
        }

        /// <summary>
        /// for func's update isEnabled state via the Expression handler instance 
        /// </summary>
        protected bool UpdateEnableExpressionValue()
        {
            if (EnableExpression == null)
                return false;

            // Only valid after RegisterEnableExpression has created the handler.
            IsEnabled = _EnableExpressionHandelr.GetResult();

            return true;
        }
        #endregion

        /// <summary>
        /// update isenable state
        /// </summary>
        protected virtual bool OnUpdateIsEnabled()
        {
            bool IsHandled = true;

            // A property path of "not implemented" in any letter case always disables the command,
            // whatever its expression says.
            if (PropertyPath != null && string.Compare(PropertyPath, NOT_IMPLEMENTED, true) == 0)
                IsEnabled = false;
            else if (EnableExpression != null)
                IsHandled = UpdateEnableExpressionValue();// Expression Handler returns the value
            else
            {
                IsEnabled = true;
                // Returns false when neither rule applies, so overrides can tell that the default
                // enabled state was used.
                IsHandled = false;
            }
            return IsHandled;
        }

        public CommandBase Parent
        {
            get { return _parent; }
            set
            {
                _parent = value;
                IsRoot = value == null;
            }
        }

        public RelayCommand ClickCommand { get; protected set; }
        public virtual TranslatedItem Title { get; set; }

        public virtual TranslatedItem TitleToolTip { get; set; }
        public Dictionary<string, CommandBase> Children { get; private set; }
        public XElement XElement { get; set; }
        public string TypeKey { get; set; }
        public virtual string PropertyPath { get; set; }
        public virtual string ScpiCmd { get; set; }
        public virtual string UndoTemplate { get; set; }

        public string[] Param1Splited { get; set; }
        public string EnableExpression { get; private set; }

        private bool _isRoot;
        public bool IsRoot
        {
            get { return _isRoot; }
            set
            {
                _isRoot = value;
                RaisePropertyChanged<bool>(() => IsRoot);
            }
        }

        public ICommand GoToPreviousCommand { get; private set; }

        private string _CommandName;
        public string CommandName
        {
            get { return _CommandName; }
            set
            {
                _CommandName = value;
            }
        }
        public CommandBase()
        {
            Children = new Dictionary<string, CommandBase>();
            Parent = null;
            GoToPreviousCommand = new RelayCommand(() =>
            {
                // Previous goes to the grandparent, because Parent is the menu currently shown.
                ViewModelLocator.Instance.SoftKeys.Populate(Parent.Parent);
            }, () => IsRoot != true);

            ClickCommand = new RelayCommand(() => OnClickCommand(), () => OnCanExecuteClickCommand());
        }

        protected virtual bool OnCanExecuteClickCommand() => IsEnabled;

        /// <summary>
        /// Init line, param1, undotemplate.
        /// </summary>
        /// <param name="xelement">the line xml of the command {Title,...}.</param>
        /// <param name="propertyPath">property path</param>
        /// <param name="undoCmd">undo command</param>
        /// <param name="commandName">commandname to be shown in the UI</param>
        /// <param name="enableExpression">expression that decides whether the command is enabled</param>
        public virtual void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd,
            string commandName, string enableExpression)
        {
            EnableExpression = enableExpression;
            SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);
        }

        public virtual void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd,
                     string commandName)
        {
            XElement = xelement;
            TypeKey = typeKey;

            // A missing attribute or element counts as false.
            IsHiddenIfDisabled = (bool?)xelement?.Attribute("IsHiddenIfDisabled") == true;
            Param1Splited = propertyPath?.Split(':');
            PropertyPath = Param1Splited?.LastOrDefault();
            ScpiCmd = scpiCmd;
            UndoTemplate = undoCmd;

            // Set the loc command name
            CommandName = commandName;
            Title = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate(CommandName));

            //Tooltip format keep the same in every command
            var tooltip = ViewModelLocator.Instance.LocalizationManager.Translate(string.Format(TOOL_TIP_FORMAT, CommandName));

            //Check to see if we have a tooltip
            if (tooltip != string.Format(TOOL_TIP_FORMAT, CommandName))
                TitleToolTip = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate(string.Format(TOOL_TIP_FORMAT, CommandName)));
            else
                TitleToolTip = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.Translate(CommandName));

            //Registration of EnableExpression action.
            RegisterEnableExpression();

            // activate IsEnabled according to propertypath / scpi cmd
            OnUpdateIsEnabled();
        }
        public string GetFullName()
        {
            //English command path
            return string.Join("->", CommandsPath.Select(e => Resources.ResourceManager.GetString(e, EnglishCultureInfo)));
        }
        public void AddChild(CommandBase cmd)
        {
            // Children are keyed by CommandName, so a duplicate name throws.
            if (Children.Count <= _MAX_NUMBER_OF_SOFTKEYS)
            {
                cmd.Parent = this;
                Children.Add(cmd.CommandName, cmd);
            }
            else
            {
                if (_moreCmd == null)
                {
                    _moreCmd = ViewModelLocator.GenerateCommandByKey("Menu") as MenuCommandViewModel;
                    _moreCmd.SetInitParameters(XElement, "Menu", null, null, null, "COMMAND_MORE", null);
                    _moreCmd.Parent = this;

                    // move one child to the new more menu item
                    var lastChild = Children.Last();
                    _moreCmd.AddChild(lastChild.Value);
                    Children.Remove(lastChild.Key);

                    Children.Add(_moreCmd.CommandName, _moreCmd); // add the more command to this parent
                }

                _moreCmd.AddChild(cmd);    // add the command to the more menu
            }
        }

        public List<string> CommandsPath
        {
            get
            {
                // Cached on first use, so the path must not be read before Parent is set. A later
                // change of parent is not reflected.
                if (_CommandsPath == null)
                {
                    _CommandsPath = CalculateCommandsPath();
                }

                return _CommandsPath;
            }
        }

        private List<string> CalculateCommandsPath()
        {
            if (Parent == null)
            {
                return new List<string>();
            }

            var commandsPath = new List<string>(Parent.CommandsPath);
            commandsPath.Add(CommandName);
            return commandsPath;
        }
    }
}
