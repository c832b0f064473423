using System.Collections.Generic;
using System.Threading.Tasks;
using MvvmHelpers;
using Xamarin.Forms;

namespace DrivingTest.ViewModels
{
    /// <summary>
    /// MvvmHelpers' BaseViewModel plus navigation on the app's main page, so a view model can
    /// push and pop pages without holding a page of its own.
    /// </summary>
    public class BaseNavigationViewModel : BaseViewModel
    {
        INavigation Navigation
        {
            get { return Application.Current.MainPage.Navigation; }
        }

        public IReadOnlyList<Page> NavigationStack
        {
            get { return Navigation.NavigationStack; }
        }

        public IReadOnlyList<Page> ModalStack
        {
            get { return Navigation.ModalStack; }
        }

        public Task PushAsync(Page page)
        {
            return Navigation.PushAsync(page);
        }

        public Task<Page> PopAsync()
        {
            return Navigation.PopAsync();
        }

        public Task PushModalAsync(Page page, bool animated)
        {
            return Navigation.PushModalAsync(page, animated);
        }

        public Task<Page> PopModalAsync()
        {
            return Navigation.PopModalAsync();
        }
    }
}
