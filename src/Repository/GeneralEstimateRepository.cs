/*
 * Implements IGeneralEstimateRepository for general estimates; the class body declares no members.
 */
using VELRAREN.Models;
using VELRAREN.Repository.Interfaces;

namespace VELRAREN.Repository;

public class GeneralEstimateRepository : IGeneralEstimateRepository
{
}
