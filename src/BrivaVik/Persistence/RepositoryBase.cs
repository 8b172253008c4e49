using Dapper.Contrib.Extensions;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Repository;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Schemas;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BrivaVik.Persistence;

/// <summary>
/// Holds one catalogue database in memory: its configurations and their items. Codes are looked
/// up ignoring case, as OverwriteService compares them. The base class's Configurations is always
/// empty, so it is hidden here and the interface is re-implemented to map to this one.
/// </summary>
public abstract class RepositoryBase<TConfiguration, TItem> : ConfiguratorRepositoryBase<TConfiguration>, IConfiguratorRepository<TConfiguration>
    where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
    where TItem : class, IItem, new()
{
    protected RepositoryBase(IContext<TConfiguration> context)
    {
        Context = context;
    }

    protected IContext<TConfiguration> Context { get; }

    public new IEnumerable<TConfiguration> Configurations { get; private set; } = [];

    public IEnumerable<TItem> Items { get; private set; } = [];

    /// <summary>
    /// Reads all configurations and items again, replacing what was held. Each item row goes
    /// through CreateItem.
    /// </summary>
    public override void InitializeData()
    {
        using IDbConnection connection = Context.CreateConnection();
        Configurations = connection.GetAll<TConfiguration>().ToList();
        Items = connection.GetAll<TItem>().Select(CreateItem).ToList();
    }

    /// <summary>
    /// Turns a row as read into the item the repository holds; the row itself by default.
    /// </summary>
    protected virtual TItem CreateItem(TItem row)
    {
        return row;
    }

    /// <summary>
    /// Returns null when no item has the code, or the code is null.
    /// </summary>
    public TItem TryGetItem(string itemCode)
    {
        return Items.FirstOrDefault(i => string.Equals(i.ItemCode, itemCode, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Finds the item stored in a placed element's schema, or returns null.
    /// </summary>
    public TItem TryGetItem(BrivaVikItemSchema schema)
    {
        return TryGetItem(schema?.ItemCode);
    }

    /// <summary>
    /// The items of the given configurations, in catalogue order.
    /// </summary>
    public IEnumerable<TItem> TryGetItems(IList<TConfiguration> configurations)
    {
        return Items.Where(i => configurations.Any(c => string.Equals(c.Code, i.ConfigurationCode, StringComparison.OrdinalIgnoreCase)));
    }

    /// <summary>
    /// Returns null when no configuration has the code.
    /// </summary>
    public TConfiguration TryGetByCode(string code)
    {
        return Configurations.FirstOrDefault(c => string.Equals(c.Code, code, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// Throws ArgumentException when no configuration has the code.
    /// </summary>
    public TConfiguration GetByCode(string code)
    {
        return TryGetByCode(code) ?? throw new ArgumentException($"Configuration with code '{code}' not found in repository.");
    }
}
