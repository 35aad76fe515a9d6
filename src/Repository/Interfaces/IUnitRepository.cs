/*
 * Unit contract that offers only the full list of units of measure.
 */
using VELRAREN.Models;

namespace VELRAREN.Repository.Interfaces;

public interface IUnitRepository
{
    List<Unit> GetAll();
}
