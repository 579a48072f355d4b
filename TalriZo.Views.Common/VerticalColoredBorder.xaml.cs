/*
 * Code-behind for a colored vertical border. It exposes two dependency properties, the brush and
 * an offset margin, so markup can style and bind them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace TalriZo.Views.Common
{
  /// <summary>
  /// Interaction logic for VerticalColoredBorder.xaml
  /// </summary>
  public partial class VerticalColoredBorder
  {
    public VerticalColoredBorder()
    {
      InitializeComponent();
    }

    /// <summary>
    /// The registered name must match the CLR property for XAML and binding to resolve it. The
    /// default null leaves the border uncolored.
    /// </summary>
    public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
      "Color", typeof(SolidColorBrush), typeof(VerticalColoredBorder), new PropertyMetadata(null));

    public static readonly DependencyProperty MarginOffsetProperty = DependencyProperty.Register(
      "MarginOffset", typeof(Thickness), typeof(VerticalColoredBorder),
      new PropertyMetadata(new Thickness(-20, 0, 0, 0)));

    public SolidColorBrush Color
    {
      // Property accessors only wrap GetValue and SetValue, because bindings bypass them and go to
      // the dependency property directly.
      get => (SolidColorBrush)GetValue(ColorProperty);
      set => SetValue(ColorProperty, value);
    }

    public Thickness MarginOffset
    {
      get => (Thickness)GetValue(MarginOffsetProperty);
      set => SetValue(MarginOffsetProperty, value);
    }
  }
}
