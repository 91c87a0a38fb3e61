/// <summary>
/// Holds the check mark that tabs prefix to headers of completed questions.
/// </summary>
public static class UnicodeCharacters 
{
    public static readonly string CHECKMARK = "✓";
}
