/*
 * Supplies a brush in either a base color or its inverse, chosen by the display color scheme held
 * in application state. The constructor computes both colors once, applies the current scheme, and
 * then listens for changes to that state item. Each change replaces the brush and raises change
 * notifications for both the brush and the color read from it.
 */
using System;
using GalaSoft.MvvmLight;
using System.Windows.Media;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel
{
    public class InversionColorViewModel : ViewModelBase, IBrashHolder
    {
        private const byte MAX_RGB_VALUE = 255;

        public Color BaseMediaColor
        {
            get; private set;
        }

        public Color InvertMediaColor
        {
            get; private set;
        }

        private SolidColorBrush _Brush = new SolidColorBrush(Colors.Gray);

        public InversionColorViewModel(System.Drawing.Color baseColor)
        {
            BaseMediaColor = Color.FromArgb(baseColor.A, baseColor.R, baseColor.G, baseColor.B);
            // Each RGB channel becomes 255 minus its value and alpha is kept; for example R=200,
            // G=0, B=128 becomes R=55, G=255, B=127.
            InvertMediaColor = Color.FromArgb(baseColor.A,
                (byte)(MAX_RGB_VALUE - baseColor.R), (byte)(MAX_RGB_VALUE - baseColor.G), (byte)(MAX_RGB_VALUE - baseColor.B));

            DisplayColorSchemeChanged((DISPLAY_COLOR_SCHEME)ViewModelLocator.Instance.State.GetItem("state.DisplayColorScheme"));

            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.DisplayColorScheme"), e =>
            {
                DisplayColorSchemeChanged((DISPLAY_COLOR_SCHEME)e.Value);
            });
        }
        
      

        private void DisplayColorSchemeChanged(DISPLAY_COLOR_SCHEME type)
        {
            switch (type)
            {
                case DISPLAY_COLOR_SCHEME.NORMal:
                    Brush = new SolidColorBrush(BaseMediaColor);
                    break;

                case DISPLAY_COLOR_SCHEME.INVert:
                    Brush = new SolidColorBrush(InvertMediaColor);
                    break;

                default:
                    // Schemes other than NORMal and INVert throw, including values that arrive
                    // through the update message.
                    throw new NotSupportedException(string.Format("This Color Scheme {0}, Not supported", type));
            }
        }

        public SolidColorBrush Brush
        {
            get
            {
                return _Brush;
            }

            private set
            {
                _Brush = value;
                RaisePropertyChanged(() => Brush);
                // MediaColor is read from Brush, so it must be announced whenever the brush
                // changes.
                RaisePropertyChanged(() => MediaColor);
            }
        }

        public Color MediaColor
        {
            get
            {
                return Brush.Color;
            }
        }
    }
}
