/*
 * Catalog work item with a whole-number price and an optional unit.
 */
namespace VELRAREN.Models;

public class Work
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public Guid? UnitId { get; set; }
    public int Price { get; set; }

    public Unit? Unit { get; set; }
}
