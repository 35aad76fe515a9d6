/*
 * Keeps the customer window's view model for one page and rejects a null parent.
 */
using System;

namespace VELRAREN.ViewModels;

public class TotalDataPageViewModel
{
    public CustomerDataWindowViewModel ParentVm { get; }

    public TotalDataPageViewModel(CustomerDataWindowViewModel parentVm)
    {
        ParentVm = parentVm ?? throw new ArgumentNullException(nameof(parentVm));
    }
}
