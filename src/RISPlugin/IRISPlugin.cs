/*
 * Plugin contract that exposes one parameterless Start method.
 */
namespace RISPlugin
{
    public interface IRISPlugin
    {
        void Start();
    }
}
