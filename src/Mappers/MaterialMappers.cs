/*
 * Conversions around catalogue materials: an entity to its display DTO, a form request plus the
 * chosen unit id to a new entity, and a catalogue entity to a new slab line.
 */
using VELRAREN.Mappers.Unit;
using VELRAREN.Models;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Requests;

namespace VELRAREN.Mappers.Material;

public static class MaterialDtoMapper
{
    /// <summary>
    /// A material whose Unit is not loaded gets a null Unit in the DTO.
    /// </summary>
    public static MaterialDto ToMap(Models.Material material) => new()
    {
        Id = material.Id,
        Name = material.Name,
        Price = material.Price,
        Unit = material.Unit is null ? null : new UnitDtoMapper().ToMap(material.Unit)
    };
}

public static class MaterialDbMapper
{
    /// <summary>
    /// Only name, price and unit id are set; Id and the Unit navigation stay at their defaults.
    /// </summary>
    public static Models.Material ToMap(MaterialRequest request, Guid unitId) => new()
    {
        Name = request.Name,
        Price = request.Price,
        UnitId = unitId
    };
}

public static class VelrarenMaterialDbMapper
{
    /// <summary>
    /// A new slab line for a catalogue material, at the catalogue price.
    /// </summary>
    public static VelrarenMaterial ToMap(Models.Material material) => new()
    {
        MaterialId = material.Id,
        Material = material,
        PriceEdit = material.Price
    };
}
