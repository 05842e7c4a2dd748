/*
 * Tests the app end to end against the stub framework. The static constructor points
 * LocalApplicationData at a temporary folder holding files named VideoFeedURL and
 * selectedLanguageTitle, and serves the English feed over a local HTTP listener. Open launches
 * MainActivity on a MainThread, which returns only once posted work and async void operations are
 * done, so the loaded screen can be read.
 */
using System;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Widget;
using com.lorvonor;
using Xunit;

// One class, as Chapters keeps its chapters in static fields.
public class AppTests
{
    const string Feed = "http://127.0.0.1:8765/English.xml";

    static AppTests()
    {
        var settings = Directory.CreateTempSubdirectory().FullName;
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", settings);
        File.WriteAllText(settings + "/VideoFeedURL", Feed);
        File.WriteAllText(settings + "/selectedLanguageTitle", "Saved title");

        var feed = File.ReadAllBytes(AppContext.BaseDirectory + "English.xml");
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:8765/");
        listener.Start();
        Task.Run(() =>
        {
            while (true)
            {
                var context = listener.GetContext();
                // Only the exact feed address gets 200 and the file's bytes; any other path, such
                // as the Missing feed in the last test, gets 404 and an empty body.
                context.Response.StatusCode = context.Request.Url.ToString() == Feed ? 200 : 404;
                context.Response.Close(context.Response.StatusCode == 200 ? feed : [], false);
            }
        });
    }

    static Activity Open()
    {
        MainThread.Run(() =>
        {
            var phone = new Context();
            phone.StartActivity(new Intent(phone, typeof(MainActivity)));
        });
        return Activity.Top;
    }

    [Fact]
    public void OpeningShowsTheSavedTitleAndARowPerChapter()
    {
        Assert.Equal("Saved title\nAl-Fatiha - The Opening\nAl-Baqarah - The Cow", Open().Screen);
        Assert.False(Chapters.AlertLoading.IsShowing);
    }

    [Fact]
    public void TappingAChapterOpensItsDetails()
    {
        Open().FindViewById<ListView>(Resource.Id.allsurah_ListView).PerformItemClick(1);

        Assert.Equal("Al-Baqarah\n286\nMedinan\nThe longest chapter.", Activity.Top.Screen);
        Assert.Equal("2", Chapters.selectedSurahClass.ID);
    }

    [Fact]
    public async Task LoadDataForLanguagesFillsEachFieldAndGivesNoChaptersOnAFailedAnswer()
    {
        // Index 1 is the second chapter, Al-Baqarah; a 404 answer must give an empty list rather
        // than an exception.
        var chapter = (await Chapters.LoadDataForLanguages(Feed))[1];
        Assert.Equal(new[] { "2", "Al-Baqarah", "video/2.mp4", "image/2.png", "The Cow", "The longest chapter.", "286", "Medinan" },
            new[] { chapter.ID, chapter.Title, chapter.VideoURL, chapter.TransparentImageURL, chapter.ShortDesc, chapter.LongDesc, chapter.Verses, chapter.RevelationEra });

        Assert.Empty(await Chapters.LoadDataForLanguages(Feed.Replace("English", "Missing")));
    }
}
