// Stand-in for MaterialDesignThemes: the icon names a card button may show. No view model of the
// program passes one yet.
namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
    }
}
