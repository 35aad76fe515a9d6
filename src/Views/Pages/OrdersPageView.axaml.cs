/*
 * Code-behind for an orders page that loads its markup, sets a new OrdersPageViewModel as the data
 * context, and forwards button clicks and data grid double-taps to view-model methods.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using VELRAREN.ViewModels;

namespace VELRAREN.Views.Pages;

public partial class OrdersPageView : UserControl
{
    private StackPanel _stackAddPanel;
    private StackPanel _stackChangePanel;

    public OrdersPageView()
    {
        InitializeComponent();
    }

    private void InitializeComponent()
    {
        AvaloniaXamlLoader.Load(this);
        DataContext = new OrdersPageViewModel();

        _stackAddPanel = this.FindControl<StackPanel>("AddPanel");
        _stackChangePanel = this.FindControl<StackPanel>("ChangePanel");

        var dataGrid = this.FindControl<DataGrid>("DataGrid");

        dataGrid.DoubleTapped += (_, _) => OpenCustomerData_OnClick(this, new RoutedEventArgs());
    }

    /// <summary>
    /// The cast throws if the DataContext is replaced with any other type.
    /// </summary>
    protected OrdersPageViewModel ViewModel => (OrdersPageViewModel)DataContext!;

    private void Add_OnClick(object? sender, RoutedEventArgs e)
    {
        ViewModel.OnAddButtonClicked();
    }

    private void Remove_OnClick(object? sender, RoutedEventArgs e)
    {
        var dataGrid = this.FindControl<DataGrid>("DataGrid");
        ViewModel.RemoveItemClick();
        dataGrid.AutoGenerateColumns = false;
        dataGrid.IsVisible = false;
        dataGrid.IsVisible = true;
    }

    private void OpenCustomerData_OnClick(object? sender, RoutedEventArgs e)
    {
        ViewModel.SelectedCustomerOpen();
    }
}
