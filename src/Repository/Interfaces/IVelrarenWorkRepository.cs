/*
 * Declares the IVelrarenWorkRepository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface IVelrarenWorkRepository
{
}
