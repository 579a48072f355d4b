/*
 * Code-behind for the update card view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace TalriZo.Views.Updates
{
    public partial class UpdateCardView : UserControl
    {
        public UpdateCardView()
        {
            InitializeComponent();
        }
    }
}
