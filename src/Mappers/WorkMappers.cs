using VELRAREN.Models;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.Requests;

namespace VELRAREN.Mappers.Work;

public static class WorkDtoMapper
{
    public static WorkDto ToMap(Models.Work work) => new()
    {
        Id = work.Id,
        Name = work.Name,
        Price = work.Price,
        UnitDtoName = work.Unit?.Name
    };
}

public static class WorkDbMapper
{
    public static Models.Work ToMap(WorkRequest request, Guid unitId) => new()
    {
        Name = request.Name,
        Price = request.Price,
        UnitId = unitId
    };
}

public static class EditWorkDbMapper
{
    /// <summary>
    /// The edited values of a listed work, with the chosen unit.
    /// </summary>
    public static Models.Work ToMap(WorkDto work, Guid unitId) => new()
    {
        Id = work.Id,
        Name = work.Name,
        Price = work.Price,
        UnitId = unitId
    };
}

public static class VelrarenWorkDbMapper
{
    /// <summary>
    /// A new slab line for a catalogue work, at the catalogue price.
    /// </summary>
    public static VelrarenWork ToMap(Models.Work work) => new()
    {
        WorkId = work.Id,
        Work = work,
        PriceEdit = work.Price
    };
}
