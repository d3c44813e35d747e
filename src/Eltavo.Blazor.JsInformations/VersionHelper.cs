namespace Eltavo.Miscellaneous;

/// <summary>
/// Versions of assemblies
/// </summary>
public static class VersionHelper
{
    /// <summary>
    /// Get the version of T's assembly
    /// </summary>
    public static string GetVersion<T>()
    {
        return typeof(T).Assembly.GetName().Version?.ToString() ?? "";
    }
}
