/*
 * Code-behind that only loads the card's markup.
 */
using System.Windows;
using System.Windows.Controls;
using Caliburn.Micro;

namespace TalriZo.Views.Common.Cards
{
  public partial class CardView
  {
    public CardView()
    {
      InitializeComponent();
    }
  }
}
