/*
 * Only loads this view's XAML, with no other logic.
 */
namespace TalriZo.Views.Sources
{
    public partial class SourceCardView
    {
        public SourceCardView()
        {
            InitializeComponent();
        }
    }
}
