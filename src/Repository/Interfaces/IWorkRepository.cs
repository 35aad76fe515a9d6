/*
 * Work store contract with Guid ids; Edit takes the id separately from the new values.
 */
using VELRAREN.Models;

namespace VELRAREN.Repository.Interfaces;

public interface IWorkRepository
{
    Guid Create(Work dbModel);
    List<Work> GetAll();
    bool Edit(Guid id, Work dbEditModel);
    bool Remove(Guid id);
}
