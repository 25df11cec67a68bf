/// <summary>
/// Carries the int given to its constructor in the public Value field.
/// </summary>
public class LongjmpException : Exception
{
    public int Value;

    public LongjmpException(int value)
    {
        Value = value;
    }
}
