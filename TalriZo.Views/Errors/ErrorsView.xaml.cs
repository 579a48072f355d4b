/*
 * Code-behind with no logic beyond loading the view's XAML.
 */
namespace TalriZo.Views.Errors
{
    public partial class ErrorsView
    {
        public ErrorsView()
        {
            InitializeComponent();
        }
    }
}
