namespace Nsf2Pst
{
    // The program's hidden strings: each is the marker of its number, as StringDecoder gives it.
    internal static class WizardResources
    {
        internal static readonly string _s1182 = StringDecoder.Decode(1182);
        internal static readonly string _s1199 = StringDecoder.Decode(1199);
        internal static readonly string _s1202 = StringDecoder.Decode(1202);
        internal static readonly string _s1205 = StringDecoder.Decode(1205);
        internal static readonly string _s1352 = StringDecoder.Decode(1352);
        internal static readonly string _s1371 = StringDecoder.Decode(1371);
        internal static readonly string _s1386 = StringDecoder.Decode(1386);
        internal static readonly string _s1540 = StringDecoder.Decode(1540);
        internal static readonly string _s1567 = StringDecoder.Decode(1567);
        internal static readonly string _s1644 = StringDecoder.Decode(1644);
        internal static readonly string _s1808 = StringDecoder.Decode(1808);
        internal static readonly string _s1835 = StringDecoder.Decode(1835);
        internal static readonly string _s1862 = StringDecoder.Decode(1862);
    }

    // Stands for the program's string decoder: it hands back a marker made of the number only,
    // such as {2214}; the strings themselves stay hidden.
    internal static class StringDecoder
    {
        internal static string Decode(int id)
        {
            return "{" + id + "}";
        }
    }
}
