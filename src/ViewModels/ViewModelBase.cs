using System.ComponentModel;
using System.Runtime.CompilerServices;
using ReactiveUI;

namespace VELRAREN.ViewModels;

public class ViewModelBase : ReactiveObject
{
    /// <summary>
    /// Hides ReactiveObject's event. OnPropertyChanged raises only this one, while
    /// RaiseAndSetIfChanged raises the inherited one.
    /// </summary>
    public new event PropertyChangedEventHandler? PropertyChanged;

    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    
}
