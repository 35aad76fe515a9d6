/*
 * Empty shared base for the customer window's page view models, adding nothing to ViewModelBase.
 */
namespace VELRAREN.ViewModels;

public abstract class PageViewModelBase : ViewModelBase
{
    
}
