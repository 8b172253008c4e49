namespace BrivaVik.Features.Reporting;

/// <summary>
/// Collects the errors of one operation and shows them together.
/// </summary>
public interface IOperationReporter
{
    void Add(OperationError error);

    /// <summary>
    /// Drops the collected errors, before a new operation starts.
    /// </summary>
    void Reset();

    /// <summary>
    /// Shows the collected errors; nothing happens when there are none.
    /// </summary>
    void Flush();
}
