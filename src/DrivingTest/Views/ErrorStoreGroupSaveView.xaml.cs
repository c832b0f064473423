/*
 * Code-behind for the save page, which only loads its XAML; ViewModel casts BindingContext and is
 * null for any other type.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PropertyChanged;
using DrivingTest.ViewModels;

namespace DrivingTest.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ImplementPropertyChanged]
	public partial class ErrorStoreGroupSaveView : ContentPage
	{
		protected ErrorStoreGroupSaveViewModel ViewModel => BindingContext as ErrorStoreGroupSaveViewModel;

		public ErrorStoreGroupSaveView ()
		{
			InitializeComponent ();

		}
	}
}
