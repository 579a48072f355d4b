/*
 * View model for a clickable text button on a card, with an optional right-hand icon. The icon's
 * presence drives its visibility.
 */
using System;
using ViewLibrary.ViewModel;

namespace TalriZo.Views.Common.Cards
{
  public class ButtonCardItemVM
  {
    public ButtonCardItemVM(
      string text,
      Action onClick,
      MaterialDesignThemes.Wpf.PackIconKind? rightIcon = null)
    {
      if (string.IsNullOrWhiteSpace(text))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(text));
      }

      if (onClick == null)
      {
        throw new ArgumentNullException(nameof(onClick));
      }

      Text = text;
      RightIcon = rightIcon;
      // The lambda ignores the command parameter and calls the stored action on every execution.
      OnClickCommand = new DelegateCommand(_ => onClick());
    }

    public string Text { get; }
    public MaterialDesignThemes.Wpf.PackIconKind? RightIcon { get; }
    public System.Windows.Input.ICommand OnClickCommand { get; }

    /// <summary>
    /// Collapsed rather than Hidden, so a button without an icon reserves no space for it.
    /// </summary>
    public System.Windows.Visibility IconVisibility
    {
      get
      {
        if (RightIcon.HasValue)
        {
          return System.Windows.Visibility.Visible;
        }

        return System.Windows.Visibility.Collapsed;
      }
    }
  }
}
