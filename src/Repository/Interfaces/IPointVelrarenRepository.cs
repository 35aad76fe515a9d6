/*
 * Declares the IPointVelrarenRepository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface IPointVelrarenRepository
{
}
