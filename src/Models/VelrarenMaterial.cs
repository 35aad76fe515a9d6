/*
 * Join between a Velraren and a catalog Material that carries a per-project price and count, kept
 * apart from the catalog price.
 */
using NetTopologySuite.Geometries;

namespace VELRAREN.Models;

public class VelrarenMaterial
{
    public Guid Id { get; set; }

    public Guid VelrarenId { get; set; }
    public Guid MaterialId { get; set; }
    public double PriceEdit { get; set; }
    public int CountEdit { get; set; }

    public Velraren Velraren { get; set; }
    public Material Material { get; set; }
}
