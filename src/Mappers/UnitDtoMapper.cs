/*
 * Copies a unit's id and name into its display DTO.
 */
using VELRAREN.ModelsDto.Dto;

namespace VELRAREN.Mappers.Unit;

public class UnitDtoMapper
{
    public UnitDto ToMap(Models.Unit unit) => new() { Id = unit.Id, Name = unit.Name };
}
