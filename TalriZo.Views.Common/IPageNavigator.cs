/*
 * Moves between pages by type, or back to the previous one.
 */
namespace TalriZo.Views.Common
{
  public interface IPageNavigator
  {
    void NavigateTo<T>() where T : class, IPage;
    void GoBack();
  }
}
