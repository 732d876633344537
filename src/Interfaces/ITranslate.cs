/*
 * Translation contract with a single-text method named _, a resource-wide method and a list of
 * languages.
 */
namespace lanvaNix.Interfaces
{
    public interface ITranslate
    {
        string _(string text);
        void TransleteStringResources();

        string[] AvaliableLanguages();
    }
}
