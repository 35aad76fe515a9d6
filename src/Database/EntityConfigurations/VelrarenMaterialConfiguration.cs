/*
 * Maps VelrarenMaterial to the VelrarenMaterials table as a row tying one Material to one
 * Velraren, with its own required PriceEdit and CountEdit values.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class VelrarenMaterialConfiguration : IEntityTypeConfiguration<VelrarenMaterial>
{
    public void Configure(EntityTypeBuilder<VelrarenMaterial> builder)
    {
        builder.ToTable("VelrarenMaterials");
        builder.HasKey(m => m.Id);
        // Required VelrarenId makes each quantity row belong to exactly one foundation.
        builder.Property(x => x.VelrarenId).IsRequired();
        builder.Property(x => x.PriceEdit).IsRequired();
        builder.Property(x => x.CountEdit).IsRequired();
        builder.HasOne(x => x.Velraren).WithMany(x => x.VelrarenMaterials).HasForeignKey(x => x.VelrarenId);
        // Material is referenced without an inverse navigation, so EF chooses its foreign key
        // column by convention.
        builder.HasOne(x => x.Material);
    }
}
