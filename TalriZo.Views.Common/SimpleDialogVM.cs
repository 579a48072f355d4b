/*
 * Immutable dialog text: a title, a body and one or two action labels. Every string must be
 * non-null, but empty strings are accepted. The negative button shows only when its label is
 * non-empty, so the three-argument constructor yields a single-button dialog.
 */
using System;

namespace TalriZo.Views.Common
{
  public class SimpleDialogVM
  {
    public SimpleDialogVM(string title, string text, string positiveActionText)
      : this(title, text, positiveActionText, "")
    {
    }

    public SimpleDialogVM(
      string title,
      string text,
      string positiveActionText,
      string negativeActionText)
    {
      Title = title ?? throw new ArgumentNullException(nameof(title));
      Text = text ?? throw new ArgumentNullException(nameof(text));
      PositiveActionText = positiveActionText ?? throw new ArgumentNullException(nameof(positiveActionText));
      NegativeActionText = negativeActionText ?? throw new ArgumentNullException(nameof(negativeActionText));
    }

    public string Title { get; }
    public string Text { get; }
    public string PositiveActionText { get; }
    public string NegativeActionText { get; }
    /// <summary>
    /// IsNullOrEmpty, not IsNullOrWhiteSpace, so a label of only spaces still shows the button.
    /// </summary>
    public bool ShowNegativeAction => !string.IsNullOrEmpty(NegativeActionText);
  }
}
