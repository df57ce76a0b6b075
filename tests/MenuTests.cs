/*
 * Checks the menu scenes (home, mode picker and mission screen), then the rewarded videos and the
 * Chartboost interstitials. Each test opens its scene through Play.Open. It clears PlayerPrefs,
 * marks a video as ready and finishing, and loads MainMenu first, so COIN starts at the 500 the
 * home menu seeds. Coin rewards therefore read as 500 plus whatever a video pays. Scene changes
 * are read after a few 0.2 s frames.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

public class HomeMenu
{
    [Fact]
    public void CoinsAreSeededOnTheFirstLaunchOnlyAndShown()
    {
        Play.Open("MainMenu");
        Assert.Equal(500, PlayerPrefs.GetInt("COIN"));
        // On the first launch there is no COIN key, so 500 is seeded and shown.
        Assert.Equal("500", Play.Find<UiControllerScript>().coinlebel.text);

        // A stored 0 is kept and shown as 0 rather than being treated as a first launch.
        Play.Open("MainMenu", () => PlayerPrefs.SetInt("COIN", 0));
        Assert.Equal("0", Play.Find<UiControllerScript>().coinlebel.text);
    }

    [Fact]
    public void SpecialOfferHidesOnceTakenAndBackClosesItsPrompt()
    {
        Play.Open("MainMenu");
        Assert.True(Play.Find<UiControllerScript>().specialofferButton.activeSelf);

        // A specialOffer of 1 marks the offer as taken.
        Play.Open("MainMenu", () => PlayerPrefs.SetInt("specialOffer", 1));
        var ui = Play.Find<UiControllerScript>();
        Assert.False(ui.specialofferButton.activeSelf);
        // BAckSpecial shrinks the prompt to zero scale and hides the blue background.
        ui.BAckSpecial();
        Assert.Equal(Vector3.zero, ui.SpecialOfferprompt.transform.localScale);
        Assert.False(ui.bluebg.activeSelf);
    }

    [Theory]
    [InlineData(0, false)]
    [InlineData(1, true)]
    public void PlayShowsAnInterstitialUnlessNoAddThenLoadsTheGarage(int noAdd, bool stillCached)
    {
        Play.Open("MainMenu", () => PlayerPrefs.SetInt("noAdd", noAdd));
        // With auto caching off, a shown interstitial leaves the cache empty. So a cached
        // interstitial afterwards means none was shown.
        Chartboost.setAutoCacheAds(false);
        var ui = Play.Find<UiControllerScript>();
        ui.PLAY();
        Assert.Equal(stillCached, Chartboost.hasInterstitial(CBLocation.Default));
        Assert.True(ui._loadingScreen.activeSelf);
        // Run(1) is five frames, which is enough for the garage to load.
        Play.Run(1);
        Assert.Equal("GarageScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShopIsOpenedFromHome()
    {
        Play.Open("MainMenu");
        // InApp records where the shop was opened from before it loads SHOP.
        Play.Find<UiControllerScript>().InApp();
        Play.Run(0.2f);
        Assert.Equal("fromHome", PlayerPrefs.GetString("shop"));
        Assert.Equal("SHOP", SceneManager.GetActiveScene().name);
    }
}

public class ModePicker
{
    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void FreeModeRewardMarkerShowsOnlyWithAds(int noAdd, bool shown)
    {
        Play.Open("modeScene", () => PlayerPrefs.SetInt("noAdd", noAdd));
        Assert.Equal(shown, Play.Find<modeScript>().FreeModeRewardSprite.activeSelf);
    }

    [Fact]
    public void ChallengeOpensTheMissionScreen()
    {
        Play.Open("modeScene");
        Play.Find<modeScript>().ChallangeMode();
        Play.Run(0.2f);
        // MODE is stored with the spelling Challange, the same value Play.Challenge sets.
        Assert.Equal("Challange", PlayerPrefs.GetString("MODE"));
        Assert.Equal("missionScene", SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData(0, 1000)]
    [InlineData(1, 500)]
    public void FreeLoadsFreeModeAndPaysItsVideoUnlessNoAdd(int noAdd, int coins)
    {
        Play.Open("modeScene", () => PlayerPrefs.SetInt("noAdd", noAdd));
        var mode = Play.Find<modeScript>();
        mode.FreeMode();
        Assert.Equal("Free", PlayerPrefs.GetString("MODE"));
        // With ads on, the free-mode video pays 500 on top of the seeded 500. A noAdd of 1 skips
        // the video and leaves 500.
        Assert.Equal(coins, PlayerPrefs.GetInt("COIN"));
        Assert.True(mode._loadingScreen.activeSelf);
        Play.Run(1);
        Assert.Equal("freemode", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackAndTheEscapeKeyOpenTheGarage()
    {
        Play.Open("modeScene");
        Play.Find<modeScript>().Back();
        Play.Run(0.2f);
        Assert.Equal("GarageScene", SceneManager.GetActiveScene().name);

        Play.Open("modeScene");
        // Escape is recorded as released in Input.keysUp, and two frames let the scene react and
        // load.
        Input.keysUp.Add(KeyCode.Escape);
        Play.Run(0.4f);
        Assert.Equal("GarageScene", SceneManager.GetActiveScene().name);
    }
}

public class MissionScreen
{
    [Fact]
    public void AnOpenLevelLoadsGameplayAndALockedOneDoesNothing()
    {
        // A MISSION of 2 opens levels up to 3 (MISSION + 1), so level 4 is locked.
        Play.Open("missionScene", () => PlayerPrefs.SetInt("MISSION", 2));
        level.levelScript.SelectLevel(4);
        Play.Run(0.2f);
        Assert.Equal("missionScene", SceneManager.GetActiveScene().name);
        // A locked tap leaves Levelno unset, which reads as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("Levelno"));

        level.levelScript.SelectLevel(3);
        Play.Run(0.2f);
        Assert.Equal("gameplay", SceneManager.GetActiveScene().name);
        Assert.Equal(3, level.levelno);
        Assert.Equal(3, PlayerPrefs.GetInt("Levelno"));
    }

    [Fact]
    public void TheYesVideoAddsCoinsAndClosesThePrompt()
    {
        Play.Open("missionScene");
        // Yes plays a finished video: the seeded 500 plus 500 gives 1000.
        Play.Button("yes").ShowRewardedAd();
        Assert.Equal(1000, PlayerPrefs.GetInt("COIN"));
        Assert.False(level.levelScript.rewardPrompt.activeSelf);
        Assert.Equal("1000", level.levelScript.coinlebel.text);
    }
}

public class RewardedVideos
{
    [Theory]
    [InlineData(ShowResult.Skipped)]
    [InlineData(ShowResult.Failed)]
    public void AVideoNotFinishedGivesNothing(ShowResult result)
    {
        Play.Open("modeScene");
        Advertisement.result = result;
        Play.Button("FreeCash").ShowRewardedAd();
        // Only a Finished result pays, so coins stay at the seeded 500.
        Assert.Equal(500, PlayerPrefs.GetInt("COIN"));
    }

    [Fact]
    public void AVideoNotReadyShowsTheNoAdsTextForASecond()
    {
        Play.Open("modeScene");
        Advertisement.ready = false;
        var ad = Play.Button("FreeCash");
        ad.ShowRewardedAd();
        Assert.True(ad.noAdstext.activeSelf);
        // The text is still shown after 0.8 s and gone by 1 s.
        Play.Run(0.8f);
        Assert.True(ad.noAdstext.activeSelf);
        Play.Run(0.2f);
        Assert.False(ad.noAdstext.activeSelf);
        Assert.Equal(500, PlayerPrefs.GetInt("COIN"));
    }

    [Theory]
    [InlineData(0, 1000, true)]
    [InlineData(1, 500, false)]
    public void FreeCashAndTheDefaultAdPlayNothingWhileNoAdd(int noAdd, int coins, bool played)
    {
        Play.Open("modeScene", () => PlayerPrefs.SetInt("noAdd", noAdd));
        var ad = Play.Button("FreeCash");
        ad.FreeCashMenu();
        Assert.Equal(coins, PlayerPrefs.GetInt("COIN"));
        // Printed captures console output. The video line appears only with ads on.
        Assert.Equal(played, Play.Printed(ad.ShowDefaultAd).Contains("Advertisement: video"));
    }
}

public class Interstitials
{
    [Fact]
    public void ALaterChartAdsDestroysItselfAndTheFirstStaysAcrossScenes()
    {
        Play.Open("MainMenu");
        var first = chart_Ads.chart_AdsInstance;
        SceneManager.LoadScene("modeScene");
        Play.Run(0.2f);
        SceneManager.LoadScene("MainMenu");
        Play.Run(0.2f);
        // Unity's bool conversion is false for a destroyed object, so this checks that the first
        // instance is still alive after two scene loads.
        Assert.True(first);
        Assert.Same(first, chart_Ads.chart_AdsInstance);
        Assert.Single(Object.FindObjectsOfType<chart_Ads>());
    }

    [Fact]
    public void ShowAdsShowsACachedInterstitialElseCachesOne()
    {
        Play.Open("MainMenu");
        Chartboost.setAutoCacheAds(false);
        // The first call finds a cached interstitial and shows it. With auto caching off none is
        // left, so the second call caches one instead of showing it.
        Assert.Contains("interstitial", Play.Printed(chart_Ads.chart_AdsInstance.ShowAds));
        Assert.False(Chartboost.hasInterstitial(CBLocation.Default));
        Assert.DoesNotContain("interstitial", Play.Printed(chart_Ads.chart_AdsInstance.ShowAds));
        Assert.True(Chartboost.hasInterstitial(CBLocation.Default));
    }
}
