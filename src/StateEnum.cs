/*
 * Three work states, Busy, Idle and FirstLoading, with fixed integer values.
 */
namespace XMLBHYT
{
    public enum StateEnum
    {
        Busy = 0,
        Idle = 1,
        FirstLoading = 2
    }
}
