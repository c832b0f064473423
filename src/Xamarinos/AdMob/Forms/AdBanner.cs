/*
 * Xamarin.Forms view that holds an ad unit ID as a two-way bindable property.
 */
using Xamarin.Forms;

namespace Xamarinos.AdMob.Forms
{
	public class AdBanner : View
	{
		public AdBanner ()
		{
		}
				
		public static readonly BindableProperty AdIDProperty =
			BindableProperty.Create ("AdID", typeof (string), typeof (AdBanner), default(string), BindingMode.TwoWay);
			
		public string AdID {
			get { return (string)GetValue (AdIDProperty); }
			set {
				// Setting the same ID again does not call SetValue.
				if(value != AdID)
					SetValue (AdIDProperty, value);
			}
		}
	}
}
