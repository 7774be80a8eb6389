// Stand-in for Xamarin.Forms: finding named elements (x:Name) from code.
namespace Xamarin.Forms
{
    public static class NameScopeExtensions
    {
        public static T FindByName<T>(this Element element, string name)
        {
            return (T)element.FindByName(name);
        }
    }
}
