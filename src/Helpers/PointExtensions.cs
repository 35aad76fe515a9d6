using Avalonia;

namespace VELRAREN.Helpers;

public static class PointExtensions
{
    public static Point ToAPoint(this NetTopologySuite.Geometries.Point point) => new(point.X, point.Y);

    /// <summary>
    /// The unit vector in the point's direction.
    /// </summary>
    public static Vector Normalize(this Point point) => Vector.Normalize(point);
}
