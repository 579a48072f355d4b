/*
 * Code-behind for the links view, which only loads its XAML.
 */
using System.Windows.Controls;

namespace TalriZo.Views.Links
{
    public partial class LinksView : UserControl
    {
        public LinksView()
        {
            InitializeComponent();
        }
    }
}
