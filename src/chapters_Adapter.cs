/*
 * Feeds the chapter list: Count and the indexer read the shared collection live, and each row is
 * inflated from the chapter-row layout with its title and short description.
 */
using System.Collections.ObjectModel;

using Android.App;
using Android.Views;
using Android.Widget;

namespace com.lorvonor
{
    public class chapters_Adapter : BaseAdapter<SurahCustomClass>
    {
        Activity context;

        ObservableCollection<SurahCustomClass> items;

        public chapters_Adapter(Activity context, ObservableCollection<SurahCustomClass> items)
        {
            this.context = context;
            this.items = items;
        }

        public override SurahCustomClass this[int position] => items[position];

        public override int Count => items.Count;

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            // A new row is inflated on every call, with convertView ignored; false leaves
            // attaching the row to the list.
            var view = context.LayoutInflater.Inflate(Resource.Layout.LayoutChapterRow, parent, false);
            view.FindViewById<TextView>(Resource.Id.lblTitle).Text = this[position].Title;
            view.FindViewById<TextView>(Resource.Id.lblShortDesc).Text = this[position].ShortDesc;
            return view;
        }
    }
}
