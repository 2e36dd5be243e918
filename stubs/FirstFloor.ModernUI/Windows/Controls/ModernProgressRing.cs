// Stand-in for FirstFloor ModernUI: ModernProgressRing, written from the project's callers; a
// control that shows a turning ring in the accent colour while IsActive is true.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using FirstFloor.ModernUI.Presentation;

namespace FirstFloor.ModernUI.Windows.Controls
{
    /// <summary>
    /// A busy ring: an arc of a circle turning once a second while IsActive is true, hidden (and
    /// not catching the mouse) while it is false. The ring fills the control's size up to 80 pixels
    /// and is centred in it.
    /// </summary>
    public class ModernProgressRing : Control
    {
        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            nameof(IsActive), typeof(bool), typeof(ModernProgressRing),
            new FrameworkPropertyMetadata(false, (d, e) => ((ModernProgressRing)d).UpdateRing()));

        private const string RingName = "Ring";

        private static readonly ControlTemplate RingTemplate = CreateTemplate();

        private Ellipse ring;

        public ModernProgressRing()
        {
            Template = RingTemplate;
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            ring = GetTemplateChild(RingName) as Ellipse;
            if (ring != null)
            {
                ring.Stroke = new SolidColorBrush(AppearanceManager.Current.AccentColor);
                ring.RenderTransformOrigin = new Point(0.5, 0.5);
                ring.RenderTransform = new RotateTransform();
            }

            UpdateRing();
        }

        private void UpdateRing()
        {
            if (ring == null)
            {
                return;
            }

            var rotation = (RotateTransform)ring.RenderTransform;
            if (IsActive)
            {
                ring.Visibility = Visibility.Visible;
                var turn = new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1))
                {
                    RepeatBehavior = RepeatBehavior.Forever
                };
                rotation.BeginAnimation(RotateTransform.AngleProperty, turn);
            }
            else
            {
                ring.Visibility = Visibility.Hidden;
                rotation.BeginAnimation(RotateTransform.AngleProperty, null);
            }
        }

        private static ControlTemplate CreateTemplate()
        {
            // One dash a little longer than a third of an 80-pixel ring, then a gap longer than
            // the rest of the circle, so a single arc shows.
            var ellipse = new FrameworkElementFactory(typeof(Ellipse), RingName);
            ellipse.SetValue(Shape.StrokeThicknessProperty, 4.0);
            ellipse.SetValue(Shape.StrokeDashArrayProperty, new DoubleCollection { 24, 100 });
            ellipse.SetValue(Shape.StrokeDashCapProperty, PenLineCap.Round);
            ellipse.SetValue(UIElement.VisibilityProperty, Visibility.Hidden);
            ellipse.SetValue(FrameworkElement.MaxWidthProperty, 80.0);
            ellipse.SetValue(FrameworkElement.MaxHeightProperty, 80.0);

            var grid = new FrameworkElementFactory(typeof(Grid));
            grid.AppendChild(ellipse);

            return new ControlTemplate(typeof(ModernProgressRing)) { VisualTree = grid };
        }
    }
}
