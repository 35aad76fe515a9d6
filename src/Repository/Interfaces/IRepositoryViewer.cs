using Microsoft.EntityFrameworkCore;

namespace VELRAREN.Repository.Interfaces;

/// <summary>
/// A page whose repositories work on the context that its window hands in.
/// </summary>
public interface IRepositoryViewer
{
    void InjectDbContext(DbContext context);
}
