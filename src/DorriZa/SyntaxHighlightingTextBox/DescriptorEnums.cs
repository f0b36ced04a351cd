/*
 * Descriptor matching modes (whole word, prefix, substring) and how far a match extends.
 */
namespace DorriZa.SyntaxHighlightingTextBox
{
    public enum DescriptorRecognition
    {
        WholeWord = 0,
        StartsWith = 1,
        Contains = 2
    }

    public enum DescriptorType
    {
        Word = 0,
        ToEOL = 1,
        ToCloseToken = 2
    }
}
