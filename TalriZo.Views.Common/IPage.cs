/*
 * Anything that can be navigated to, identified by its name.
 */
namespace TalriZo.Views.Common
{
  public interface IPage
  {
    string PageName { get; }
  }
}
