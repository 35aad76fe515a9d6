/*
 * Maps Unit to the Units table with a required name of up to 20 characters and seeds five fixed
 * units.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class UnitConfiguration : IEntityTypeConfiguration<Unit>
{
    public void Configure(EntityTypeBuilder<Unit> builder)
    {
        builder.ToTable("Units");
        builder.HasKey(m => m.Id);
        builder.Property(x => x.Name).HasMaxLength(20).IsRequired();
        // No screen creates units, so the schema comes with these.
        builder.HasData(
            new Unit { Id = new Guid("6f1c7a52-0c3e-4d6e-9a51-000000000001"), Name = "шт" },
            new Unit { Id = new Guid("6f1c7a52-0c3e-4d6e-9a51-000000000002"), Name = "м" },
            new Unit { Id = new Guid("6f1c7a52-0c3e-4d6e-9a51-000000000003"), Name = "м²" },
            new Unit { Id = new Guid("6f1c7a52-0c3e-4d6e-9a51-000000000004"), Name = "м³" },
            new Unit { Id = new Guid("6f1c7a52-0c3e-4d6e-9a51-000000000005"), Name = "кг" });
    }
}
