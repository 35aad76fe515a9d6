/*
 * Declares the general estimate repository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface IGeneralEstimateRepository
{
}
