// Stand-in for Syncfusion SfShimmer (Syncfusion.Core.XForms, Syncfusion.XForms.Shimmer). No page shows
// one; RecepcionesPage only imports its namespace.
namespace Syncfusion.XForms.Shimmer
{
    public class SfShimmer : Xamarin.Forms.ContentView
    {
    }
}
