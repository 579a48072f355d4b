/*
 * Code-behind that only loads the settings view's XAML.
 */
namespace TalriZo.Views.Settings
{
    public partial class SettingsView
    {
        public SettingsView()
        {
            InitializeComponent();
        }
    }
}
