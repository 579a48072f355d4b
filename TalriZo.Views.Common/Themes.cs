/*
 * Switches the app theme between dark and light, setting body color to contrast.
 */
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace TalriZo.Views.Common
{
  public static class Themes
  {
    public static void SetDarkLightMode(bool isDark)
    {
      var paletteHelper = new PaletteHelper();
      var theme = paletteHelper.GetTheme();

      theme.SetBaseTheme(isDark ? Theme.Dark : Theme.Light);
      // White body text for dark, black for light.
      theme.Body = isDark ? Color.FromRgb(255, 255, 255) : Color.FromRgb(0, 0, 0);
      paletteHelper.SetTheme(theme);
    }
  }
}
