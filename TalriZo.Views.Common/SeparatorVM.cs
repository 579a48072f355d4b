/*
 * Marker for a separator item, shared as one instance.
 */
namespace TalriZo.Views.Common
{
  public class SeparatorVM
  {
    public static readonly SeparatorVM Instance = new SeparatorVM();
  }
}
