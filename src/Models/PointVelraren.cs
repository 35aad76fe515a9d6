/*
 * One vertex of a Velraren outline, stored as a NetTopologySuite point keyed by VelrarenId.
 */
using NetTopologySuite.Geometries;

namespace VELRAREN.Models;
public class PointVelraren
{
    public Guid Id { get; set; }
    
    public Guid VelrarenId { get; set; }
    public Point Vertex { get; set; }

    public Velraren Velraren { get; set; }
}
