/*
 * Work view model that carries the unit as its name text only.
 */
namespace VELRAREN.ModelsDto.Dto;
public class WorkDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public int Price { get; set; }
    public int Count { get; set; }
    public string UnitDtoName { get; set; }
}
