/*
 * Estimate record with optional upsh material and work ids and collections of project material and
 * work lines.
 */
namespace VELRAREN.Models;

public class GeneralEstimate
{
    public Guid Id { get; set; }
    public Guid? UpshMaterialId { get; set; }
    public Guid? UpshWorkId { get; set; }
    public ICollection<VelrarenMaterial> VelrarenMaterials { get; set; }
    public ICollection<VelrarenWork> VelrarenWorks { get; set; }
}
