// Stands in for r2Atalasoft.exe; the program only loads its classes, this entry point does nothing.
namespace r2Atalasoft
{
    internal static class Program
    {
        private static void Main()
        {
        }
    }
}
