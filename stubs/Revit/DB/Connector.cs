// Stand-in for the Revit API (RevitAPI.dll): MEP connectors, connector sets and managers.
using System.Collections;

namespace Autodesk.Revit.DB;

/// <summary>The kinds of connector the add-in names.</summary>
public enum ConnectorType
{
    End
}

/// <summary>
/// A connection point of an MEP element. Connections are kept on both sides.
/// </summary>
public class Connector
{
    private Transform _coordinateSystem;

    /// <summary>
    /// Adds a connector to <paramref name="owner"/> (a cable tray, or a family instance, which then gets an MEP model).
    /// </summary>
    public Connector(Element owner, int id, Transform coordinateSystem, ConnectorType connectorType = ConnectorType.End)
    {
        Owner = owner;
        Id = id;
        ConnectorType = connectorType;
        _coordinateSystem = new Transform(coordinateSystem);
        if (owner is FamilyInstance { MEPModel: null } instance)
            instance.MEPModel = new MEPModel(new ConnectorManager());
        var manager = owner.OwnConnectorManager ?? throw new Exceptions.ArgumentException("The element cannot own connectors.");
        manager.Items.Add(this);
    }

    public Element Owner { get; }
    public int Id { get; }
    public ConnectorType ConnectorType { get; }
    public XYZ Origin => _coordinateSystem.Origin;

    /// <summary>A copy of the connector's coordinate system; BasisZ points out of the element.</summary>
    public Transform CoordinateSystem => new(_coordinateSystem);

    public bool IsValidObject => Owner.IsValidObject;
    public bool IsConnected => Connected.Count > 0;

    /// <summary>The connectors this one is connected to.</summary>
    public ConnectorSet AllRefs => new(Connected);

    internal List<Connector> Connected { get; } = new();

    public bool IsConnectedTo(Connector connector) => Connected.Contains(connector);

    public void ConnectTo(Connector connector)
    {
        if (connector == this || IsConnectedTo(connector))
            throw new Exceptions.ArgumentException("The connectors are already connected.");
        Connected.Add(connector);
        connector.Connected.Add(this);
    }

    public void DisconnectFrom(Connector connector)
    {
        Connected.Remove(connector);
        connector.Connected.Remove(this);
    }

    internal void Apply(Transform transform) => _coordinateSystem = transform.Multiply(_coordinateSystem);

    internal void Place(Transform coordinateSystem) => _coordinateSystem = new Transform(coordinateSystem);
}

/// <summary>A set of connectors. Its enumerator can be reset.</summary>
public class ConnectorSet : IEnumerable
{
    private readonly List<Connector> _connectors = new();

    public ConnectorSet()
    {
    }

    internal ConnectorSet(IEnumerable<Connector> connectors) => _connectors.AddRange(connectors);

    public int Size => _connectors.Count;

    public void Insert(Connector item)
    {
        if (!_connectors.Contains(item))
            _connectors.Add(item);
    }

    public IEnumerator GetEnumerator() => _connectors.GetEnumerator();
}

/// <summary>The connectors of an element.</summary>
public class ConnectorManager
{
    internal List<Connector> Items { get; } = new();

    public ConnectorSet Connectors => new(Items);
}

/// <summary>The MEP data of a family instance.</summary>
public class MEPModel
{
    internal MEPModel(ConnectorManager connectorManager) => ConnectorManager = connectorManager;

    public ConnectorManager ConnectorManager { get; }
}
