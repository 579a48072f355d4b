/*
 * Only loads the markup defined for this view.
 */
namespace TalriZo.Views.Links
{
    public partial class LinkView
    {
        public LinkView()
        {
            InitializeComponent();
        }
    }
}
