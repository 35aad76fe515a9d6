/*
 * Maps Work to the Works table with a required Name and Price and a Unit reference, in the same
 * shape as MaterialConfiguration.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class WorkConfiguration : IEntityTypeConfiguration<Work>
{
    public void Configure(EntityTypeBuilder<Work> builder)
    {
        builder.ToTable("Works");
        builder.HasKey(m => m.Id);
        builder.Property(x => x.Name).IsRequired();
        builder.Property(x => x.Price).IsRequired();
        // No key is named, so EF finds the Unit foreign key by convention.
        builder.HasOne(x => x.Unit);
    }
}
