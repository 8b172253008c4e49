using Dapper.Contrib.Extensions;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Factories;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BrivaVik.Persistence;

/// <summary>
/// The wiring accessory catalogue (hg_wa.db). Each WaItem row becomes the typed item of its
/// group, with its JSON properties unpacked; an unknown group throws NotImplementedException.
/// </summary>
public class RepositoryWA : RepositoryBase<WaConfiguration, BaseItem>
{
    public RepositoryWA(IContext<WaConfiguration> context) : base(context)
    {
        InitializeData();
    }

    public IEnumerable<Function> Functions { get; private set; } = [];

    public override void InitializeData()
    {
        base.InitializeData();
        using IDbConnection connection = Context.CreateConnection();
        Functions = connection.GetAll<Function>().ToList();
    }

    protected override BaseItem CreateItem(BaseItem row)
    {
        return WaItemFactory.Create(row);
    }
}
