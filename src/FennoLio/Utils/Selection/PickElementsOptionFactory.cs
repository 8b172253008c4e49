namespace FennoLio.Utils.Selection;

public static class PickElementsOptionFactory
{
    /// <summary>
    /// Picks elements of the active document itself, not of linked documents.
    /// </summary>
    public static IPickElementsOption CreateCurrentDocumentOption()
    {
        return new CurrentDocumentPickElementsOption();
    }
}
