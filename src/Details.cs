/*
 * Fills the details screen from the chapter held in the static Chapters.selectedSurahClass, which
 * must be set before this activity starts, else surah.Title throws. SetContentView must come
 * first, as FindViewById searches the inflated layout.
 */
using Android.App;
using Android.OS;
using Android.Widget;

namespace com.lorvonor
{
    [Activity(Label = "Details", Theme = "@style/MyTheme")]
    public class Details : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.LayoutDetails);

            var surah = Chapters.selectedSurahClass;
            FindViewById<TextView>(Resource.Id.lblTitle).Text = surah.Title;
            FindViewById<TextView>(Resource.Id.lblVerses).Text = surah.Verses;
            FindViewById<TextView>(Resource.Id.lblRevelationEra).Text = surah.RevelationEra;
            FindViewById<TextView>(Resource.Id.lblLongDesc).Text = surah.LongDesc;
        }
    }
}
