using System;
using System.Linq;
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

    public TerracePageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
    }
}
