/*
 * Code-behind for the current-rules part; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace TalriZo.Views.Network.Firewall.Parts
{
    public partial class CurrentRules : UserControl
    {
        public CurrentRules()
        {
            InitializeComponent();
        }
    }
}
