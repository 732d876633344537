/*
 * Registers with the Xamarin.Forms DependencyService as the ITranslate implementation offering
 * only Spanish, where _ returns text unchanged and resource translation does nothing.
 */
using Xamarin.Forms;
using lanvaNix.Interfaces;
using lanvaNix.Themes;

[assembly: Dependency(typeof(Translate))]
namespace lanvaNix.Themes
{
    public class Translate : ITranslate
    {
        public string[] AvaliableLanguages()
        {
            return new string[] { "es" };
        }

        public void TransleteStringResources() { }

        public string _(string text)
        {
            return text;
        }
    }
}
