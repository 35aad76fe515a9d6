/*
 * Implements IPointTerraceRepository for terrace points; the class body declares no members.
 */
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class PointTerraceRepository : IPointTerraceRepository
{
}
