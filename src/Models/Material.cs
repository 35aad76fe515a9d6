/*
 * Catalog material with a price and an optional unit of measure.
 */
namespace VELRAREN.Models;

public class Material
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid? UnitId { get; set; }
    public double Price { get; set; }

    public Unit? Unit { get; set; }
}
