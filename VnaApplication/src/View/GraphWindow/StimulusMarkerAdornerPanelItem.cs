/*
 * Positions a stimulus marker on a StimulusMarkersPanel: the triangle head is the panel's top
 * point for the marker's XValue, found by XDataToTopPoint. The adorner redraws whenever the
 * background of the panel's main grid changes, through a value-changed descriptor hooked in the
 * constructor and removed in Dispose(true).
 */
using log4net;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace VnaApplication.View.GraphWindow
{
    public class StimulusMarkerAdornerPanelItem :StimulusMarkerAdornerBase, IDisposable
    {
        #region Fields
        private DependencyPropertyDescriptor panelBackgroundColorDescriptor = null;

        /// <summary>
        /// Stored so Dispose passes RemoveValueChanged the same delegate instance that was added.
        /// </summary>
        private EventHandler invalidateVisualEventHandler; 
	    #endregion Fields 

        #region Constructors
        public StimulusMarkerAdornerPanelItem(StimulusMarkersPanel adornedElement)
            : base(adornedElement)
        {
            MarkersPanel = (StimulusMarkersPanel)adornedElement;

            invalidateVisualEventHandler = (o, e) => InvalidateVisual();
            // Listens to Panel.Background on PanelMainGrid, so the marker is redrawn after the
            // grid's background changes.
            panelBackgroundColorDescriptor = DependencyPropertyDescriptor.FromProperty(Panel.BackgroundProperty, typeof(Grid));
            panelBackgroundColorDescriptor?.AddValueChanged(MarkersPanel.PanelMainGrid, invalidateVisualEventHandler);
        }
	    #endregion Constructors


        #region Properties

        public StimulusMarkersPanel MarkersPanel { get; private set; }
        
	    #endregion properties 

        #region Methods

        /// <summary>
        /// The head point depends only on XValue and the panel's mapping; the drawing context,
        /// brushes and pen are not used here.
        /// </summary>
        protected override Point OnCalculateTriangleHead(DrawingContext drawingContext, SolidColorBrush renderBrush, SolidColorBrush emptyRenderBrush, Pen renderPen)
        {
            return MarkersPanel.XDataToTopPoint(XValue);
        }

        public override void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            { 
                // Unhooking touches the panel's grid, which only the UI thread may do, so it runs
                // on the Dispose path and not on the finalizer thread. The descriptor is nulled
                // afterwards, so a repeated Dispose reaches no handler.
                panelBackgroundColorDescriptor?.RemoveValueChanged(MarkersPanel.PanelMainGrid, invalidateVisualEventHandler);
                panelBackgroundColorDescriptor = null;
            }
        }
        /// <summary>
        /// Dispose(false) does nothing, because the handler is removed only when disposing is true.
        /// </summary>
        ~StimulusMarkerAdornerPanelItem()
        {
            Dispose(false);
        }
	    #endregion Methods 
    }
}
