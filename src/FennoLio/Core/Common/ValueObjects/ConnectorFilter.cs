/*
 * Selects which connectors to take: all of them, only open ones, or only connected ones.
 */
namespace FennoLio.Core.Common.ValueObjects;

public enum ConnectorFilter
{
    All,
    Open,
    Connected
}
