// Stand-in for the QS.Utilities package, which no registry here serves: only the member that
// VELRAREN calls, PerformanceHelper.AddTimePoint, recording named time points.
using System.Diagnostics;

namespace QS.Utilities.Debug;

public static class PerformanceHelper
{
    private static readonly Stopwatch Clock = Stopwatch.StartNew();
    private static readonly List<(string Name, TimeSpan Time)> Points = new();

    /// <summary>
    /// Records the named point with the time elapsed since the first call of this class.
    /// </summary>
    public static void AddTimePoint(string name)
    {
        lock (Points)
            Points.Add((name, Clock.Elapsed));
    }
}
