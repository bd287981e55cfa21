using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace VnaApplication.Skins
{
    /// <summary>
    /// Attached properties that hold a separate image for each button state, for use from XAML
    /// styles and templates.
    /// </summary>
    public static class ButtonBitmaps
    {
        /// <summary>
        /// Bitmap source for defaulted button.
        /// </summary>
        public static readonly DependencyProperty DefaultedProperty =
            DependencyProperty.RegisterAttached("Defaulted", typeof(ImageSource), typeof(ButtonBitmaps), new FrameworkPropertyMetadata());

        /// <summary>
        /// Get the bitmap source for defaulted button.
        /// </summary>
        public static ImageSource GetDefaulted(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(DefaultedProperty);
        }

        /// <summary>
        /// Set the bitmap source for defaulted button.
        /// </summary>
        public static void SetDefaulted(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(DefaultedProperty, value);
        }

        /// <summary>
        /// Bitmap source for mouse-over button.
        /// </summary>
        public static readonly DependencyProperty MouseOverProperty =
            DependencyProperty.RegisterAttached("MouseOver", typeof(ImageSource), typeof(ButtonBitmaps), new FrameworkPropertyMetadata());

        /// <summary>
        /// Get the bitmap source for mouse-over button.
        /// </summary>
        public static ImageSource GetMouseOver(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(MouseOverProperty);
        }

        /// <summary>
        /// Set the bitmap source for mouse-over button.
        /// </summary>
        public static void SetMouseOver(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(MouseOverProperty, value);
        }

        /// <summary>
        /// Pressed button property.
        /// </summary>
        public static readonly DependencyProperty PressedProperty =
            DependencyProperty.RegisterAttached("Pressed", typeof(ImageSource), typeof(ButtonBitmaps), new FrameworkPropertyMetadata());

        /// <summary>
        /// Returns the pressed bitmap source for the specified dependency object.
        /// </summary>
        public static ImageSource GetPressed(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(PressedProperty);
        }

        /// <summary>
        /// Sets the pressed bitmap source for the specified dependency object.
        /// </summary>
        public static void SetPressed(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(PressedProperty, value);
        }

        /// <summary>
        /// Bitmap source for disabled button.
        /// </summary>
        public static readonly DependencyProperty DisabledProperty =
            DependencyProperty.RegisterAttached("Disabled", typeof(ImageSource), typeof(ButtonBitmaps), new FrameworkPropertyMetadata());

        /// <summary>
        /// Get the bitmap source for disabled button.
        /// </summary>
        public static ImageSource GetDisabled(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(DisabledProperty);
        }

        /// <summary>
        /// Set the bitmap source for disabled button.
        /// </summary>
        public static void SetDisabled(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(DisabledProperty, value);
        }
    }
}
