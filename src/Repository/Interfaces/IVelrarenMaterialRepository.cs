/*
 * Declares the IVelrarenMaterialRepository contract as an interface without members.
 */
namespace VELRAREN.Repository.Interfaces;

public interface IVelrarenMaterialRepository
{
}
