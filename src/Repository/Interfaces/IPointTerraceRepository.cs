/*
 * Declares the IPointTerraceRepository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface IPointTerraceRepository
{
}
