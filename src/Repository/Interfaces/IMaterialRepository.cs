/*
 * Material store contract with Guid ids: create, list all, and remove reporting success.
 */
using VELRAREN.Models;

namespace VELRAREN.Repository.Interfaces;

public interface IMaterialRepository
{
    Guid Create(Material dbModel);
    List<Material> GetAll();
    bool Remove(Guid id);
}
