/*
 * One vertex of a terrace outline, stored as a NetTopologySuite point tied to its terrace.
 */
using NetTopologySuite.Geometries;

namespace VELRAREN.Models;

public class PointTerrace
{
    public Guid Id { get; set; }
    public Guid TerraceId { get; set; }
    public Point Vertex { get; set; }

    public Terrace Terrace { get; set; }
}
