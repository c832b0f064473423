/*
 * Shows questions as a carousel page, keeping only the toolbar items that fit the mode passed to
 * the constructor. Data loading and back-button handling go through the view model in the binding
 * context. Back handling reads the mode from that view model, not from the constructor argument.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using DrivingTest.ViewModels;

namespace DrivingTest.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class PracticeListView : CarouselPage
    {
		/// <summary>
		/// Null unless the binding context is a PracticeViewListModel, so it must be set before
		/// InitData or a back press.
		/// </summary>
		protected PracticeViewListModel ViewModel => BindingContext as PracticeViewListModel;

		public PracticeListView (QuestionStduyModel questionStduyModel)
        {
			InitializeComponent ();

			NavigationPage.SetHasBackButton (this, false);

			// set tool bar visibility 
			switch (questionStduyModel) {
			// Each listed mode keeps one item. Marked and any other mode reach default and keep
			// tiPractice, tiEndExam and tiReturn.
			case QuestionStduyModel.Exam:
				ToolbarItems.Remove (tiPractice);
				ToolbarItems.Remove (tiReturn);
				break;
			case QuestionStduyModel.Practice:
				ToolbarItems.Remove (tiEndExam);
				ToolbarItems.Remove (tiReturn);
				break;
			case QuestionStduyModel.View:
			case QuestionStduyModel.ViewError:
				ToolbarItems.Remove (tiEndExam);
				ToolbarItems.Remove (tiPractice);
				break;
			default:
				break;
			}
		}

		public void InitData () {
			ViewModel.InitData ();
		}
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

		protected override bool OnBackButtonPressed()
		{
			// Returning true consumes the press. Exam ends the exam in place of leaving. Any mode
			// not listed returns false.
			bool result = false;

			switch(ViewModel.QuestionStduyModel)
			{
				case QuestionStduyModel.Exam:
					// only handle end exam
					ViewModel.EndExamCommand.Execute (null);
					result = true;
					break;
				case QuestionStduyModel.Practice:
				case QuestionStduyModel.Marked:
					result = base.OnBackButtonPressed ();
					break;
				default:
					break;
			}

			return result;
		}
    }
}
