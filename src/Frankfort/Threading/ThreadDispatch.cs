/*
 * Four callback signatures for dispatched work: with or without an argument, and with or without
 * an object result.
 */
namespace Frankfort.Threading
{
    public delegate void ThreadDispatchDelegate();
    public delegate void ThreadDispatchDelegateArg(object arg);
    public delegate object ThreadDispatchDelegateReturn();
    public delegate object ThreadDispatchDelegateArgReturn(object arg);
}
