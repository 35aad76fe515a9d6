/*
 * Code-behind that gives the editor control the view model's points and saves both the parent and
 * page view models.
 */
using System.Collections.Specialized;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Markup.Xaml;
using NetTopologySuite.Geometries;
using VELRAREN.Views.Controls;

namespace VELRAREN.Views.Pages;

public partial class VelrarenPageView : UserControl
{
    public VelrarenPageView()
    {
        InitializeComponent();
    }

    public ViewModels.VelrarenPageViewModel ViewModel => (ViewModels.VelrarenPageViewModel)DataContext;

    protected override void OnDataContextChanged(EventArgs e)
    {
        base.OnDataContextChanged(e);
        // The editor shows and moves the page's outline.
        editor.Points = ViewModel.Points;
        // A Reset event makes the editor rebuild from the whole new collection, since the
        // collection was replaced rather than edited.
        editor.NewPointsLoaded(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
    }

    private void Save(object sender, Avalonia.Interactivity.RoutedEventArgs e)
    {
        // The parent view model saves first, then this page.
        ViewModel.ParentVm.Save();
        ViewModel.Save();
    }
}
