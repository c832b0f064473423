/*
 * Code-behind for a page that lists error-question groups and routes taps on them to its view
 * model. Each time the page appears it puts App.AdBanner into adContainer when App.IsShowAD is
 * set, and it empties that container when the page disappears. Tapping a real group stores its ID
 * on the view model and sends a "DisplayChoice" message with four actions. The chosen action then
 * calls the matching view model method. lastIDByItemTapped blocks a second menu for the same group
 * until the first menu completes. ShowList fills the list from the database, or with a placeholder
 * row whose ID is -1.
 */
using System;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PropertyChanged;
using DrivingTest.ViewModels;
using FormsToolkit;
using GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.EntityModel;

namespace DrivingTest.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	[ImplementPropertyChanged]
	public partial class ErrorStoreGroupListView : ContentPage
	{
		/// <summary>
		/// ID of the group whose menu is open; Int32.MinValue means no menu is pending.
		/// </summary>
		private int lastIDByItemTapped;
		/// <summary>
		/// Yields null when BindingContext is not an ErrorStoreGroupListViewModel.
		/// </summary>
		protected ErrorStoreGroupListViewModel ViewModel => BindingContext as ErrorStoreGroupListViewModel;

		public ErrorStoreGroupListView ()
		{
			InitializeComponent ();

			//add title
			Title = "错题库";

			lastIDByItemTapped = Int32.MinValue; //ensure can be tapped for the first time
		}

		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();
			//remove ad container once hide current tab
			RemoveAD();
		}

		//显示ad banner的处理
		protected override void OnAppearing ()
		{
			base.OnAppearing ();
			ShowAD ();
		} 

		private void ShowAD()
		{
			// Clearing the container first means that appearing again leaves only one banner in
			// it.
			if (App.IsShowAD)
			{
				//显示广告之前，先清空
				if (this.adContainer.Children.Count > 0)
					this.adContainer.Children.Clear ();
				this.adContainer.Children.Add (App.AdBanner);
			}
		}
		//为了不影响子view的view，提供一个remove ad banner的方法在Disappearing时执行
		public void RemoveAD()
		{
			if (App.IsShowAD && this.adContainer.Children.Count > 0) 
			{
				this.adContainer.Children.Clear ();
			}
		}

		void ListView_ItemTapped (object sender, ItemTappedEventArgs e)
		{
			var errorStoreGroup = e.Item as ErrorStoreGroup;
			if (errorStoreGroup == null)
			{
				return;
			}

			// ID -1 marks the placeholder row built by ShowList, so tapping it opens no menu.
			if (errorStoreGroup != null && errorStoreGroup.ID == -1)
			{
				return;
			}

			if (lastIDByItemTapped != errorStoreGroup.ID) { //如果直接点击同一个cell会反复弹出菜单
				lastIDByItemTapped = errorStoreGroup.ID;
				// Set before the menu is shown, so the navigation or delete call chosen later acts
				// on this group.
				ViewModel.CurrentSelectedErrorGroupID = errorStoreGroup.ID;
				MessagingService.Current.SendMessage("DisplayChoice", new MessagingServiceChoice
					{
						Title = "请选择您的操作：",
						Cancel = null,
						Destruction = null,
						Items = new []{ "继续练习", "查看错题", "删除错题集", "取消"},
						OnCompleted = result => 
						{
							lastIDByItemTapped = Int32.MinValue; //reset the selection
						// Any result other than the first three strings, including "取消", only
						// resets the guard.
						if (result == "继续练习") {
								ViewModel.GoToPractiveView();
						} else if (result == "查看错题") {
							ViewModel.GoToErrorView();
						} else if (result == "删除错题集") {
							ViewModel.DeleteErrorQuestionGroup();
						} else {
								//cancel, the selection has already been reset.
							}
						}
					
				});
			}
		}

		private void ShowList ()
		{

			int userID = App.CurrentUser.ID;
			int subjectVersionID = App.CurrentSubjectVersion.ID;
			var errorStoreGroupDB = new GarsaVan.ExamSystem.App.DrivingWindowsPhone.Classes.Database.ErrorStoreGroup ();
			var list = errorStoreGroupDB.GetList (userID, subjectVersionID);
			// With no groups, a one-item list holding the ID -1 placeholder is shown instead of an
			// empty list.
			if (list.Count () > 0) {
				
				lbList.ItemsSource = list;

			} else {
				
				lbList.ItemsSource = new System.Collections.Generic.List<ErrorStoreGroup> {
					new ErrorStoreGroup {
						ID = -1,
						Name = "暂无错题库"
					}
				};
			}

		}


	
		private void ProcessNextOperation ()
		{
		}
	}
}
