public static class host
{
    static void Main()
    {
    }
}
