// Stand-in for MaterialDesignThemes: the light and dark base themes, kept as the application's
// MaterialDesignPaper (background) and MaterialDesignBody (text) brushes, which the views use.
using System.Windows;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public enum BaseTheme
    {
        Light,
        Dark
    }

    public class Theme
    {
        public static readonly BaseTheme Light = BaseTheme.Light;
        public static readonly BaseTheme Dark = BaseTheme.Dark;

        internal const string PaperKey = "MaterialDesignPaper";
        internal const string BodyKey = "MaterialDesignBody";

        public Color Paper { get; set; }

        public Color Body { get; set; }

        public void SetBaseTheme(BaseTheme baseTheme)
        {
            // In this stub SetBaseTheme sets only the paper and body colors, one fixed value each
            // per theme. The library's theme sets many more colors from its base theme.
            var isDark = baseTheme == BaseTheme.Dark;
            Paper = isDark ? Color.FromRgb(48, 48, 48) : Color.FromRgb(250, 250, 250);
            Body = isDark ? Colors.White : Color.FromRgb(33, 33, 33);
        }
    }

    public class PaletteHelper
    {
        public Theme GetTheme()
        {
            var resources = Application.Current.Resources;
            var theme = new Theme();
            theme.SetBaseTheme(BaseTheme.Dark);
            if (resources[Theme.PaperKey] is SolidColorBrush paper) theme.Paper = paper.Color;
            if (resources[Theme.BodyKey] is SolidColorBrush body) theme.Body = body.Color;
            return theme;
        }

        public void SetTheme(Theme theme)
        {
            var resources = Application.Current.Resources;
            resources[Theme.PaperKey] = new SolidColorBrush(theme.Paper);
            resources[Theme.BodyKey] = new SolidColorBrush(theme.Body);
        }
    }

    /// <summary>
    /// The theme's brushes, to merge into the application's resources.
    /// </summary>
    public class BundledTheme : ResourceDictionary
    {
        private BaseTheme _baseTheme;

        public BaseTheme BaseTheme
        {
            get => _baseTheme;
            set
            {
                _baseTheme = value;
                var theme = new Theme();
                theme.SetBaseTheme(value);
                this[Theme.PaperKey] = new SolidColorBrush(theme.Paper);
                this[Theme.BodyKey] = new SolidColorBrush(theme.Body);
            }
        }
    }
}
