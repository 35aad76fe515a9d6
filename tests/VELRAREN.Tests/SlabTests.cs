/*
 * Tests of the slab and terrace pages and of the outline editor's angle helpers. Options and
 * outlines are saved through VelrarenPageViewModel or TerracePageViewModel. They are then read
 * back with Reopen, which opens the customer again on a fresh context. The angle checks need no
 * database.
 */
using NetTopologySuite.Geometries;
using VELRAREN.Database;
using VELRAREN.ViewModels;
using VELRAREN.Views.Controls;
using Xunit;

namespace VELRAREN.Tests;

[Collection("db")]
public class SlabTests
{
    private static CustomerDataWindowViewModel Reopen(CustomerDataWindowViewModel window) =>
        new(window.Customer.Id, new FoundationCalculatorDB());

    [Fact]
    public void OptionsAreStoredAndReadBack()
    {
        var window = TestDatabase.SaveNewCustomer("Опциев Иван Ильич");
        var page = new VelrarenPageViewModel(window);
        page.Velraren.IsDrainageUsed = true;
        page.Velraren.CountDrainageWells = 2;
        page.Velraren.HeightRib = 300;
        page.Velraren.IsStormSewerUsed = false;
        page.Velraren.IsFiltrationWellUsed = true;
        page.Velraren.CountMortgages = 4;
        page.Velraren.IsGroundingUsed = true;

        // Only the window's Save is called, and it is expected to store the slab options.
        window.Save();

        var slab = new VelrarenPageViewModel(Reopen(window)).Velraren;
        Assert.Equal((true, 2, 300, false, true, 4, true),
            (slab.IsDrainageUsed, slab.CountDrainageWells, slab.HeightRib, slab.IsStormSewerUsed,
                slab.IsFiltrationWellUsed, slab.CountMortgages, slab.IsGroundingUsed));
    }

    [Fact]
    public void OutlineIsStoredWithPerimeterAndAreaAndReadBack()
    {
        var window = TestDatabase.SaveNewCustomer("Контуров Иван Ильич");
        var page = new VelrarenPageViewModel(window);
        foreach (var (x, y) in new[] { (0, 0), (400, 0), (400, 300), (0, 300) })
            page.Points.Add(new Point(x, y));

        window.Save();
        page.Save();
        // A second save replaces the stored vertices instead of adding to them.
        page.Points.RemoveAt(3);
        page.Points.Add(new Point(0, 300));
        page.Save();

        var reopened = new VelrarenPageViewModel(Reopen(window));
        // A 400 × 300 rectangle gives perimeter 2 × (400 + 300) = 1400 and area 400 × 300 =
        // 120000.
        Assert.Equal(1400, reopened.Velraren.Perimeter);
        Assert.Equal(120000, reopened.Velraren.Square);
        // The vertices come back in the order they were added.
        Assert.Equal(new[] { (0d, 0d), (400d, 0d), (400d, 300d), (0d, 300d) },
            reopened.Points.Select(p => (p.X, p.Y)));
    }

    [Fact]
    public void TerraceThicknessAndOutlineAreStoredAndReadBack()
    {
        var window = TestDatabase.SaveNewCustomer("Террасов Иван Ильич");
        var page = new TerracePageViewModel(window);
        page.FirstTerrace.Thickness = 250;
        foreach (var (x, y) in new[] { (0, 0), (200, 0), (200, 100), (0, 100) })
            page.Points.Add(new Point(x, y));

        // Only the page's Save is called, and it is expected to store the terrace thickness and
        // its outline.
        page.Save();

        var reopened = new TerracePageViewModel(Reopen(window));
        Assert.Equal(250, reopened.FirstTerrace.Thickness);
        // A 200 × 100 rectangle gives perimeter 2 × (200 + 100) = 600 and area 20000.
        Assert.Equal(600, reopened.FirstTerrace.Perimeter);
        Assert.Equal(20000, reopened.FirstTerrace.Square);
        Assert.Equal(4, reopened.Points.Count);
        Assert.Single(reopened.Velraren.Terraces);
    }

    [Fact]
    public void EditorAnglesAreMeasuredCounterclockwiseAndShownUpTo180()
    {
        // The angle runs counterclockwise from the first ray to the third around the vertex: (1,0)
        // to (0,1) is 90, the reverse is 270, and opposite rays give 180.
        Assert.Equal(90, GraphicEditor.CalculateAngle(new Point(1, 0), new Point(0, 0), new Point(0, 1)), 6);
        Assert.Equal(270, GraphicEditor.CalculateAngle(new Point(0, 1), new Point(0, 0), new Point(1, 0)), 6);
        Assert.Equal(180, GraphicEditor.CalculateAngle(new Point(-1, 0), new Point(0, 0), new Point(1, 0)), 6);

        // Angles above 180 are shown folded, so 270 gives 90, while 180 and 45 pass unchanged.
        Assert.Equal(90, GraphicEditor.TruncateAngle(270));
        Assert.Equal(180, GraphicEditor.TruncateAngle(180));
        Assert.Equal(45, GraphicEditor.TruncateAngle(45));
    }
}
