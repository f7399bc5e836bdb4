/// <summary>
/// Tells whether an int array holds a value, via Array.IndexOf.
/// </summary>
public static class MyTools
{
    public static bool ArrContains(int[] a, int v)
    {
        return System.Array.IndexOf(a, v) >= 0;
    }
}
