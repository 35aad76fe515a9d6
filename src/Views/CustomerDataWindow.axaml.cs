using Avalonia.Controls;
using FluentAvalonia.UI.Controls;
using FluentAvalonia.UI.Windowing;
using VELRAREN.Database;
using VELRAREN.Repository.Interfaces;
using VELRAREN.ViewModels;

namespace VELRAREN.Views;

/// <summary>
/// One customer's pages. The window's one context is shared by its view model and its pages.
/// </summary>
public partial class CustomerDataWindow : FAAppWindow
{
    private readonly FoundationCalculatorDB _dbContext = new();

    public CustomerDataWindowViewModel ViewModel { get; }

    /// <summary>
    /// A customerId of -1 opens the window for a new customer.
    /// </summary>
    public CustomerDataWindow(int customerId)
    {
        ViewModel = new CustomerDataWindowViewModel(customerId, _dbContext);
        InitializeComponent();
        TitleBar.ExtendsContentIntoTitleBar = true;

        // The tag names the page: "MaterialsPage" gives MaterialsPageView and MaterialsPageViewModel.
        Pages.SelectionChanged += (sender, e) =>
        {
            if (e.SelectedItem is not FANavigationViewItem item)
                return;
            var viewModel = Activator.CreateInstance(Type.GetType($"VELRAREN.ViewModels.{item.Tag}ViewModel")!, ViewModel);
            if (viewModel is IRepositoryViewer viewer)
                viewer.InjectDbContext(_dbContext);
            var view = (UserControl)Activator.CreateInstance(Type.GetType($"VELRAREN.Views.Pages.{item.Tag}View")!)!;
            view.DataContext = viewModel;
            Pages.Content = view;
        };
        Pages.SelectedItem = Pages.MenuItems.ElementAt(0);
    }
}
