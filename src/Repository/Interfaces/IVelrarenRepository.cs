/*
 * Declares the IVelrarenRepository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface IVelrarenRepository
{
}
