/*
 * Clickable item with a required primary line and an optional second line. A click runs the
 * supplied action through a command.
 */
using System;
using System.Windows.Input;
using ViewLibrary.ViewModel;

namespace TalriZo.Views.Common.Cards
{
  public class ClickableTwoLineCardItemVM
  {
    /// <summary>
    /// Supplies an empty secondary text, so callers need not pass one.
    /// </summary>
    public ClickableTwoLineCardItemVM(string primaryText, Action onClick)
      : this(
        primaryText,
        string.Empty,
        onClick)
    {
    }

    public ClickableTwoLineCardItemVM(
      string primaryText,
      string secondaryText,
      Action onClick)
    {
      if (string.IsNullOrWhiteSpace(primaryText))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(primaryText));
      }

      if (onClick == null)
      {
        throw new ArgumentNullException(nameof(onClick));
      }

      PrimaryText = primaryText;
      // Unlike the primary text, this is not validated, so it may be empty or null.
      SecondaryText = secondaryText;
      // The command parameter is discarded, and each execution simply invokes the action.
      OnClickCommand = new DelegateCommand(_ => onClick());
    }

    public string PrimaryText { get; }
    public string SecondaryText { get; }
    public ICommand OnClickCommand { get; }
  }
}
