/*
 * Code-behind limited to loading the page's XAML layout.
 */
namespace TalriZo.Views.Sources
{
    public partial class SourceSelectionPageView
    {
        public SourceSelectionPageView()
        {
            InitializeComponent();
        }
    }
}
