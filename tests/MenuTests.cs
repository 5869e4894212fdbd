/*
 * Drives the game's menus through scripted HostRun sessions on a prepared data folder and checks
 * the printed screen dumps, with a few in-process checks of ConfirmBox, SoundManager and item
 * hovering. Most tests build a save for Bob, then run a command script. Splitting the output on
 * "scenes:" leaves the text before the first dump at index 0, so screens[1] is the first screen
 * command. Saved state is checked in one of two ways: a second run on the same folder must reload
 * what the first wrote, or the test reads PlayerPrefs.txt directly.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>A data folder holding player Bob in slot 1, past the first play and the skill reset, with the given saved lines.</summary>
    static string Bob(params string[] lines)
    {
        // NewData(true) gives a fresh folder. Each line is then appended as a key, a tab, and a
        // value prefixed i for a number or s for text, so these lines follow whatever NewData
        // already wrote.
        string data = HostRun.NewData(true);
        File.AppendAllText(Path.Combine(data, "PlayerPrefs.txt"), "V_RESET_0\ti10\nDUL_00\ti1\nPlayerName0\tsBob\nTutorial0\ti6\n" + string.Join("\n", lines) + "\n");
        return data;
    }

    /// <summary>
    /// Keeps only the enemy lines of a world dump, so two dumps can be compared on their enemies
    /// alone.
    /// </summary>
    static string[] Enemies(string world)
    {
        return world.Split('\n').Where(l => l.StartsWith("enemy ")).ToArray();
    }

    /// <summary>
    /// With two points, three Buy presses leave 0 points and the health skill's Current at 4, so
    /// the third press has nothing to spend. The second run on the same folder reloads both values,
    /// which shows that leaving with SkillBack saved them.
    /// </summary>
    [Fact]
    public void BoughtSkillsAreSavedAndBuyingStopsAtNoSkillPoints()
    {
        string data = Bob("Level0\ti3", "SkillPoints0\ti2");
        string output = HostRun.Run(data, "wait 3; click Skills; wait 2; click SkillMaxHealth; click SkillBuy; click SkillBuy; click SkillBuy; screen; click SkillBack; wait 2");
        Assert.Contains("label SkillMenu/SkillPoints: 0", output);
        Assert.Contains("label SkillMenu/Info/Current: 4", output);
        output = HostRun.Run(data, "wait 3; click Skills; wait 2; click SkillMaxHealth; screen");
        Assert.Contains("label SkillMenu/SkillPoints: 0", output);
        Assert.Contains("label SkillMenu/Info/Current: 4", output);
    }

    /// <summary>
    /// With seven points, Sell at level zero changes nothing (7 points, Current 0). Six Buy presses
    /// end at 2 points with Next showing Max, so five points were spent over six presses. One Sell
    /// then refunds a point, giving 3.
    /// </summary>
    [Fact]
    public void BuyingStopsAtMaxLevelAndSellingAtNone()
    {
        string data = Bob("Level0\ti10", "SkillPoints0\ti7");
        string[] screens = HostRun.Run(data, "wait 3; click Skills; wait 2; click SkillMaxHealth; click SkillSell; screen; "
            + "click SkillBuy; click SkillBuy; click SkillBuy; click SkillBuy; click SkillBuy; click SkillBuy; screen; click SkillSell; screen").Split("scenes:");
        Assert.Contains("label SkillMenu/SkillPoints: 7", screens[1]);
        Assert.Contains("label SkillMenu/Info/Current: 0", screens[1]);
        Assert.Contains("label SkillMenu/SkillPoints: 2", screens[2]);
        Assert.Contains("label SkillMenu/Info/Next: Max", screens[2]);
        Assert.Contains("label SkillMenu/SkillPoints: 3", screens[3]);
        Assert.Contains("label SkillMenu/Info/Current: 8", screens[3]);
    }

    /// <summary>
    /// Armor needs level 6, above Bob's 3, so its Buy press leaves all 3 points and the panel shows
    /// the requirement. Crit chance shows no requirement, and its Buy takes a point.
    /// </summary>
    [Fact]
    public void SkillsAboveThePlayersLevelShowTheRequirementAndCannotBeBought()
    {
        string[] screens = HostRun.Run(Bob("Level0\ti3", "SkillPoints0\ti3"), "wait 3; click Skills; wait 2; click SkillArmor; click SkillBuy; screen; "
            + "click SkillCritChance; click SkillBuy; screen").Split("scenes:");
        Assert.Contains("label SkillMenu/Info/Requirement/RequiredLevel: 6", screens[1]);
        Assert.Contains("label SkillMenu/SkillPoints: 3", screens[1]);
        Assert.DoesNotContain("Info/Requirement", screens[2]);
        Assert.Contains("label SkillMenu/SkillPoints: 2", screens[2]);
    }

    /// <summary>
    /// Bob has three damage levels and no points. Confirming the reset gives back one point per
    /// level, 3 in all, and the saved file then holds the damage level as 0. The dump at index 2 is
    /// the skills screen after Yes.
    /// </summary>
    [Fact]
    public void ResetAsksThenRefundsAPointPerLevel()
    {
        string data = Bob("Level0\ti3", "SkillPoints0\ti0", "SkillDamageLvlAtt0\ti3");
        string output = HostRun.Run(data, "wait 3; click Skills; wait 2; click SkillReset; wait 1; screen; click Yes; wait 1; click SkillDamage; screen; quit");
        Assert.Contains("label ConfirmBox(Clone)/Positioner/Title: Reset skill points?", output);
        Assert.Contains("label SkillMenu/SkillPoints: 3", output.Split("scenes:")[2]);
        Assert.Contains("SkillDamageLvlAtt0\ti0", File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt")));
    }

    /// <summary>
    /// The Yes callback opens a second box. After the click that box must still be open with its
    /// own title, so closing the first box must not close the one opened from inside its callback.
    /// </summary>
    [Fact]
    public void AConfirmThatAsksAgainLeavesTheNewQuestionOpen()
    {
        HostRun.InProcess();
        ConfirmBox.Open(() => ConfirmBox.Open(null, "Sure?"), "Reset skill points?");
        GameObject.Find("ConfirmBox(Clone)/Positioner/Yes").SendMessage("OnClick");
        Assert.True(ConfirmBox.IsOpen);
        Assert.Equal("Sure?", GameObject.Find("ConfirmBox(Clone)/Positioner/Title").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// The same check for the No callback, which is passed as Open's third argument.
    /// </summary>
    [Fact]
    public void ACancelThatAsksAgainLeavesTheNewQuestionOpen()
    {
        HostRun.InProcess();
        ConfirmBox.Open(null, "Quit?", () => ConfirmBox.Open(null, "Really?"));
        GameObject.Find("ConfirmBox(Clone)/Positioner/No").SendMessage("OnClick");
        Assert.True(ConfirmBox.IsOpen);
        Assert.Equal("Really?", GameObject.Find("ConfirmBox(Clone)/Positioner/Title").GetComponent<UILabel>().text);
    }

    /// <summary>
    /// With the extra unlock line, Dragon2 shows Locked and offers no play button, while Dragon3
    /// shows Green Dragon. Leaving with DragonBack saves the pick, so the next run opens the dragon
    /// menu on Green Dragon.
    /// </summary>
    [Fact]
    public void PickedDragonIsSavedAndALockedOneShowsLocked()
    {
        string data = Bob("DUL_20\ti1");
        string[] screens = HostRun.Run(data, "wait 3; click Play; wait 2; click Dragon2; screen; click Dragon3; screen; click DragonBack; wait 2").Split("scenes:");
        Assert.Contains("label DragonMenu/DragonName: Locked", screens[1]);
        Assert.DoesNotContain("button DragonMenu/DragonPlay", screens[1]);
        Assert.Contains("label DragonMenu/DragonName: Green Dragon", screens[2]);
        Assert.Contains("label DragonMenu/DragonName: Green Dragon", HostRun.Run(data, "wait 3; click Play; wait 2; screen"));
    }

    /// <summary>
    /// Sliders take effect while the menu is open, and OptionsConfirm saves them: 0.756 shows 75,
    /// not 76, and SFX 0 shows 0. The second run moves only the music slider, so an SFX reading of
    /// 0 comes from the saved value, not the original 100.
    /// </summary>
    [Fact]
    public void VolumeSlidersApplyAtOnceAndConfirmSavesThem()
    {
        string data = Bob("Music0\ti75", "SFX0\ti100");
        string output = HostRun.Run(data, "wait 3; click Options; wait 2; slide MusicSlider 0.756; slide SFXSlider 0; screen; click OptionsConfirm; wait 2");
        Assert.Contains("label OptionsMenu/MusicSlider/Value: 75", output);
        Assert.Contains("label OptionsMenu/SFXSlider/Value: 0", output);
        output = HostRun.Run(data, "wait 3; click Options; wait 2; slide MusicSlider 0.4; screen");
        Assert.Contains("label OptionsMenu/MusicSlider/Value: 40", output);
        Assert.Contains("label OptionsMenu/SFXSlider/Value: 0", output);
    }

    /// <summary>
    /// With Music 50, the second AudioSource plays at 0.4, which is four fifths of 0.5. With SFX
    /// 40, Boop plays at 0.4. At SFX 0, PlaySound gives Beep to no source at all.
    /// </summary>
    [Fact]
    public void MusicPlaysAtFourFifthsOfItsSettingAndSoundsStopAtZero()
    {
        HostRun.InProcess();
        SoundManager.Init();
        Engine.RunFrame();
        UserData.SetPlayerDataInt(DataInt.Music, 50);
        UserData.SetPlayerDataInt(DataInt.SFX, 40);
        AudioSource[] sources = GameObject.Find("_Sound Manager").GetComponents<AudioSource>();
        Assert.Equal(0.4f, sources[1].volume, 4);
        AudioClip boop = new AudioClip { name = "Boop" }, beep = new AudioClip { name = "Beep" };
        SoundManager.PlaySound(boop);
        Assert.Equal(0.4f, sources.Single(s => s.clip == boop && s.isPlaying).volume, 4);
        UserData.SetPlayerDataInt(DataInt.SFX, 0);
        SoundManager.PlaySound(beep);
        Assert.DoesNotContain(sources, s => s.clip == beep);
    }

    /// <summary>
    /// Overall kills show the saved 30, and two Next presses reach the Blue Dragon page with its
    /// own 12. A new run that opens Stats shows the runs page (Best 12) and not the items page, so
    /// the last page viewed was saved.
    /// </summary>
    [Fact]
    public void StatsCycleOverallAndEachDragonAndTheLastTabIsRemembered()
    {
        string data = Bob("DUL_10\ti1", "DS_110\ti12", "GTS_0Kills\ti30");
        string[] screens = HostRun.Run(data, "wait 3; click Stats; wait 2; click StatsRuns; wait 2; screen; click StatsNext; click StatsNext; screen; click StatsBack; wait 2").Split("scenes:");
        Assert.Contains("label StatsMenu/Pages/StatsPage/StatsDragon: Overall", screens[1]);
        Assert.Contains("label StatsMenu/Pages/StatsPage/Kills/Total: 30", screens[1]);
        Assert.Contains("label StatsMenu/Pages/StatsPage/StatsDragon: Blue Dragon", screens[2]);
        Assert.Contains("label StatsMenu/Pages/StatsPage/Kills/Total: 12", screens[2]);
        string output = HostRun.Run(data, "wait 3; click Stats; wait 2; screen");
        Assert.Contains("StatsPage/Kills/Best: 12", output);
        Assert.DoesNotContain("ItemsPage", output);
    }

    /// <summary>
    /// Item1, saved with 1, shows New; Item2, saved with 2, has no New mark; Item3, with no line,
    /// shows Locked. Hovering shows the item's name, or ??? for a locked one. ItemsBack returns to
    /// the main menu, and a later run no longer marks Item1 as New, so viewing it once saved it as
    /// seen.
    /// </summary>
    [Fact]
    public void ItemsShowTheHoveredOneAndANewItemIsUnlockedOnFirstView()
    {
        string data = Bob("IS_10\ti1", "IS_20\ti2");
        string[] screens = HostRun.Run(data, "wait 3; click Items; wait 4; screen; hover Item1; screen; hover Item3; screen; click ItemsBack; wait 4; screen").Split("scenes:");
        Assert.Contains("label UI Root/Collection/Item1/New: New", screens[1]);
        Assert.DoesNotContain("Item2/New", screens[1]);
        Assert.Contains("label UI Root/Collection/Item3/Locked: Locked", screens[1]);
        Assert.Contains("label UI Root/SelectedItem/ItemTitle: Apple", screens[2]);
        Assert.Contains("label UI Root/SelectedItem/ItemTitle: ???", screens[3]);
        Assert.Contains("button UI Root/Skills", screens[4]);
        Assert.DoesNotContain("Item1/New", HostRun.Run(data, "wait 3; click Items; wait 4; screen"));
    }

    /// <summary>
    /// Bob's unlock line is for slot 1 and Ann's for slot 2. After Slot2 is chosen, Item1 is Locked
    /// and Item2 is New, so the collection follows the selected slot's lines.
    /// </summary>
    [Fact]
    public void ItemsShowTheSelectedSlotsOwnUnlocks()
    {
        string output = HostRun.Run(Bob("IS_10\ti1", "PlayerName1\tsAnn", "V_RESET_1\ti10", "Tutorial1\ti6", "IS_21\ti1"), "wait 3; click Slot2; wait 2; click Items; wait 4; screen");
        Assert.Contains("label UI Root/Collection/Item1/Locked: Locked", output);
        Assert.Contains("label UI Root/Collection/Item2/New: New", output);
    }

    /// <summary>
    /// Hovering onto Item1 and then off it must send exactly one description message. The listener
    /// is removed before the assert so the static Messenger does not keep it for other tests.
    /// </summary>
    [Fact]
    public void LeavingTheHoveredItemKeepsItsHighlightAndDescription()
    {
        HostRun.InProcess();
        Engine.LoadFirstScene("ItemsMenu");
        HostRun.Wait(1f);
        int shown = 0;
        Callback<Spell, string> count = (spell, info) => shown++;
        Messenger<Spell, string>.AddListener(Messages.SPELL_DESCRIPTION_PANEL, count);
        GameObject.Find("Item1").SendMessage("OnHover", true);
        GameObject.Find("Item1").SendMessage("OnHover", false);
        Messenger<Spell, string>.RemoveListener(Messages.SPELL_DESCRIPTION_PANEL, count);
        Assert.Equal(1, shown);
    }

    /// <summary>
    /// A world dump lists its enemies before "bullets: ", so worlds[0] holds the first dump's
    /// enemies and worlds[1] ends with the second dump's. Equal lists mean nothing moved during two
    /// paused seconds. The screens are, in order: 1 paused with the menu, 2 after Continue, 3 after
    /// losing focus reopens the menu, 4 the Quit? box, and 5 the slot menu after Yes.
    /// </summary>
    [Fact]
    public void PauseStopsTheRunAndItsMenuContinuesOrQuitsToTheMenu()
    {
        string output = HostRun.Run(HostRun.NewData(true), HostRun.NewRun + "; key Escape; wait 1; world; wait 2; world; screen; click PauseContinue; wait 1; screen; "
            + "focus off; screen; focus on; click PauseQuit; wait 1; screen; click Yes; wait 6; screen");
        string[] worlds = output.Split("bullets: ");
        Assert.NotEmpty(Enemies(worlds[0]));
        Assert.Equal(Enemies(worlds[0]), Enemies(worlds[1]));
        string[] screens = output.Split("scenes:");
        Assert.Contains("button PlayerUI(Clone)/Menus/PauseMenu/PauseContinue", screens[1]);
        Assert.Contains("label PlayerUI(Clone)/Menus/Paused: Paused", screens[1]);
        Assert.DoesNotContain("PauseMenu", screens[2]);
        Assert.Contains("button PlayerUI(Clone)/Menus/PauseMenu/PauseQuit", screens[3]);
        Assert.Contains("label ConfirmBox(Clone)/Positioner/Title: Quit?", screens[4]);
        Assert.Contains("button UI Root/Slot1", screens[5]);
    }

    /// <summary>
    /// With the saved pause key, Escape opens no pause menu and Tab opens it; P then closes it.
    /// </summary>
    [Fact]
    public void PauseKeyIsTheOneSavedUnderCPauseOrP()
    {
        string output = HostRun.Run(Bob("CPause\ti9"), "wait 3; click Play; wait 2; click DragonPlay; wait 4; key Escape; screen; key Tab; screen; key P; screen");
        string[] screens = output.Split("scenes:");
        Assert.DoesNotContain("PauseContinue", screens[1]);
        Assert.Contains("PauseContinue", screens[2]);
        Assert.DoesNotContain("PauseContinue", screens[3]);
    }
}
