/*
 * Loads the XAML for this view and holds no other logic.
 */
namespace TalriZo.Views.Common.Cards
{
    public partial class TwoLineCardItemView
    {
        public TwoLineCardItemView()
        {
            InitializeComponent();
        }
    }
}
