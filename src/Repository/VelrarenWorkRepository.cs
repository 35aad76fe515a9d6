/*
 * Manages per-project work lines. Create and Remove only change what the context tracks and leave
 * the commit to a later SaveChanges. GetAll loads each line with its Work and that work's Unit.
 */
using Microsoft.EntityFrameworkCore;
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class VelrarenWorkRepository : IVelrarenWorkRepository
{
    private readonly FoundationCalculatorDB _provider;
    public VelrarenWorkRepository(FoundationCalculatorDB provider)
    {
        _provider = provider;

    }
    public Guid Create(VelrarenWork dbModel)
    {
        _provider.VelrarenWorks.Add(dbModel);
        return dbModel.Id;
    }

    public VelrarenWork? Get(Guid id)
    {
        return _provider.VelrarenWorks.Find(id);
    }

    public List<VelrarenWork> GetAll()
    {
        return _provider.VelrarenWorks.Include(w => w.Work).ThenInclude(w => w.Unit).ToList();
    }

    public bool Remove(Guid id)
    {
        // Find returns an already-tracked instance when one exists, so Remove marks that instance,
        // and the result is true only when it ends up Deleted.
        return _provider.Remove(_provider.VelrarenWorks.Find(id)).State == EntityState.Deleted;
    }
}
