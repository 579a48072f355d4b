/*
 * Builds a fixed set of shared brushes from ARGB hex strings, created once when the class is first
 * used. Every field runs through a helper that checks each string and throws on bad input. A bad
 * string would therefore fail the class's static initialization, not a later lookup.
 */
using System;
using System.Windows.Media;

namespace TalriZo.Views.Common
{
  public static class BrandColors
  {
    public static readonly SolidColorBrush PrimaryBlue = CreateColor("#FF03A9F4");
    public static readonly SolidColorBrush PrimaryGray = CreateColor("#FF9E9E9E");
    public static readonly SolidColorBrush PrimaryGreen = CreateColor("#FF64DD17");
    public static readonly SolidColorBrush PrimaryRed = CreateColor("#FFAB000E");
    public static readonly SolidColorBrush Warning = CreateColor("#FFE89700");

    public static readonly SolidColorBrush BackgroundBlue = CreateColor("#FFe1f5fe");
    public static readonly SolidColorBrush BackgroundGray = CreateColor("#FFFAFAFA");
    public static readonly SolidColorBrush BackgroundGreen = CreateColor("#FFE8F5E9");
    public static readonly SolidColorBrush BackgroundRed = CreateColor("#FFFFEBEE");

    /// <summary>
    /// Only the 9-character "#AARRGGBB" form is accepted. For example, "#FF03A9F4" passes, while a
    /// 7-character "#03A9F4" with no alpha throws InvalidOperationException.
    /// </summary>
    private static SolidColorBrush CreateColor(string hex)
    {
      if (string.IsNullOrWhiteSpace(hex))
      {
        throw new ArgumentException("Value cannot be null or whitespace.", nameof(hex));
      }

      if (hex.Length != 9)
      {
        throw new InvalidOperationException("Invalid color, don't forget the alpha value.");
      }

      // ConvertFromString returns object, so the cast unboxes it to Color.
      return new SolidColorBrush((Color)ColorConverter.ConvertFromString(hex));
    }
  }
}
