// Stand-in for the Revit API (RevitAPI.dll): the Autodesk.Revit.Exceptions the add-in catches.
namespace Autodesk.Revit.Exceptions;

/// <summary>Thrown when an argument is rejected, e.g. a type name already in use.</summary>
public class ArgumentException : System.ApplicationException
{
    public ArgumentException(string message) : base(message)
    {
    }
}

/// <summary>Thrown when the user cancels an operation, e.g. presses Esc while picking or placing.</summary>
public class OperationCanceledException : System.ApplicationException
{
    public OperationCanceledException(string message) : base(message)
    {
    }
}
