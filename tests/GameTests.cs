/*
 * Runs Program.Main as a console program and checks what it prints, with standard output and error
 * collected in one log. The engine's objects, timers and time, and PlayerPrefs, are static, so
 * they are reset before each test to keep tests from affecting each other.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests
{
    StringWriter log = new();

    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
        Console.SetError(log);
    }

    string Run(string input, params string[] args)
    {
        // Clearing first makes each call return only its own output, so one test can run Main
        // twice; empty input ends the shop loop after the opening status line.
        log.GetStringBuilder().Clear();
        Console.SetIn(new StringReader(input));
        Program.Main(args);
        return log.ToString();
    }

    [Fact]
    public void ShopReopensOnTheChosenGun()
    {
        PrefsManager.setGunStatus(2, PrefsManager.unLocked);
        Run("OnClickGunButton 2", "shop", "300");
        // Engine state is reset but PlayerPrefs are kept, so the second run adds 0 to the saved
        // 300 and must reopen on gun 2, already unlocked, showing Play.
        Engine.Reset();
        Assert.Equal("cash 300, gun 2 shows Play, canvas True\n", Run("", "shop", "0"));
    }

    [Fact]
    public void BuyingChargesOnYesWithEnoughCashAndClicks()
    {
        // With 400 cash, gun 0 at 250 is charged only on OnClickYes, leaving 150, so gun 1 at 500
        // shows NotEnoughCash; each click line precedes its status line because status prints
        // after the frames.
        Assert.Equal("""
        cash 400, gun 0 shows Buy Price, canvas True
        click
        cash 400, gun 0 shows Buy Price BuyPopUp, canvas False
        click
        cash 400, gun 0 shows Buy Price, canvas True
        click
        cash 400, gun 0 shows Buy Price BuyPopUp, canvas False
        click
        cash 150, gun 0 shows Play, canvas True
        click
        cash 150, gun 1 shows Buy Price, canvas True
        click
        cash 150, gun 1 shows Buy Price NotEnoughCash, canvas False
        click
        cash 150, gun 1 shows Buy Price, canvas True

        """, Run("OnClickBuy\nOnClickNo\nOnClickBuy\nOnClickYes\nOnClickGunButton 1\nOnClickBuy\nOnClickNotEnoughCashOK", "shop", "400"));
    }

    [Fact]
    public void NoClickSoundWhenSoundsAreOff()
    {
        // No frame runs here, so the shop has had only Awake and OnEnable before Sounds is turned
        // off and the click is made.
        WeaponSelection shop = Program.BuildShop(0);
        PlayerPrefs.SetString("Sounds", "False");
        shop.OnClickNo();
        Assert.Equal("", log.ToString());
    }

    [Fact]
    public void BulletSlowsDownOnlyWhenAimedAtABody()
    {
        string output = Run("", "bullet", "Body", "3");
        Assert.Contains("0.51s timeScale 1.0249996 z 0.64 attached True blur True shows Cam\n", output);
        Assert.Contains("2.01s timeScale 0.5 z 2.00 attached False blur False shows Cam Explosion\n", output);
        Assert.EndsWith("5.61s timeScale 1 bullet False camera False\n", output);
        Engine.Reset();
        // The reset clears the time and timeScale left by the first run before firing at a Wall 10
        // units away.
        output = Run("", "bullet", "Wall", "10");
        Assert.Contains("4.50s timeScale 1 z 8.51 attached True blur False shows \n", output);
        Assert.EndsWith("5.02s timeScale 1 bullet False camera False\n", output);
    }
}
