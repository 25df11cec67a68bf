using System;

/// <summary>
/// Thrown by e.longjmp to return to the newest non-local return point; Value is the int that
/// longjmp was given.
/// </summary>
public class LongjmpException : Exception
{
    public int Value;

    public LongjmpException(int value)
    {
        Value = value;
    }
}
