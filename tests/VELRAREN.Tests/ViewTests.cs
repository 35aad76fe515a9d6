/*
 * Drives the price-list page, the outline page and the graphic editor as real controls on
 * Avalonia's headless platform, with data in the program's database. Each test runs its body on
 * the shared session's UI thread through Session.Dispatch. Show puts a view in a 1200×800 window.
 * The tests then act by setting view-model properties, combo indices or pointer input. They check
 * the result in the logical tree or by reading rows back through StoredUnit. Steps within a test
 * depend on rows written by earlier steps, so their order matters.
 */
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Headless;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.LogicalTree;
using Microsoft.EntityFrameworkCore;
using NetTopologySuite.Geometries;
using VELRAREN.Database;
using VELRAREN.ModelsDto.Dto;
using VELRAREN.ViewModels;
using VELRAREN.Views.Controls;
using VELRAREN.Views.Pages;
using Xunit;

namespace VELRAREN.Tests;

/// <summary>
/// The program's own views, run on Avalonia's headless platform with the program's App.
/// </summary>
[Collection("db")]
public class ViewTests
{
    /// <summary>
    /// Static, so every test in the class shares one headless UI thread and one App instance;
    /// control access must go through Session.Dispatch.
    /// </summary>
    private static readonly HeadlessUnitTestSession Session = HeadlessUnitTestSession.StartNew(typeof(App));

    /// <summary>
    /// The DataContext is set before the window is shown so bindings resolve on the first layout;
    /// the window is not closed, so the view stays alive for the rest of the test.
    /// </summary>
    private static T Show<T>(T view, object dataContext) where T : Control
    {
        view.DataContext = dataContext;
        new Window { Width = 1200, Height = 800, Content = view }.Show();
        return view;
    }

    /// <summary>
    /// Raises Click directly, skipping hit-testing; Single throws unless the panel holds exactly
    /// one button.
    /// </summary>
    private static void Click(Control panel) =>
        panel.GetLogicalDescendants().OfType<Button>().Single().RaiseEvent(new RoutedEventArgs(Button.ClickEvent));

    /// <summary>
    /// A fresh context per call makes the value come from the database rather than the page's own
    /// context; Single throws if the work name is missing or duplicated.
    /// </summary>
    private static string StoredUnit(string work)
    {
        using var db = new FoundationCalculatorDB();
        return db.Works.Include(w => w.Unit).Single(w => w.Name == work).Unit.Name;
    }

    [Fact]
    public Task UnitChosenInEitherFormIsStoredWhileTheOtherFormHoldsAChoice() => Session.Dispatch(() =>
    {
        var prices = new PriceWorkPageViewModel();
        var view = Show(new PriceWorkPageView(), prices);
        var addPanel = view.FindControl<StackPanel>("AddPanel")!;
        var editPanel = view.FindControl<StackPanel>("EditPanel")!;
        var addUnits = addPanel.GetLogicalDescendants().OfType<ComboBox>().Single();
        var editUnits = editPanel.GetLogicalDescendants().OfType<ComboBox>().Single();

        // Name and Price go through the view model while the unit comes only from the add form's
        // combo, so the stored unit shows the combo choice reached the saved row.
        prices.Name = "Гидроизоляция";
        prices.Price = 1200;
        addUnits.SelectedIndex = 2;
        Click(addPanel);
        Assert.Equal("м²", StoredUnit("Гидроизоляция"));

        var grid = view.FindControl<DataGrid>("DataGrid")!;
        // Selecting the row loads it into the edit form while the add combo still holds index 2,
        // the case where the other form holds a choice.
        grid.SelectedItem = ((IEnumerable<WorkDto>)grid.ItemsSource!).Single(w => w.Name == "Гидроизоляция");
        editUnits.SelectedIndex = 1;
        Click(editPanel);
        Assert.Equal("м", StoredUnit("Гидроизоляция"));

        // Adding after the edit checks that the add combo's new index is stored, not the edit
        // form's index 1.
        prices.Name = "Вывоз грунта";
        prices.Price = 100;
        addUnits.SelectedIndex = 4;
        Click(addPanel);
        Assert.Equal("кг", StoredUnit("Вывоз грунта"));
    }, CancellationToken.None);

    [Fact]
    public Task ReopenedOutlineIsOneClosedFigureWhoseVerticesJoinTheirSides() => Session.Dispatch(() =>
    {
        var window = TestDatabase.SaveNewCustomer("Вершинин Иван Ильич");
        var page = new VelrarenPageViewModel(window);
        // A 400×300 rectangle; Save stores it for the customer so the page built below reads it
        // back from storage.
        foreach (var (x, y) in new[] { (500, 200), (500, 500), (100, 500), (100, 200) })
            page.Points.Add(new Point(x, y));
        page.Save();

        // A new window view model with its own context keeps the points from coming from the first
        // page's memory.
        var view = Show(new VelrarenPageView(),
            new VelrarenPageViewModel(new CustomerDataWindowViewModel(window.Customer.Id, new FoundationCalculatorDB())));
        var editor = view.FindControl<GraphicEditor>("editor")!;
        Line[] Sides(GraphicEditor of) => of.GetLogicalDescendants().OfType<Line>().ToArray();

        Assert.True(editor.IsFigureClosed);
        Assert.True(view.GetLogicalDescendants().OfType<Button>().Single(b => (string?)b.Content == "Сохранить").IsEnabled);
        // Each side ends where the next starts and the last returns to the first point, so the
        // closing side is drawn once.
        Assert.Equal(new[] { "500,200-500,500", "500,500-100,500", "100,500-100,200", "100,200-500,200" },
            Sides(editor).Select(l => $"{l.StartPoint.X},{l.StartPoint.Y}-{l.EndPoint.X},{l.EndPoint.Y}"));

        // Moving a vertex moves both of its sides.
        var corner = editor.GetLogicalDescendants().OfType<Ellipse>().First();
        // With the ellipse's Left at 595, the test expects two line ends at X 600, five units to
        // the right.
        corner[Canvas.LeftProperty] = 595d;
        Assert.Equal(2, Sides(editor).Count(l => l.StartPoint.X == 600 || l.EndPoint.X == 600));

        // Two stored points come back as one segment.
        var segment = new GraphicEditor { Points = new() { new Point(0, 0), new Point(300, 0) } };
        // Calling NewPointsLoaded with Reset makes the editor rebuild its lines from Points, as on
        // loading.
        segment.NewPointsLoaded(this, new(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
        Assert.Single(Sides(segment));
        Assert.False(segment.IsFigureClosed);
    }, CancellationToken.None);

    [Fact]
    public Task RemovedVertexKeepsTheOutlineClosedAndOtherEditorsUntouched() => Session.Dispatch(() =>
    {
        // Two editors on screen, each holding a loaded 400×300 rectangle.
        GraphicEditor ShownRectangle()
        {
            var editor = new GraphicEditor { Points = new() { new Point(500, 200), new Point(500, 500), new Point(100, 500), new Point(100, 200) } };
            editor.NewPointsLoaded(this, new(System.Collections.Specialized.NotifyCollectionChangedAction.Reset));
            new Window { Width = 1200, Height = 800, Content = editor }.Show();
            return editor;
        }
        var slab = ShownRectangle();
        var terrace = ShownRectangle();
        int SideCount(GraphicEditor of) => of.GetLogicalDescendants().OfType<Line>().Count();

        // A right-click beside the lines, on the vertex at (500,500), joins its neighbours into a
        // closed triangle; the other editor keeps its rectangle. The editor fills its window, so
        // the pointer is placed in the editor's own coordinates, which it reads.
        TopLevel.GetTopLevel(slab)!.MouseDown(new(503, 503), MouseButton.Right);
        TopLevel.GetTopLevel(slab)!.MouseUp(new(503, 503), MouseButton.Right);
        Assert.Equal(3, SideCount(slab));
        Assert.True(slab.IsFigureClosed);
        Assert.Equal(4, SideCount(terrace));

        // An editor whose window is closed is no longer held by the editors' shared events.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        WeakReference Closed()
        {
            // Kept in a non-inlined function so no local in the test's frame keeps the editor
            // reachable.
            var editor = ShownRectangle();
            ((Window)TopLevel.GetTopLevel(editor)!).Close();
            return new WeakReference(editor);
        }
        var closed = Closed();
        // Runs dispatcher jobs queued by the close, so pending callbacks release the editor before
        // collection.
        Avalonia.Threading.Dispatcher.UIThread.RunJobs();
        GC.Collect();
        // The second collection reclaims objects freed once finalizers have run.
        GC.WaitForPendingFinalizers();
        GC.Collect();
        Assert.False(closed.IsAlive);
    }, CancellationToken.None);
}
