/*
 * Implements IPointVelrarenRepository for Velraren points; the class body declares no members.
 */
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class PointVelrarenRepository : IPointVelrarenRepository
{
}
