/*
 * Code-behind for the firewall page view; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace TalriZo.Views.Network.Firewall
{
    public partial class ApplicationFirewallPageView : UserControl
    {
        public ApplicationFirewallPageView()
        {
            InitializeComponent();
        }
    }
}
