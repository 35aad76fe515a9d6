/*
 * Implements ITerraceRepository for terraces; the class body declares no members.
 */
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class TerraceRepository : ITerraceRepository
{
}
