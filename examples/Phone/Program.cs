// The phone: starts the app and prints its screen; given a row number (1 is the first), taps that row.
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using com.lorvonor;

MainThread.Run(() =>
{
    var phone = new Context();
    phone.StartActivity(new Intent(phone, typeof(MainActivity)));
});
Console.WriteLine(Activity.Top.Screen);

if (args.Length > 0)
{
    Activity.Top.FindViewById<ListView>(Resource.Id.allsurah_ListView).PerformItemClick(int.Parse(args[0]) - 1);
    Console.WriteLine(Activity.Top.Screen);
}
