/*
 * Outcome of a two-button dialog: positive or negative.
 */
namespace TalriZo.Views.Common
{
  public enum DialogResult
  {
    Positive,
    Negative
  }
}
