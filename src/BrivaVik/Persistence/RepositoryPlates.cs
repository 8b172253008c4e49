using Dapper.Contrib.Extensions;
using BrivaVik.Common.Entites.Plate;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BrivaVik.Persistence;

/// <summary>
/// The plate catalogue (hg_plates.db). A plate item's Function is the name of its PlateType.
/// </summary>
public class RepositoryPlates : RepositoryBase<PlateConfiguration, PlateItem>
{
    public RepositoryPlates(IContext<PlateConfiguration> context) : base(context)
    {
        InitializeData();
    }

    public IEnumerable<PlateType> PlateTypes { get; private set; } = [];

    public override void InitializeData()
    {
        base.InitializeData();
        using IDbConnection connection = Context.CreateConnection();
        PlateTypes = connection.GetAll<PlateType>().ToList();
    }
}
