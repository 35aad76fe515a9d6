using System;
using System.Collections.ObjectModel;
using System.Linq;
using NetTopologySuite.Geometries;
using VELRAREN.Helpers;
using VELRAREN.Models;

namespace VELRAREN.ViewModels;


public class TerracePageViewModel : PageViewModelBase
{
    public CustomerDataWindowViewModel ParentVm { get; }

    /// <summary>
    /// Null when the Velraren has no terraces.
    /// </summary>
    public Terrace FirstTerrace => ParentVm.Customer.Velraren.Terraces.FirstOrDefault();
    public Velraren Velraren => ParentVm.Customer.Velraren;

    /// <summary>
    /// The only thickness choices offered for a terrace.
    /// </summary>
    public int[] TerraceThicknesses { get; } = new int[] { 150, 250};

    /// <summary>
    /// The terrace outline's vertices, which the page's editor shows and moves.
    /// </summary>
    public ObservableCollection<Point> Points { get; }

    public TerracePageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
        // A slab without a terrace is given one, so that the page's choices are stored.
        if (FirstTerrace is null)
            Velraren.Terraces.Add(new Terrace());
        Points = new(FirstTerrace!.PointsTerrace.Select(p => p.Vertex));
    }

    /// <summary>
    /// Stores the outline's vertices in place of the terrace's stored ones, with its perimeter and
    /// area, and saves the customer.
    /// </summary>
    public void Save()
    {
        FirstTerrace.PointsTerrace.Clear();
        foreach (var point in Points)
            FirstTerrace.PointsTerrace.Add(new PointTerrace { Vertex = point });
        if (Outline.Measure(Points) is { } measure)
            (FirstTerrace.Perimeter, FirstTerrace.Square) = measure;
        ParentVm.Save();
    }
}
