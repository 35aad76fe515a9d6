/*
 * Unit access through FoundationCalculatorDB. Create commits at once, and Get uses Find, which
 * checks tracked entities before it queries. GetAll returns untracked instances, so edits to them
 * are not saved by a later SaveChanges.
 */
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;
using Microsoft.EntityFrameworkCore;
namespace VELRAREN.Repository;

public class UnitRepository : IUnitRepository
{
    private readonly FoundationCalculatorDB _provider;
    public UnitRepository(FoundationCalculatorDB provider)
    {
        _provider = provider;
    }
    public Guid Create(Unit dbModel)
    {
        var id = _provider.Units.Add(dbModel).Entity.Id;
        _provider.SaveChanges();
        return id;
    }

    public Unit? Get(Guid id)
    {
        
        return _provider.Units.Find(id);
    }

    public List<Unit> GetAll()
    {
        var units = _provider.Units.AsNoTracking().ToList();
        return units;
    }
}
