using Prism.Mvvm;
using Prism.Unity;

namespace lanvaNix
{
    public class Startup : Shiny.Prism.PrismStartup
    {
        /// <summary>
        /// Shiny and Prism share one Unity container for all registrations.
        /// </summary>
        public Startup(): base(Prism.Unity.PrismContainerExtension.Current) { }
    }
}
