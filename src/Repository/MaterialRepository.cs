/*
 * Material catalog access through the FoundationCalculatorDB context passed to the constructor.
 * Create and Remove commit immediately with SaveChanges, and GetAll loads each material together
 * with its Unit.
 */
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;
using Microsoft.EntityFrameworkCore;
namespace VELRAREN.Repository;

public class MaterialRepository : IMaterialRepository
{
    private readonly FoundationCalculatorDB _provider;
    public MaterialRepository(FoundationCalculatorDB db)
    {
        _provider = db;
    }
    public Guid Create(Material dbModel)
    {
        _provider.Materials.Add(dbModel);
        _provider.SaveChanges();
        return dbModel.Id;
    }

    public List<Material> GetAll()
    {
        var materials = _provider.Materials.Include(x => x.Unit).ToList();
        return materials;
    }

    public bool Remove(Guid id)
    {
        var material = _provider.Materials.FirstOrDefault(x => x.Id == id);
        // An unknown id returns false and commits nothing.
        if (material is null)
            return false;
        _provider.Remove(material);
        _provider.SaveChanges();
        return true;
    }
}
