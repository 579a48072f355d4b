/*
 * Immutable card model: a required non-blank title plus a non-null, possibly empty, list of
 * arbitrary item view models.
 */
using System;
using System.Collections.Generic;

namespace TalriZo.Views.Common.Cards
{
  public class CardVM
  {
    public CardVM(string title, IReadOnlyCollection<object> cardItems)
    {
      if (string.IsNullOrWhiteSpace(title))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(title));
      }

      Title = title;
      CardItems = cardItems ?? throw new ArgumentNullException(nameof(cardItems));
    }

    public string Title { get; }
    public IReadOnlyCollection<object> CardItems { get; }
  }
}
