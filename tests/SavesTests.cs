/*
 * Checks the coin, character and high-score saves and the hex colour readers. The constructor
 * starts the first scene and runs one frame before each test, with no saved settings, and every
 * saved value lives in the in-memory PlayerPrefs.
 */
using UnityEngine;
using Xunit;

/// <summary>Coins, characters and the high score kept in PlayerPrefs, and the colour reader.</summary>
public class SavesTests : Play
{
    public SavesTests()
    {
        Start();
        Frames(1);
    }

    [Fact]
    public void CoinsAreAddedAndACharacterIsBoughtOnlyWhenLockedAndAffordable()
    {
        CoinController coins = CoinController.instance;
        coins.SetCoinToDevice(150);
        coins.AddCoinToDevice(20);
        // 150 + 20 makes 170, so 210 means a watched video adds 40.
        coins.AddCoinWatchVideo();
        Assert.Equal(210, coins.GetCoinFromDevice());

        // BuyCR(true) must change nothing, while BuyCR(false) costs 200 (210 to 10) and fails once
        // fewer coins remain.
        Assert.False(coins.BuyCR(true));
        Assert.Equal(210, coins.GetCoinFromDevice());
        Assert.True(coins.BuyCR(false));
        Assert.Equal(10, coins.GetCoinFromDevice());
        Assert.False(coins.BuyCR(false));
        Assert.Equal(10, coins.GetCoinFromDevice());
        Frames(1);
        // After a frame the controller's cached _coin must match the saved count.
        Assert.Equal(10, coins._coin);
    }

    [Fact]
    public void FirstRunChoosesCharacterOneAndUnlocksItAloneThenOneAtATime()
    {
        CharacterSave characters = CharacterSave.instance;
        Assert.Equal(1, characters.GetCR());
        // A fresh run must have twelve characters with only the first unlocked.
        Assert.Equal(new[] { true, false, false, false, false, false, false, false, false, false, false, false }, characters.IsUnlockCR);

        characters.SetCR(4);
        characters.SetCR_Lock(4);
        characters.SetCR_Lock(12);
        // A character never unlocked reads 0.
        Assert.Equal(0, characters.GetCR_Lock(5));
        Frames(1);
        Assert.Equal(4, characters.ChooseID);
        Assert.Equal(new[] { true, false, false, true, false, false, false, false, false, false, false, true }, characters.IsUnlockCR);

        // Clearing character one's key and then calling SetCR_Lock(13), past the twelve
        // characters, must leave character one reading 1.
        PlayerPrefs.SetInt(CharacterSave.CR1, 0);
        characters.SetCR_Lock(13);
        Assert.Equal(1, characters.GetCR_Lock(1));
    }

    [Fact]
    public void HighScoreStartsAtZeroAndIsKept()
    {
        HighScoreController highScore = HighScoreController.instance;
        Assert.Equal(0, highScore.GetHSFromDevice());
        highScore.SetHSToDevice(42);
        Frames(1);
        Assert.Equal(42, highScore._hs);
        Assert.Equal(42, highScore.GetHSFromDevice());
    }

    [Fact]
    public void HexColoursAreReadWithOrWithoutPrefixAndAlpha()
    {
        Color32 expected = new Color32(0x12, 0xAB, 0xFF, 255);
        foreach (System.Func<string, Color> read in new System.Func<string, Color>[] { C_NextBall.hexToColor, Enemy.hexToColor })
        {
            Assert.Equal((Color)expected, read("#12ABFF"));
            Assert.Equal((Color)expected, read("0x12abff"));
            // Both readers must give the same colours; six digits mean alpha 255, and an eighth
            // pair of digits sets alpha, here 0x80.
            Assert.Equal((Color)new Color32(0x12, 0xAB, 0xFF, 0x80), read("12ABFF80"));
        }
    }
}
