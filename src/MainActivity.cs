/*
 * The launcher activity has no layout of its own; on creation it puts a new Chapters fragment in
 * the window's content area.
 */
using Android.App;
using Android.OS;

namespace com.lorvonor
{
    [Activity(Label = "Chapters / Surah", MainLauncher = true, Theme = "@style/MyTheme")]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            FragmentManager.BeginTransaction().Replace(Android.Resource.Id.Content, new Chapters()).Commit();
        }
    }
}
