/*
 * Terrace optionally tied to a Velraren, with outline points in a collection that starts empty,
 * plus nullable perimeter, square and thickness values.
 */
namespace VELRAREN.Models;

public class Terrace
{
    public Guid Id { get; set; }
    public Guid? VelrarenId { get; set; }
    public virtual ICollection<PointTerrace> PointsTerrace { get; set; } = new List<PointTerrace>();
    public double? Perimeter { get; set; }
    public double? Square { get; set; }
    public int? Thickness { get; set; }
    
    public Velraren Velraren { get; set; }
}
