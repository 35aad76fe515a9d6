/*
 * Material view model that adds a Count and a UnitDto to the catalog fields.
 */
namespace VELRAREN.ModelsDto.Dto;


public class MaterialDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public double Price { get; set; }
    public int Count { get; set; }
    public UnitDto Unit { get; set; }
}
