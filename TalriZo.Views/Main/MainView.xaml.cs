/*
 * Code-behind that does nothing but load its XAML.
 */
namespace TalriZo.Views.Main
{
    public partial class MainView
    {
        public MainView()
        {
            InitializeComponent();
        }
    }
}
