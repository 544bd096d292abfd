using IdentitySuite.Abstractions.Data.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace IdentitySuite.Core.Data.Configuration;

public sealed class ClientAppearanceConfiguration : IEntityTypeConfiguration<ClientAppearance>
{
    public void Configure(EntityTypeBuilder<ClientAppearance> builder)
    {
        builder.ToTable("ClientAppearances", "IdentitySuite");
        builder.HasKey(x => x.ClientId);
    }
}
