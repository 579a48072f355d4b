/*
 * Single-line card item whose one text is required to be non-blank.
 */
using System;

namespace TalriZo.Views.Common.Cards
{
  public class OneLineCardItemVM
  {
    public OneLineCardItemVM(string primaryText)
    {
      if (string.IsNullOrWhiteSpace(primaryText))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(primaryText));
      }

      PrimaryText = primaryText;
    }

    public string PrimaryText { get; }
  }
}
