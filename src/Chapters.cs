/*
 * A fragment shows a loading dialog, picks the feed URL and language title from stored settings,
 * downloads that XML feed over HTTP and binds the parsed entries to a list view. OnCreateView
 * shows the dialog, reads the settings, then starts visualiseView without awaiting it, so the
 * layout is returned before the download finishes. Parsed items live in the static dataList, which
 * the adapter and the item-click handler both index. The click handler stores the tapped entry in
 * the static selectedSurahClass and starts the Details activity with only the row position.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;

using System.Diagnostics;
using Android.Graphics;
using Android.Util;
using Android.Provider;


using System.Linq.Expressions;
using System.Timers;
using Android.InputMethodServices;

using System.Xml.Linq;

namespace com.lorvonor
{
    [Activity(Label = "Chapters / Surah", Theme = "@style/MyTheme")]
    public class Chapters : Fragment
    {
        /// <summary>
        /// Static so that getDataFromXML and the catch in visualiseView can reach the dialog
        /// ShowLoadingDialog created; each new view replaces it.
        /// </summary>
        public static AlertDialog AlertLoading;

        /// <summary>
        /// The intent carries only the row index, so the chosen entry itself is passed through this
        /// static field.
        /// </summary>
        public static SurahCustomClass selectedSurahClass;

        private string VideoFeedURL = "";

        private string selectedLanguageTitle = "";

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var layout =inflater.Inflate(Resource.Layout.LayoutChapters, container, false);
            
            // Shown before any loading starts, so it stays on screen while the feed downloads.
            ShowLoadingDialog();

            try
            {
                // Must run before visualiseView, which reads both selectedLanguageTitle and
                // VideoFeedURL.
                getSelectedLanguageFeedURL();

                visualiseView(layout);
            }
            catch (Exception)
            {
                Toast.MakeText(Activity, "there seems to be a problem with your internet connection", ToastLength.Long)
                    .Show();
            }

            return layout;
        }


       
        /// <summary>
        /// OnCreateView regains control at the first await. The adapter is attached only after
        /// loading ends. If loading throws, dataList keeps whatever it held before (empty on first
        /// use), and the list is still bound to it.
        /// </summary>
        private async void visualiseView(View layout)
        {

            TextView languageTitle = layout.FindViewById<TextView>(Resource.Id.lblSelectedLanguage);
            languageTitle.Text = selectedLanguageTitle;

            try
            {
                await getDataFromXML();
            }
            catch (Exception)
            {
                AlertLoading.Dismiss();
                Toast.MakeText(Activity, "there seems to be a problem with your internet connection", ToastLength.Long)
                    .Show();
            }

            ListView listView = layout.FindViewById<ListView>(Resource.Id.allsurah_ListView);
            listView.Adapter = new chapters_Adapter(Activity, dataList);
            listView.ItemClick += lst_ItemClicked;

            
        }

        void lst_ItemClicked(object sender, ListView.ItemClickEventArgs e)
        {
             // Indexes the same static dataList the adapter was given, so e.Position matches the
             // tapped row.
             selectedSurahClass = dataList[e.Position];

            var intent = new Intent(Activity, typeof(Details));
            intent.PutExtra("selectedRowPosition", e.Position);
            intent.AddFlags(ActivityFlags.NewTask);
            StartActivity(intent);   

        }

        /// <summary>
        /// A stored empty string selects the English defaults. A stored null matches neither
        /// branch, so both fields keep their empty initial values. An empty URL makes the Uri
        /// constructor throw, and visualiseView catches that.
        /// </summary>
        private void getSelectedLanguageFeedURL()
        {
            if (WriteReadFile.GetString("VideoFeedURL") == string.Empty)
            {
                selectedLanguageTitle = "English";
                VideoFeedURL = "http://content.example/Quran/XML/VideoFeeds/Languages/English.xml";
            }
            else
            {
                if (WriteReadFile.GetString("VideoFeedURL") != null)
                {
                    selectedLanguageTitle = WriteReadFile.GetString("selectedLanguageTitle");
                    VideoFeedURL = WriteReadFile.GetString("VideoFeedURL");
                }
            }
        }

        async Task getDataFromXML()
        {
            // Task.Run moves the download and XML parsing off the UI thread. The await then
            // resumes on the captured UI context, where the dialog is dismissed.
            var allSuccessful = await Task.Run(async () =>
            {
                

                // Replaces the static list with a new collection instead of filling the old one,
                // so the adapter created afterwards sees the new items.
                dataList = await LoadDataForLanguages(VideoFeedURL);

                

                return true;
            });
            // Always true once the task completes; a failure inside the task throws at the await
            // instead, to the catch in visualiseView.
            if (allSuccessful) {

                if (AlertLoading.IsShowing)
                {
                    AlertLoading.Dismiss();
                }
            }

        }

        /// <summary>
        /// Static, so it is shared by every instance and keeps the last loaded feed.
        /// </summary>
        static ObservableCollection<SurahCustomClass> dataList = new ObservableCollection<SurahCustomClass>();

        /// <summary>
        /// A non-success status code returns an empty collection. Network errors, malformed XML and
        /// a missing child element throw instead, because Element returns null before .Value is
        /// read.
        /// </summary>
        public static async Task<ObservableCollection<SurahCustomClass>> LoadDataForLanguages(string downloadUri)
        {
            HttpResponseMessage response = null;

            using HttpClient httpClient = new HttpClient();

            Uri uri = new Uri(downloadUri, UriKind.Absolute);

            ObservableCollection<SurahCustomClass> values = new ObservableCollection<SurahCustomClass>();
            List<SurahCustomClass> data = null;

            response = await httpClient.GetAsync(uri);
            using (response)
            {
                if (response.IsSuccessStatusCode)
                {
                    using (Stream stream = await response.Content.ReadAsStreamAsync())
                    {
                        var doc = XDocument.Load(stream);
                        // Elements matches only direct children. With a root LorvoNor holding two
                        // Quran children, this yields two items, and deeper Quran elements are
                        // ignored.
                        data =
                            (from q in doc.Elements("LorvoNor").Elements("Quran")

                             select new SurahCustomClass
                             {
                                 // Most element names match the property names, except
                                 // ShortSurahDesc and LongSurahDesc, which fill ShortDesc and
                                 // LongDesc.
                                 ID = q.Element("ID").Value,
                                 Title = q.Element("Title").Value,
                                 VideoURL = q.Element("VideoURL").Value,
                                 TransparentImageURL = q.Element("TransparentImageURL").Value,
                                 ShortDesc = q.Element("ShortSurahDesc").Value,
                                 LongDesc = q.Element("LongSurahDesc").Value,
                                 Verses = q.Element("Verses").Value,
                                 RevelationEra = q.Element("RevelationEra").Value,

                             }).ToList();
                    }
                }
            }

            // Still null when the response status was not successful, so an empty collection is
            // returned.
            if (data != null)
            {
                // Copies each parsed item into a fresh object so the returned collection never
                // shares instances with the parsed list.
                foreach (SurahCustomClass surah in data)
                {

                    SurahCustomClass dataListItem = new SurahCustomClass();
                    dataListItem.ID = surah.ID;
                    dataListItem.Title = surah.Title;
                    dataListItem.VideoURL = surah.VideoURL;
                    dataListItem.ShortDesc= surah.ShortDesc;
                    dataListItem.LongDesc = surah.LongDesc;
                    dataListItem.RevelationEra = surah.RevelationEra;
                    dataListItem.Verses = surah.Verses;
                    dataListItem.TransparentImageURL = surah.TransparentImageURL;
                    values.Add(dataListItem);
                }
            }
            return values;
        }

        /// <summary>
        /// Called first in OnCreateView because getDataFromXML and the catch in visualiseView both
        /// dereference AlertLoading.
        /// </summary>
        private void ShowLoadingDialog()
        {
            //Creating Alert Loading Dialog
            AlertLoading = new AlertDialog.Builder(Activity).Create();
            AlertLoading.SetTitle("Refreshing...");
            AlertLoading.Show();
        }
    }
}
