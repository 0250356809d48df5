/*
 * Drives the menu scene through Play, first checking its opening state: music, which word lists
 * are owned, the banner and the animations. It then covers the variants read from the save after a
 * reload. It also covers the flows that leave or change the menu: loading a list into the game,
 * buying a list through Billing.Store, buying and choosing writing paper with stars, the promo
 * link and push startup. Ownership of a list is read from its colour, red for owned and gray for
 * locked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MenuOpensWithMusicOwnedListBookSplatsPulseAndBanner()
    {
        Play.Load("menu");
        MainMenu menu = Play.Find<MainMenu>();
        // The music is one of two tracks and loops.
        Assert.Contains(menu.MusicAudioSource.clip.name, new[] { "music/bgm1", "music/bgm2" });
        Assert.True(menu.MusicAudioSource.loop);
        Assert.Equal(Color.red, Play.Get<Image>("preprimer").color);
        Assert.All(new[] { "primer", "firstgrade", "secondgrade" }, list => Assert.Equal(Color.gray, Play.Get<Image>(list).color));
        Assert.True(menu.admobManager.bannerView.IsShowing);
        Play.Device("wait 10");
        Assert.Equal(Vector3.one, menu.bookTransistion.transform.localScale);
        // After 10 s the splat count is between 17 and 20, and at least one image has been scaled
        // away from 1.
        Assert.InRange(menu.splatManager.splats.Count, 17, 20);
        Assert.Contains(menu.Images.transform.Cast<Transform>(), image => image.localScale != Vector3.one);
    }

    [Fact]
    public void SavedPaperIsShownAndNoBannerOnceAPurchaseWasMade()
    {
        Play.Load("menu");
        // Purchase and paper are set and then the scene is reloaded, so the menu reads them when
        // it starts.
        GameData.instance.MadeAPurchase = true;
        GameData.instance.CurrentWritingPaper = "grid";
        SceneManager.LoadScene("menu");
        Play.Device("wait 1");
        MainMenu menu = Play.Find<MainMenu>();
        Assert.False(menu.admobManager.gameObject.activeSelf);
        Assert.Null(menu.admobManager.bannerView);
        Assert.Equal("grid", menu.BackgroundImage.sprite.name);
        Assert.Equal(Image.Type.Tiled, menu.BackgroundImage.type);
    }

    [Fact]
    public void OwnedListLoadsTheGameAndLockedListOpensThePurchasePanel()
    {
        // A one-word list of "unset" makes it visible whether a list click replaced Word.words.
        Play.Load("menu", "unset");
        MainMenu menu = Play.Find<MainMenu>();
        // Clicking a locked list opens the purchase panel and leaves the word list as it was.
        Play.Device("click primer");
        Assert.True(menu.iapPanel.gameObject.activeSelf);
        Assert.Equal("unset", Word.words[0]);
        // Clicking an owned list replaces the words with its 39 entries, clears the splats, starts
        // shrinking the book, and after 1 s the game scene is running.
        Play.Device("wait 2", "click preprimer");
        Assert.Equal(39, Word.words.Count);
        Assert.Empty(menu.splatManager.splats);
        Assert.True(menu.bookTransistion.transform.localScale.x < 1);
        Play.Device("wait 1");
        Assert.NotNull(Play.Find<GameController>());
    }

    [Fact]
    public void PurchaseUnlocksTheListOnlyWhenTheStoreAnswersPaid()
    {
        Play.Load("menu");
        MainMenu menu = Play.Find<MainMenu>();
        // While the store does not answer paid, nothing is granted and the panel stays open.
        Play.Device("click primer", "click buy-primer");
        Assert.False(GameData.instance.HasItem("primer"));
        Assert.True(menu.iapPanel.gameObject.activeSelf);
        Billing.Store.AnswerPaidForTests(true);
        // The finally restores the unpaid answer, so later tests see the default store.
        try { Play.Device("click buy-primer"); }
        finally { Billing.Store.AnswerPaidForTests(false); }
        Assert.True(GameData.instance.HasItem("primer"));
        Assert.True(GameData.instance.MadeAPurchase);
        Assert.False(menu.iapPanel.gameObject.activeSelf);
        // Only the bought list turns red.
        Assert.Equal(Color.red, Play.Get<Image>("primer").color);
        Assert.Equal(Color.gray, Play.Get<Image>("firstgrade").color);
    }

    [Fact]
    public void PaperIsBoughtOnceWithStarsThenChosenAndSaved()
    {
        Play.Load("menu");
        MainMenu menu = Play.Find<MainMenu>();
        GameData data = GameData.instance;
        data.Stars = 7;
        Play.Device("click Papers");
        Assert.True(menu.BackgroundMenu.gameObject.activeSelf);
        // With 7 stars, clicking grid neither buys nor selects it.
        Play.Device("click grid");
        Assert.False(data.HasItem("grid"));
        Assert.Null(data.CurrentWritingPaper);
        // The first click on dots buys it, taking 5 stars (7 to 2), and the second selects it; the
        // paper is shown tiled.
        Play.Device("click dots", "click dots");
        Assert.Equal(2, data.Stars);
        Assert.Equal("dots", data.CurrentWritingPaper);
        Assert.Equal("dots", menu.BackgroundImage.sprite.name);
        Assert.Equal(Image.Type.Tiled, menu.BackgroundImage.type);
    }

    [Fact]
    public void PromoIconOpensTheStorePage()
    {
        Play.Load("menu");
        // Cleared so the assertion sees only the URL opened by the promo click.
        Application.openedURL = null;
        Play.Device("click PromoIcon");
        Assert.Contains("/store/apps/details?id=", Application.openedURL);
    }

    [Fact]
    public void StarSpinsAndPushNotificationsStart()
    {
        // Reset before loading so the flag proves that the menu start sets it.
        OneSignal.Started = false;
        Play.Load("menu");
        Transform star = Play.Object("Star").transform;
        Vector3 before = star.eulerAngles;
        Play.Device("wait 0.5");
        Assert.NotEqual(before, star.eulerAngles);
        Assert.True(OneSignal.Started);
        Assert.Equal("YOUR_ONESIGNAL_APP_ID", OneSignal.AppId);
    }
}
