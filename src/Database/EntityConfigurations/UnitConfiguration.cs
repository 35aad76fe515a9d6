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
        // Unit names longer than 20 characters are rejected by the column.
        builder.Property(x => x.Name).HasMaxLength(20).IsRequired();
    }
}
