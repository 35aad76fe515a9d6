/*
 * Unit of measure referenced by materials and works through UnitId.
 */
using System;

namespace VELRAREN.Models;

public class Unit
{
    public Guid Id { get; set; }
    public string Name { get; set; }
}
