/*
 * Velraren project access through the context's Ushps set. Create commits at once. Edit only calls
 * SaveChanges, so it commits whatever the context already tracks, such as changes made to an
 * entity returned by Get. Remove marks the entity for deletion without saving.
 */
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class VelrarenRepository : IVelrarenRepository
{
    private readonly FoundationCalculatorDB _provider;
    public VelrarenRepository(FoundationCalculatorDB provider)
    {
        _provider = provider;

    }
    public Guid Create(Velraren dbModel)
    {
        _provider.Add(dbModel);
        _provider.SaveChanges();
        return dbModel.Id;
    }

    public Velraren? Get(Guid id)
    {
        return _provider.Ushps.Find(id);
    }

    public List<Velraren> GetAll()
    {
        return _provider.Ushps.ToList();
    }

    public bool Edit(Guid id, Velraren dbEditModel)
    {
        _provider.SaveChanges();
        return true;
    }

    public bool Remove(Guid id)
    {
        var state = _provider.Ushps.Remove(Get(id)).State;
        return state == Microsoft.EntityFrameworkCore.EntityState.Deleted;
    }
}
