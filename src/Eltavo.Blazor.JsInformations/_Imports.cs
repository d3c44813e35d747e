/*
 * Declares an empty public class whose protected Execute does nothing.
 */
namespace Eltavo.Blazor.JsInformations;

public class _Imports
{
    protected void Execute()
    {
    }
}
