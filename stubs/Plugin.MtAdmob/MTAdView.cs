// Stand-in for the ad plug-in's banner view: an ad service is not rebuilt here. It holds the two
// properties the pages set, and shows and fetches nothing.
using Xamarin.Forms;

namespace MarcTron.Plugin.Controls
{
    public class MTAdView : View
    {
        public static readonly BindableProperty AdsIdProperty =
            BindableProperty.Create(nameof(AdsId), typeof(string), typeof(MTAdView));

        public static readonly BindableProperty PersonalizedAdsProperty =
            BindableProperty.Create(nameof(PersonalizedAds), typeof(bool), typeof(MTAdView));

        public string AdsId
        {
            get => (string)GetValue(AdsIdProperty);
            set => SetValue(AdsIdProperty, value);
        }

        public bool PersonalizedAds
        {
            get => (bool)GetValue(PersonalizedAdsProperty);
            set => SetValue(PersonalizedAdsProperty, value);
        }
    }
}
