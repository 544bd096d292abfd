using IdentitySuite.Abstractions.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IdentitySuite.Core.Data.Configuration;

public sealed class ClientImageUsageConfiguration : IEntityTypeConfiguration<ClientImageUsage>
{
    public void Configure(EntityTypeBuilder<ClientImageUsage> builder)
    {
        builder.ToTable("ClientImageUsages", "IdentitySuite");
        builder.HasKey(x => new { x.ClientId, x.SlotName });
    }
}
