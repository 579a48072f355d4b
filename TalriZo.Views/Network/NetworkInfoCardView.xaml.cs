/*
 * Code-behind that only loads the network card's XAML.
 */
namespace TalriZo.Views.Network
{
    public partial class NetworkInfoCardView
    {
        public NetworkInfoCardView()
        {
            InitializeComponent();
        }
    }
}
