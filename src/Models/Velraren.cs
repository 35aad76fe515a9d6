/*
 * Slab project linked to an optional customer through CustomerId. It holds a required perimeter, a
 * nullable square, and option flags and counts. It also has navigation collections for terraces,
 * outline points, and assigned work and material lines. Each collection starts empty, so a new
 * instance can take children without a null check.
 */
namespace VELRAREN.Models;

public class Velraren
{
    public Guid Id { get; set; }
    public int? CustomerId { get; set; }
    public double Perimeter { get; set; }
    public double? Square { get; set; }
    public bool? IsDrainageUsed { get; set; }
    public bool? IsStormSewerUsed { get; set; }
    public int? CountDrainageWells { get; set; }
    public bool? IsFiltrationWellUsed { get; set; }
    public int? HeightRib { get; set; }
    public int? CountMortgages { get; set; }
    public bool? IsGroundingUsed { get; set; }
    
    public Customer Customer { get; set; }
        
    public virtual ICollection<Terrace> Terraces { get; set; } = new List<Terrace>();

    public virtual ICollection<PointVelraren> PointsVelraren { get; set; } = new List<PointVelraren>();
    
    public virtual ICollection<VelrarenWork> VelrarenWorks { get; set; } = new List<VelrarenWork>();
    
    public virtual ICollection<VelrarenMaterial> VelrarenMaterials { get; set; } = new List<VelrarenMaterial>();
}
