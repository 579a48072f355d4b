/*
 * Loads this view's XAML layout and contains no other logic.
 */
namespace TalriZo.Views.Main
{
    public partial class StatusView
    {
        public StatusView()
        {
            InitializeComponent();
        }
    }
}
