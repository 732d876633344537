/*
 * Gathers glyph code points as one-character string constants, so XAML (through x:Static) and code
 * can name a glyph instead of writing its escape. They draw only in a font that maps them. Each
 * value is const, so it is compiled into every assembly that uses it, and a changed value needs
 * those callers rebuilt.
 */
namespace lanvaNix.Helpers
{
    /// <summary>
    /// FontAwesome 4 glyphs, shown with the "FontAwesome" font family.
    /// </summary>
    public static class Icon
    {
        public const string FABarcode = "\uf02a";
        public const string FABellO = "\uf0a2";
        public const string FABuildingO = "\uf0f7";
        public const string FACalculator = "\uf1ec";
        public const string FACalendar = "\uf073";
        public const string FACheck = "\uf00c";
        public const string FAClockO = "\uf017";
        public const string FACubes = "\uf1b3";
        public const string FAEnvelope = "\uf0e0";
        public const string FAEnvelopeOpen = "\uf2b6";
        public const string FAExclamation = "\uf12a";
        public const string FAGift = "\uf06b";
        public const string FAHandshakeO = "\uf2b5";
        public const string FAHistory = "\uf1da";
        public const string FAHome = "\uf015";
        public const string FAMapMarker = "\uf041";
        public const string FAMapO = "\uf278";
        public const string FAMoney = "\uf0d6";
        public const string FAMotorcycle = "\uf21c";
        public const string FAPhone = "\uf095";
        public const string FAQuestion = "\uf128";
        public const string FAStar = "\uf005";
        public const string FAVolumeControlPhone = "\uf2a0";
        /// <summary>
        /// Unlike every other name here, this one has no FA prefix.
        /// </summary>
        public const string Comments = "\uf086";
    }
}
