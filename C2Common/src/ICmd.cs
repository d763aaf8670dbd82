namespace C2Common
{
    /// <summary>
    /// A command sent through a C2CommandsDispatcher; its type tells what it asks for.
    /// </summary>
    public interface ICmd
    {
    }

    public delegate void Action<T>(T arg);

    public delegate void Action<T1, T2>(T1 arg1, T2 arg2);
}
