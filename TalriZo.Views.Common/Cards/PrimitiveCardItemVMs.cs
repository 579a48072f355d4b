/*
 * Small card item view models. Spacing and two-line text items are immutable. The switch item
 * tracks a checked state and reports each real change to a callback.
 */
using System;
using System.Windows;
using Caliburn.Micro;

namespace TalriZo.Views.Common.Cards
{
  public class SpaceCardItemVM
  {
    private readonly int _margin;

    public SpaceCardItemVM(int margin)
    {
      _margin = margin;
    }

    /// <summary>
    /// Builds a uniform Thickness: a margin of 8 gives 8 on all four sides.
    /// </summary>
    public Thickness Margin => new Thickness(_margin);
  }

  public class SwitchCardItemVM : PropertyChangedBase
  {
    private bool _isChecked;
    private readonly Action<bool> _onCheckedChange;

    public SwitchCardItemVM(string title, string subtitle, bool initialValue, Action<bool> onCheckedChange)
    {
      if (string.IsNullOrWhiteSpace(title))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(title));
      }

      Title = title;
      Subtitle = subtitle;
      // Sets the field directly, so the starting value does not trigger the callback.
      _isChecked = initialValue;
      _onCheckedChange = onCheckedChange ?? throw new ArgumentNullException(nameof(onCheckedChange));
    }

    public string Title { get; }
    public string Subtitle { get; }
    public bool HasSubtitle => !string.IsNullOrWhiteSpace(Subtitle);
    /// <summary>
    /// A subtitle needs a taller row, 72 against 56. A blank or whitespace subtitle counts as none.
    /// </summary>
    public int Height => HasSubtitle ? 72 : 56;

    public bool IsChecked
    {
      get => _isChecked;
      set
      {
        // Set returns true only when the value differs, so assigning the same value neither
        // notifies nor invokes the callback.
        if (Set(ref _isChecked, value))
        {
          _onCheckedChange(value);
        }
      }
    }

    public void ToggleIsChecked()
    {
      // Goes through the property so the toggle raises change notification and the callback.
      IsChecked = !_isChecked;
    }
  }

  /// <summary>
  /// Both lines are required here, in contrast to ClickableTwoLineCardItemVM, where the second may
  /// be empty.
  /// </summary>
  public class TwoLineCardItemVM
  {
    public TwoLineCardItemVM(string primaryText, string secondaryText)
    {
      if (string.IsNullOrWhiteSpace(primaryText))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(primaryText));
      }

      if (string.IsNullOrWhiteSpace(secondaryText))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(secondaryText));
      }

      PrimaryText = primaryText;
      SecondaryText = secondaryText;
    }

    public string PrimaryText { get; }
    public string SecondaryText { get; }
  }
}
