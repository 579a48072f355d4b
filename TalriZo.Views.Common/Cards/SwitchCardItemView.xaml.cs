using System.Windows;
using System.Windows.Controls;
using ViewLibrary.Converters;

namespace TalriZo.Views.Common.Cards
{
  /// <summary>
  /// Interaction logic for SwitchCardItemView.xaml
  /// </summary>
  public partial class SwitchCardItemView
  {
    /// <summary>
    /// The view is built entirely from its XAML.
    /// </summary>
    public SwitchCardItemView()
    {
      InitializeComponent();
    }
  }
}
