using NetTopologySuite.Geometries;

namespace VELRAREN.Helpers;

public static class Outline
{
    /// <summary>
    /// The perimeter and area of the closed outline through the points in their order; null for
    /// fewer than three points.
    /// </summary>
    public static (double Perimeter, double Square)? Measure(IList<Point> points)
    {
        if (points.Count < 3)
            return null;
        var ring = new LinearRing(points.Select(p => p.Coordinate.Copy()).Append(points[0].Coordinate.Copy()).ToArray());
        var polygon = new Polygon(ring);
        return (polygon.Length, polygon.Area);
    }
}
