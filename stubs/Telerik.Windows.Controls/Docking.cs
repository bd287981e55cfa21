// Stand-in for the outside library Telerik UI for WPF (not served here): the docking subset the
// main window uses (RadDocking with a DocumentHost of RadSplitContainer / RadPaneGroup / RadPane,
// ActivePane, ActivePaneChanged, SaveLayout / LoadLayout, the SerializationTag attached property).
// Plain WPF panels: no drag-docking, no floating windows, no tab strip.
//
// Layout XML read by LoadLayout and written by SaveLayout (this stand-in's own plain format):
//   <RadDocking>
//     <RadSplitContainer Orientation="Vertical">            (Horizontal: side by side, the default;
//       <RadSplitContainer Orientation="Horizontal" Weight="1">          Vertical: one above the other)
//         <RadPaneGroup Weight="2">                        (Weight: share of the parent's length, default 1)
//           <RadPane SerializationTag="w0" />
//         </RadPaneGroup>
//         <RadPaneGroup SelectedIndex="0">                 (the pane shown when a group holds several)
//           <RadPane SerializationTag="w1" />
//         </RadPaneGroup>
//       </RadSplitContainer>
//     </RadSplitContainer>
//   </RadDocking>
// The one child of <RadDocking> becomes the DocumentHost (a RadSplitContainer or a RadPaneGroup).
// Panes are matched by SerializationTag; a pane the layout does not name is taken out of view and
// kept (its DataContext and other values stay), so a later layout can place it again. A tag that
// names no known pane is skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml.Linq;
using Telerik.Windows.Controls.Docking;

namespace Telerik.Windows.Controls
{
    /// <summary>Docking host: shows its DocumentHost and keeps track of the active pane.</summary>
    public class RadDocking : ContentControl
    {
        private readonly List<RadPane> _knownPanes = new List<RadPane>();

        public static readonly DependencyProperty SerializationTagProperty = DependencyProperty.RegisterAttached(
            "SerializationTag", typeof(string), typeof(RadDocking), new PropertyMetadata(null));

        public static string GetSerializationTag(DependencyObject element) => (string)element.GetValue(SerializationTagProperty);

        public static void SetSerializationTag(DependencyObject element, string value) => element.SetValue(SerializationTagProperty, value);

        public static readonly DependencyProperty ActivePaneProperty = DependencyProperty.Register(
            "ActivePane", typeof(RadPane), typeof(RadDocking),
            new PropertyMetadata(null, (o, e) => ((RadDocking)o).OnActivePaneChanged((RadPane)e.OldValue, (RadPane)e.NewValue)));

        public RadPane ActivePane
        {
            get => (RadPane)GetValue(ActivePaneProperty);
            set => SetValue(ActivePaneProperty, value);
        }

        public event EventHandler<ActivePangeChangedEventArgs> ActivePaneChanged;

        /// <summary>Raised when the user has finished rearranging the panes by hand; this stand-in has no pane
        /// dragging, so it never raises it.</summary>
        public event EventHandler LayoutChangeEnded;

        /// <summary>The document area: a RadSplitContainer or a RadPaneGroup. Shown as the content.</summary>
        public object DocumentHost
        {
            get => Content;
            set => Content = value;
        }

        private void OnActivePaneChanged(RadPane oldPane, RadPane newPane)
        {
            if (newPane?.Group != null)
                newPane.Group.SelectedPane = newPane;
            ActivePaneChanged?.Invoke(this, new ActivePangeChangedEventArgs(oldPane, newPane));
        }

        /// <summary>A press anywhere inside a pane makes that pane the active one.</summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            for (var element = e.OriginalSource as DependencyObject; element != null && element != this; element = ParentOf(element))
            {
                if (element is RadPane pane)
                {
                    ActivePane = pane;
                    break;
                }
            }
        }

        private static DependencyObject ParentOf(DependencyObject element)
        {
            var parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            return parent ?? LogicalTreeHelper.GetParent(element);
        }

        public void SaveLayout(Stream destination)
        {
            var root = new XElement("RadDocking");
            var host = SaveElement(DocumentHost);
            if (host != null)
                root.Add(host);
            new XDocument(root).Save(destination);
        }

        public void LoadLayout(Stream source)
        {
            var root = XDocument.Load(source).Root;
            if (root == null)
                throw new InvalidDataException("The layout has no root element.");

            // Every pane of the current arrangement is remembered and taken out of its group, so
            // the new arrangement can place it.
            TakeOutPanes(DocumentHost);

            var hostElement = root.Elements().FirstOrDefault();
            DocumentHost = hostElement == null ? null : LoadElement(hostElement);
        }

        private void TakeOutPanes(object element)
        {
            switch (element)
            {
                case RadSplitContainer container:
                    foreach (var child in container.Children.Cast<object>().ToList())
                        TakeOutPanes(child);
                    container.Children.Clear();
                    break;
                case RadPaneGroup group:
                    foreach (var pane in group.Items.OfType<RadPane>())
                        if (!_knownPanes.Contains(pane))
                            _knownPanes.Add(pane);
                    group.Items.Clear();
                    break;
            }
        }

        private static XElement SaveElement(object element)
        {
            switch (element)
            {
                case RadSplitContainer container:
                    var containerElement = new XElement("RadSplitContainer",
                        new XAttribute("Orientation", container.Orientation.ToString()));
                    AddWeight(containerElement, container);
                    foreach (var child in container.Children)
                    {
                        var childElement = SaveElement(child);
                        if (childElement != null)
                            containerElement.Add(childElement);
                    }
                    return containerElement;
                case RadPaneGroup group:
                    var groupElement = new XElement("RadPaneGroup");
                    AddWeight(groupElement, group);
                    var panes = group.Items.OfType<RadPane>().ToList();
                    var selected = panes.IndexOf(group.SelectedPane);
                    if (selected > 0)
                        groupElement.Add(new XAttribute("SelectedIndex", selected));
                    foreach (var pane in panes)
                        groupElement.Add(new XElement("RadPane", new XAttribute("SerializationTag", GetSerializationTag(pane) ?? "")));
                    return groupElement;
                default:
                    return null;
            }
        }

        private static void AddWeight(XElement element, DependencyObject owner)
        {
            var weight = RadSplitContainer.GetWeight(owner);
            if (weight != 1.0)
                element.Add(new XAttribute("Weight", weight.ToString(CultureInfo.InvariantCulture)));
        }

        private UIElement LoadElement(XElement element)
        {
            UIElement result;
            switch (element.Name.LocalName)
            {
                case "RadSplitContainer":
                    var container = new RadSplitContainer();
                    var orientation = (string)element.Attribute("Orientation");
                    if (orientation != null)
                        container.Orientation = (Orientation)Enum.Parse(typeof(Orientation), orientation, true);
                    foreach (var child in element.Elements())
                    {
                        var childElement = LoadElement(child);
                        if (childElement != null)
                            container.Children.Add(childElement);
                    }
                    result = container;
                    break;
                case "RadPaneGroup":
                    var group = new RadPaneGroup();
                    foreach (var paneElement in element.Elements("RadPane"))
                    {
                        var tag = (string)paneElement.Attribute("SerializationTag");
                        var pane = _knownPanes.FirstOrDefault(p => GetSerializationTag(p) == tag);
                        if (pane != null && pane.Group == null)
                            group.Items.Add(pane);
                    }
                    var selected = (int?)element.Attribute("SelectedIndex") ?? 0;
                    if (selected >= 0 && selected < group.Items.Count)
                        group.SelectedPane = (RadPane)group.Items[selected];
                    result = group;
                    break;
                default:
                    throw new InvalidDataException("Unknown layout element <" + element.Name.LocalName + ">.");
            }

            var weight = (string)element.Attribute("Weight");
            if (weight != null)
                RadSplitContainer.SetWeight(result, double.Parse(weight, CultureInfo.InvariantCulture));
            return result;
        }
    }

    /// <summary>Lays its children (RadSplitContainer / RadPaneGroup) out in a row or a column,
    /// each taking the share of the length its Weight gives.</summary>
    public class RadSplitContainer : Panel
    {
        public static readonly DependencyProperty OrientationProperty = DependencyProperty.Register(
            "Orientation", typeof(Orientation), typeof(RadSplitContainer),
            new FrameworkPropertyMetadata(Orientation.Horizontal, FrameworkPropertyMetadataOptions.AffectsMeasure));

        public Orientation Orientation
        {
            get => (Orientation)GetValue(OrientationProperty);
            set => SetValue(OrientationProperty, value);
        }

        /// <summary>Share of the parent container's length (default 1).</summary>
        public static readonly DependencyProperty WeightProperty = DependencyProperty.RegisterAttached(
            "Weight", typeof(double), typeof(RadSplitContainer),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsParentMeasure));

        public static double GetWeight(DependencyObject element) => (double)element.GetValue(WeightProperty);

        public static void SetWeight(DependencyObject element, double value) => element.SetValue(WeightProperty, value);

        private IEnumerable<(UIElement Child, Rect Slot)> Slots(Size size)
        {
            var shown = InternalChildren.Cast<UIElement>().Where(c => c.Visibility != Visibility.Collapsed).ToList();
            var total = shown.Sum(c => GetWeight(c));
            var horizontal = Orientation == Orientation.Horizontal;
            var length = horizontal ? size.Width : size.Height;
            double offset = 0;
            foreach (var child in shown)
            {
                var share = total > 0 && !double.IsInfinity(length) ? length * GetWeight(child) / total : length;
                yield return (child, horizontal ? new Rect(offset, 0, share, size.Height) : new Rect(0, offset, size.Width, share));
                if (!double.IsInfinity(share))
                    offset += share;
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            double along = 0, across = 0;
            var horizontal = Orientation == Orientation.Horizontal;
            foreach (var (child, slot) in Slots(availableSize))
            {
                child.Measure(slot.Size);
                along += horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
                across = Math.Max(across, horizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
            }
            return horizontal ? new Size(along, across) : new Size(across, along);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (var (child, slot) in Slots(finalSize))
                child.Arrange(slot);
            return finalSize;
        }
    }

    /// <summary>Holds panes; shows the selected one (a group of one pane shows that pane).</summary>
    public class RadPaneGroup : ItemsControl
    {
        private static readonly ItemsPanelTemplate OverlayPanel = new ItemsPanelTemplate(new FrameworkElementFactory(typeof(Grid)));

        private readonly List<RadPane> _panes = new List<RadPane>();
        private RadPane _selectedPane;

        public RadPaneGroup()
        {
            // Panes lie on top of each other; only the selected one is visible.
            ItemsPanel = OverlayPanel;
        }

        public RadPane SelectedPane
        {
            get => _selectedPane;
            set
            {
                _selectedPane = value;
                UpdatePaneVisibility();
            }
        }

        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            foreach (var pane in _panes)
                if (pane.Group == this)
                    pane.Group = null;
            _panes.Clear();
            _panes.AddRange(Items.OfType<RadPane>());
            foreach (var pane in _panes)
                pane.Group = this;
            if (_selectedPane == null || !Items.Contains(_selectedPane))
                _selectedPane = Items.OfType<RadPane>().FirstOrDefault();
            UpdatePaneVisibility();
        }

        private void UpdatePaneVisibility()
        {
            foreach (var pane in Items.OfType<RadPane>())
                pane.Visibility = pane == _selectedPane ? Visibility.Visible : Visibility.Collapsed;
        }
    }

    /// <summary>One docked pane; its Content is what it shows.</summary>
    public class RadPane : ContentControl
    {
        public bool CanUserClose { get; set; } = true;

        /// <summary>The group that holds the pane; null while the layout does not place it.</summary>
        internal RadPaneGroup Group { get; set; }
    }
}

namespace Telerik.Windows.Controls.Docking
{
    /// <summary>Arguments of RadDocking.ActivePaneChanged (the type name is spelled as the callers spell it).</summary>
    public class ActivePangeChangedEventArgs : EventArgs
    {
        public ActivePangeChangedEventArgs(RadPane oldPane, RadPane newPane)
        {
            OldPane = oldPane;
            NewPane = newPane;
        }

        public RadPane OldPane { get; }
        public RadPane NewPane { get; }
    }
}
