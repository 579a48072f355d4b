/*
 * Card like CardVM with a title and items, plus a required callback that runs whenever the card is
 * dismissed.
 */
using System;
using System.Collections.Generic;

namespace TalriZo.Views.Common.Cards
{
  public class DismissibleCardVM
  {
    private readonly Action _onDismissCallback;

    public DismissibleCardVM(
      string title,
      IReadOnlyCollection<object> cardItems,
      Action onDismissCallback)
    {
      if (string.IsNullOrWhiteSpace(title))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(title));
      }

      Title = title;
      CardItems = cardItems ?? throw new ArgumentNullException(nameof(cardItems));
      _onDismissCallback = onDismissCallback ?? throw new ArgumentNullException(nameof(onDismissCallback));
    }

    public string Title { get; }
    public IReadOnlyCollection<object> CardItems { get; }

    /// <summary>
    /// Calls the callback once per call, with no guard against repeated dismissals.
    /// </summary>
    public void OnDismiss()
    {
      _onDismissCallback();
    }
  }
}
