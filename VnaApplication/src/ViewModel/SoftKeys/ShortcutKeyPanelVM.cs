/*
 * Builds the groups of shortcut buttons from the CommandsShortcuts XML resource by resolving each
 * entry to a menu item in the menu bar tree. BuildShortcutsCommands first walks the whole menu
 * tree and indexes every item that has an XElement by its command path. It then reads each group
 * element and its children, builds a key path for each and looks that path up in the index. Groups
 * is rebuilt on every call, while MenuItemsDictionary keeps earlier entries and only overwrites
 * matching paths.
 */
namespace VnaApplication.ViewModel.SoftKeys
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Xml.Linq;
    using GalaSoft.MvvmLight;
    using VnaApplication.Properties;
    using VnaApplication.ViewModel.Commands;
    using VnaApplication.ViewModel.Commands.Shortcuts;
    using log4net;

    public class ShortcutKeyPanelVM : ViewModelBase
    {
        #region Fields

        static readonly ILog log = LogManager.GetLogger(nameof(ShortcutKeyPanelVM));

        ObservableCollection<ShortcutGroupVm> _Groups;

        bool _IsVisible;

        #endregion

        #region Properties

        public ObservableCollection<ShortcutGroupVm> Groups
        {
            get => _Groups;
            set
            {
                _Groups = value;
                RaisePropertyChanged(nameof(Groups));
            }
        }

        public void BuildShortcutsCommands(MenuBarViewModel menu)
        {
            try
            {
                // Must run before the XML loop, since every shortcut lookup depends on the index
                // it fills.
                AddMenuItemToDic(menu.Header);
                XElement commadsShortcuts = XElement.Parse(Resources.CommandsShortcuts);
                Groups = new ObservableCollection<ShortcutGroupVm>();
                foreach (XElement groupXml in commadsShortcuts.Elements())
                {
                    // A missing IsSingleColumn attribute casts to null and becomes false; a
                    // missing GroupName attribute makes Value throw.
                    ShortcutGroupVm shortcutGroup = new ShortcutGroupVm
                    {
                        GroupNameKey = groupXml.Attribute("GroupName").Value.ToString(),
                        IsSingleColumn = (bool?)groupXml.Attribute("IsSingleColumn") ?? false
                    };
                    shortcutGroup.Shortcuts = new ObservableCollection<ShortcutVm>();
                    foreach (XElement expandedXml in groupXml.Elements())
                    {
                        List<string> cmdPath;
                        string parent = (string)expandedXml.Attribute("ParentKey");
                        string shortcutName = (string)expandedXml.Attribute("ShortcutName");

                        // Without ParentKey the path is the group name then the shortcut name;
                        // with ParentKey "A, B" and ShortcutName "C" it becomes ["A", "B", "C"],
                        // each part trimmed.
                        if (string.IsNullOrWhiteSpace(parent))
                            cmdPath = new List<string>() {shortcutGroup.GroupNameKey, shortcutName};
                        else
                        {
                            cmdPath = parent.Split(',').Select(e => e.Trim()).ToList();
                            cmdPath.Add(shortcutName);
                        }

                        // When no menu item has this path, menuItemViemModel is null, and reading
                        // its CommandBase below throws, which ends the whole build through the
                        // catch block.
                        MenuItemsDictionary.TryGetValue(cmdPath, out var menuItemViemModel);
                        var shortcut = new ShortcutVm(menuItemViemModel)
                        {
                            TitleKey = cmdPath.Last()
                        };
                        shortcut.TitleToolTip = menuItemViemModel.CommandBase.TitleToolTip;
                        shortcutGroup.Shortcuts.Add(shortcut);
                    }

                    Groups.Add(shortcutGroup);
                }
            }
            catch (Exception e)
            {
                // Logged as fatal and rethrown with a bare throw, so the caller still sees the
                // original exception and stack trace.
                log.Fatal("Failed to build softkeys shortcuts", e);
                throw;
            }
        }

        /// <summary>
        /// Recursive walk: an item whose command has no XElement is not indexed, but its children
        /// still are. Assigning through the indexer means a repeated path replaces the earlier item
        /// instead of throwing.
        /// </summary>
        void AddMenuItemToDic(MenuItemViemModel menuItemViemModel)
        {
            if (menuItemViemModel == null) return;
            if (menuItemViemModel.CommandBase.XElement != null)
            {
                List<string> keysChain = menuItemViemModel.CommandBase.CommandsPath;
                this.MenuItemsDictionary[keysChain] = menuItemViemModel;
            }

            foreach (var item in menuItemViemModel.Items) AddMenuItemToDic(item);
        }

        public bool IsVisible
        {
            get => _IsVisible;
            set
            {
                _IsVisible = value;
                RaisePropertyChanged(nameof(IsVisible));
            }
        }
        /// <summary>
        /// Keys are List&lt;string&gt; instances built fresh at lookup time; by default lists
        /// compare by reference, so lookups depend on the ListEqualityComparer passed here.
        /// </summary>
        public Dictionary<List<string>, MenuItemViemModel> MenuItemsDictionary { get; private set; } = new Dictionary<List<string>, MenuItemViemModel>(new Commands.Shortcuts.ListEqualityComparer());

        #endregion
    }
}
