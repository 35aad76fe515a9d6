/*
 * Declares the ITerraceRepository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface ITerraceRepository
{
}
