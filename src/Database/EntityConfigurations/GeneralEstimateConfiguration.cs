/*
 * Maps GeneralEstimate to the GeneralEstimates table keyed by Id, leaving every other column to EF
 * conventions.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using VELRAREN.Models;

namespace VELRAREN.Database.EntityConfigurations;

internal class GeneralEstimateConfiguration : IEntityTypeConfiguration<GeneralEstimate>
{
    public void Configure(EntityTypeBuilder<GeneralEstimate> builder)
    {
        builder.ToTable("GeneralEstimates");
        builder.HasKey(m => m.Id);
    }
}
