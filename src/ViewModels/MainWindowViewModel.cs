/*
 * Exposes a fixed greeting text and an orders page view model, which is kept in a private field.
 */
namespace VELRAREN.ViewModels;

public class MainWindowViewModel : ViewModelBase
{
    public MainWindowViewModel()
    {
    }

    public string Text => @"Welcome to the club";

    public OrdersPageViewModel OrdersPage
    {
        get => _ordersPage;
        set => _ordersPage = new OrdersPageViewModel();
    }


    private OrdersPageViewModel _ordersPage;
}
