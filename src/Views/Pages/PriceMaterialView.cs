/*
 * Switches the page between a list mode, with Add and Remove shown, and an entry mode, with
 * AddPanel and Close shown. Save and remove clicks are passed to the PriceMaterialViewModel in
 * DataContext, then the Close handler returns the page to list mode.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using VELRAREN.ViewModels;

namespace VELRAREN.Views.Pages;

public partial class PriceMaterialView : UserControl
{
    private readonly StackPanel _stackPanel;
    private readonly Button _btnAdd;
    private readonly Button _btnRemove;
    private readonly Button _btnClose;
    public PriceMaterialView()
    {
        // InitializeComponent must run first, because FindControl looks up names in the loaded
        // XAML.
        this.InitializeComponent();
        _stackPanel = this.FindControl<StackPanel>("AddPanel");
        _btnAdd = this.FindControl<Button>("Add");
        _btnClose = this.FindControl<Button>("Close");
        _btnRemove = this.FindControl<Button>("Remove");
    }

    /// <summary>
    /// Enters entry mode; ButtonClose_OnClick reverses exactly these four settings.
    /// </summary>
    private void ButtonAdd_OnClick(object? sender, RoutedEventArgs e)
    {
        _btnAdd.IsVisible = false;
        _btnRemove.IsVisible = false;
        _btnClose.IsVisible = true;
        _stackPanel.IsVisible = true;
    }

    private void ButtonClose_OnClick(object? sender, RoutedEventArgs e)
    {
        _stackPanel.IsVisible = false;
        _btnClose.IsVisible = false;
        _btnAdd.IsVisible = true;
        _btnRemove.IsVisible = true;
    }

    private void ButtonDelete_OnCLick(object? sender, RoutedEventArgs e)
    {
        PriceMaterialViewModel priceMaterialViewModel = this.DataContext as PriceMaterialViewModel;
        priceMaterialViewModel.RemoveButtonClicked();
        ButtonClose_OnClick(sender, e);
    }
    private void AddSave_OnClick(object? sender, RoutedEventArgs e)
    {
        // The grid is looked up on each save instead of being kept in a field like the other
        // controls.
        DataGrid dataGrid = this.FindControl<DataGrid>("DataGrid");
        PriceMaterialViewModel priceMaterialViewModel = this.DataContext as PriceMaterialViewModel;
        priceMaterialViewModel.OnAddButtonClicked();
        ButtonClose_OnClick(sender, e);
        dataGrid.IsVisible = false;
        dataGrid.IsVisible = true;
    }
}
