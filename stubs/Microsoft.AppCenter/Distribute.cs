// Stand-in for Microsoft.AppCenter.Distribute: the in-app update service the app starts (no updates here).
namespace Microsoft.AppCenter.Distribute
{
    public static class Distribute
    {
    }
}
