/*
 * Manages per-project material lines in FoundationCalculatorDB. Create and Remove only change what
 * the context tracks and do not call SaveChanges. Their changes reach the database on the next
 * SaveChanges, such as the one Edit makes. GetAll loads each line with its Material and that
 * material's Unit.
 */
using Microsoft.EntityFrameworkCore;
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;


public class VelrarenMaterialRepository : IVelrarenMaterialRepository
{
    private readonly FoundationCalculatorDB _provider;

    public VelrarenMaterialRepository(FoundationCalculatorDB provider)
    {
        _provider = provider;

    }

    public Guid Create(VelrarenMaterial dbModel)
    {
        _provider.VelrarenMaterials.Add(dbModel);
        return dbModel.Id;
    }

    public VelrarenMaterial? Get(Guid id)
    {
        return _provider.VelrarenMaterials.Find(id);
    }

    public List<VelrarenMaterial> GetAll()
    {
        return _provider.VelrarenMaterials.Include(m => m.Material).ThenInclude(m => m.Unit).ToList();
    }

    public bool Edit(Guid id, VelrarenMaterial dbEditModel)
    {
        // Update attaches dbEditModel if it is untracked and marks all of its properties as
        // modified, so every column is written.
        _provider.Update(dbEditModel);
        _provider.SaveChanges();
        return true;
    }

    public bool Remove(VelrarenMaterial velrarenMaterial)
    {
        // Returns true when the entry ends up Deleted; a line that was only Added becomes Detached
        // instead, so the result is false.
        return _provider.VelrarenMaterials.Remove(velrarenMaterial).State == EntityState.Deleted;
    }
}
