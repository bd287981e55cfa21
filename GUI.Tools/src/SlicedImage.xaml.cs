/*
 * Draws one image as a nine-slice grid. The same source is assigned to nine named elements, and
 * each is cropped by its own viewbox to one region. The outer grid rows and columns take their
 * fixed sizes from Slices. A change to either Source or Slices goes through a dependency-property
 * callback, and both paths end in SetViewboxes, so the two can be set in either order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GUI.Tools
{
    /// <summary>
    /// Interaction logic for SlicedImage.xaml
    /// </summary>
    public partial class SlicedImage : UserControl
    {
        public static readonly DependencyProperty SlicesProperty =
            DependencyProperty.Register("Slices", typeof(Thickness), typeof(SlicedImage),
                new FrameworkPropertyMetadata(default(Thickness), OnSlicesChanged));

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(SlicedImage),
                new FrameworkPropertyMetadata(null, OnSourceChanged));

        public SlicedImage()
        {
            InitializeComponent();
        }

        public Thickness Slices
        {
            get { return (Thickness)GetValue(SlicesProperty); }
            set { SetValue(SlicesProperty, value); }
        }

        private static void OnSlicesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SlicedImage w = d as SlicedImage;
            if (w != null)
            {
                w.SetViewboxes((Thickness)e.NewValue);
            }
        }

        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SlicedImage w = d as SlicedImage;
            if (w != null)
            {
                w.SetImageSource(e.NewValue as ImageSource);
            }
        }


        private void SetImageSource(ImageSource imageSource)
        {
            TopLeft.ImageSource = imageSource;
            TopCenter.ImageSource = imageSource;
            TopRight.ImageSource = imageSource;
            CenterLeft.ImageSource = imageSource;
            CenterCenter.ImageSource = imageSource;
            CenterRight.ImageSource = imageSource;
            BottomLeft.ImageSource = imageSource;
            BottomCenter.ImageSource = imageSource;
            BottomRight.ImageSource = imageSource;

            // Reapplies the current Slices because SetViewboxes does nothing while Source is null.
            // Without this, slices set before the image would never take effect.
            SetViewboxes(Slices);
        }

        /// <summary>
        /// Worked example: a 100x60 image with Left 10, Top 5, Right 20, Bottom 15 gives middle
        /// (10,5,70,40), so middle.Right is 80 and middle.Bottom is 45. The right pieces then crop
        /// x 80 to 100, and the bottom pieces crop y 45 to 60.
        /// </summary>
        public void SetViewboxes(Thickness slices)
        {
            if (Source != null)
            {
                double imageHeight = Source.Height;
                double imageWidth = Source.Width;

                // If Left plus Right exceeds the image width, or Top plus Bottom exceeds its
                // height, the size is negative and Rect throws an ArgumentException.
                Rect middle = new Rect(slices.Left, slices.Top, imageWidth - slices.Left - slices.Right, imageHeight - slices.Top - slices.Bottom);

                // Only the edge columns and rows get sizes here, matching the pixel extents of the
                // corner crops. The middle row and column are left unchanged.
                ColumnLeft.Width = new GridLength(slices.Left);
                ColumnRight.Width = new GridLength(slices.Right);
                RowTop.Height = new GridLength(slices.Top);
                RowBottom.Height = new GridLength(slices.Bottom);

                TopLeft.Viewbox = new Rect(0, 0, slices.Left, slices.Top);
                TopCenter.Viewbox = new Rect(slices.Left, 0, middle.Width, slices.Top);
                TopRight.Viewbox = new Rect(middle.Right, 0, slices.Right, slices.Top);
                CenterLeft.Viewbox = new Rect(0, slices.Top, slices.Left, middle.Height);
                CenterCenter.Viewbox = middle;
                CenterRight.Viewbox = new Rect(middle.Right, middle.Top, slices.Right, middle.Height);
                BottomLeft.Viewbox = new Rect(0, middle.Bottom, slices.Left, slices.Bottom);
                // The bottom pieces start at middle.Bottom, so their y offset is Top plus the
                // middle height.
                BottomCenter.Viewbox = new Rect(middle.BottomLeft, new Size(middle.Width, slices.Bottom));
                BottomRight.Viewbox = new Rect(middle.BottomRight, new Size(slices.Right, slices.Bottom));
            }
        }
    }
}
