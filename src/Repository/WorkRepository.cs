/*
 * Work catalog access through FoundationCalculatorDB, where every write commits immediately with
 * SaveChanges. Get uses Find, so an already-tracked work comes back without a query. Edit builds
 * on Get by copying dbEditModel's values onto the tracked instance. Remove returns false for an
 * unknown id.
 */
using System.Linq.Expressions;
using VELRAREN.Database;
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;
using Microsoft.EntityFrameworkCore;
namespace VELRAREN.Repository;

public class WorkRepository : IWorkRepository
{
    private FoundationCalculatorDB _provider;
    
    public WorkRepository(FoundationCalculatorDB provider)
    {
        _provider = provider;
    }
    public Guid Create(Work dbModel)
    {
        _provider.Works.Add(dbModel);
        _provider.SaveChanges();
        return dbModel.Id;
    }

    public Work? Get(Guid id)
    {
        var work = _provider.Works.Find(id);
        return work;
    }

    public List<Work> GetAll()
    {
        var works = _provider.Works.Include(x => x.Unit).ToList();
        return works;
    }

    /// <summary>
    /// Copies the edited values of dbEditModel onto the stored work with this id and commits them.
    /// </summary>
    public bool Edit(Guid id, Work dbEditModel)
    {
        // SetValues matches properties by name, and EF marks as modified only those whose value
        // changed, so an unchanged Price is not rewritten.
        _provider.Entry(Get(id)!).CurrentValues.SetValues(dbEditModel);
        _provider.SaveChanges();
        return true;
    }

    public bool Remove(Guid id)
    {
        var work = _provider.Works.FirstOrDefault(x => x.Id == id);
        if (work is null)
            return false;
        _provider.Remove(work);
        _provider.SaveChanges();
        return true;
    }
}
