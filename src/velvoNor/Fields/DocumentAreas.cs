/*
 * Header, body and footer areas as long values, ordered -1, 0, 1.
 */
namespace velvoNor.Fields
{
    public enum DocumentAreas : long
    {
        Header = -1L,
        Body = 0L,
        Footer = 1L
    }
}
