// Stand-in for the Pomelo.EntityFrameworkCore.MySql.NetTopologySuite package, which no registry
// here serves: UseNetTopologySuite() maps NetTopologySuite points to MariaDB POINT columns.
// MariaDB stores a geometry as a 4-byte little-endian SRID followed by its WKB; NetTopologySuite's
// WKBReader and WKBWriter do the WKB.
using System.Buffers.Binary;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.Extensions.DependencyInjection;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;

namespace Pomelo.EntityFrameworkCore.MySql.NetTopologySuite;

public static class MySqlNetTopologySuiteExtensions
{
    public static MySqlDbContextOptionsBuilder UseNetTopologySuite(this MySqlDbContextOptionsBuilder builder)
    {
        var optionsBuilder = ((IRelationalDbContextOptionsBuilderInfrastructure)builder).OptionsBuilder;
        ((IDbContextOptionsBuilderInfrastructure)optionsBuilder).AddOrUpdateExtension(new PointOptionsExtension());
        return builder;
    }
}

internal class PointOptionsExtension : IDbContextOptionsExtension
{
    public DbContextOptionsExtensionInfo Info => new ExtensionInfo(this);

    public void ApplyServices(IServiceCollection services) =>
        new EntityFrameworkRelationalServicesBuilder(services)
            .TryAdd<IRelationalTypeMappingSourcePlugin, PointTypeMappingSourcePlugin>();

    public void Validate(IDbContextOptions options)
    {
    }

    private class ExtensionInfo(IDbContextOptionsExtension extension) : DbContextOptionsExtensionInfo(extension)
    {
        public override bool IsDatabaseProvider => false;
        public override string LogFragment => "using NetTopologySuite points ";
        public override int GetServiceProviderHashCode() => 0;
        public override bool ShouldUseSameServiceProvider(DbContextOptionsExtensionInfo other) => other is ExtensionInfo;
        public override void PopulateDebugInfo(IDictionary<string, string> debugInfo) =>
            debugInfo["MySql:NetTopologySuite"] = "1";
    }
}

internal class PointTypeMappingSourcePlugin : IRelationalTypeMappingSourcePlugin
{
    /// <summary>
    /// This stub maps only Point and its subclasses, always to a point column. Pomelo's package
    /// also maps the other NetTopologySuite geometry types, such as LineString and Polygon.
    /// </summary>
    public RelationalTypeMapping? FindMapping(in RelationalTypeMappingInfo mappingInfo) =>
        mappingInfo.ClrType is { } type && typeof(Point).IsAssignableFrom(type) ? new PointTypeMapping() : null;
}

internal class PointTypeMapping : RelationalTypeMapping
{
    public PointTypeMapping() : base(new RelationalTypeMappingParameters(
        new CoreTypeMappingParameters(typeof(Point),
            new ValueConverter<Point, byte[]>(p => ToStorage(p), b => FromStorage(b)),
            // The editor moves points in place, so the snapshot is a copy.
            new ValueComparer<Point>((a, b) => a == null ? b == null : b != null && a.EqualsExact(b),
                p => HashCode.Combine(p.X, p.Y), p => (Point)p.Copy())),
        "point"))
    {
    }

    private PointTypeMapping(RelationalTypeMappingParameters parameters) : base(parameters)
    {
    }

    protected override RelationalTypeMapping Clone(RelationalTypeMappingParameters parameters) =>
        new PointTypeMapping(parameters);

    public static byte[] ToStorage(Point point)
    {
        byte[] wkb = new WKBWriter(ByteOrder.LittleEndian, false).Write(point);
        var bytes = new byte[4 + wkb.Length];
        BinaryPrimitives.WriteInt32LittleEndian(bytes, point.SRID);
        wkb.CopyTo(bytes, 4);
        return bytes;
    }

    public static Point FromStorage(byte[] bytes)
    {
        var point = (Point)new WKBReader().Read(bytes[4..]);
        point.SRID = BinaryPrimitives.ReadInt32LittleEndian(bytes);
        return point;
    }
}
