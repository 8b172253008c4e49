// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.Attributes, the transaction mode of a command.
namespace Autodesk.Revit.Attributes;

/// <summary>How a command handles transactions.</summary>
public enum TransactionMode
{
    Manual
}

/// <summary>Declares the transaction mode of an external command.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class TransactionAttribute : Attribute
{
    public TransactionAttribute(TransactionMode mode)
    {
    }
}
