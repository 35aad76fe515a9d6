/*
 * Unit view model whose ToString returns Name, so list controls display the name.
 */
using System;

namespace VELRAREN.ModelsDto.Dto;

public class UnitDto
{
    public Guid Id { get; set; }
    public string Name { get; set; }
    public override string ToString()
    {
        return Name;
    }
}
