// Stand-in for the Eltavo.Miscellaneous package, which is not served here: only the VersionHelper.GetVersion<T>() that the library calls.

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
