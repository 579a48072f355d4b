/*
 * Pairs arbitrary item content with its horizontal alignment. The content is not checked and may
 * be null.
 */
using System.Windows;

namespace TalriZo.Views.Common.Cards
{
  public class HorizontalCardItemVM
  {
    public HorizontalCardItemVM(HorizontalAlignment horizontalAlignment, object content)
    {
      HorizontalAlignment = horizontalAlignment;
      Content = content;
    }

    public HorizontalAlignment HorizontalAlignment { get; }
    public object Content { get; }
  }
}
