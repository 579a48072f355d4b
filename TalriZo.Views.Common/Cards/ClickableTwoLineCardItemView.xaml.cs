/*
 * Code-behind that only loads this card item's XAML layout.
 */
namespace TalriZo.Views.Common.Cards
{
    public partial class ClickableTwoLineCardItemView
    {
        public ClickableTwoLineCardItemView()
        {
            InitializeComponent();
        }
    }
}
