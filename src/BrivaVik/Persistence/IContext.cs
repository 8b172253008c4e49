using System.Data;

namespace BrivaVik.Persistence;

/// <summary>
/// Access to the catalogue database of one configuration type. T only tells the contexts apart
/// in the container, so each repository gets the database of its own configurations.
/// </summary>
public interface IContext<T> where T : class
{
    /// <summary>
    /// Returns a new, closed connection that the caller disposes. Dapper opens it on the first
    /// query.
    /// </summary>
    IDbConnection CreateConnection();
}
