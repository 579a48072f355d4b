/*
 * Code-behind for the applying-rules part; its constructor loads the XAML.
 */
using System.Windows.Controls;

namespace TalriZo.Views.Network.Firewall.Parts
{
    public partial class ApplyingRules : UserControl
    {
        public ApplyingRules()
        {
            InitializeComponent();
        }
    }
}
