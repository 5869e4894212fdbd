using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class LootTests
{
    /// <summary>The host played as a user plays: it is sent commands, and after each batch it prints the play field, which the
    /// player reads to aim, walk and decide what to do next. The seeds the tests give pick runs whose loot rolls bring the
    /// drop sought early.</summary>
    sealed class Pilot : IDisposable
    {
        static readonly Regex ThingRx = new Regex(@"^(player|enemy|drop) (.+?) at \((-?[\d.]+), (-?[\d.]+)\)", RegexOptions.Multiline);
        readonly Process _host;

        public Pilot(string data, int seed)
        {
            ProcessStartInfo info = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false };
            foreach (string arg in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--data", data, "--seed", seed.ToString() })
                info.ArgumentList.Add(arg);
            _host = Process.Start(info);
        }

        /// <summary>Runs the commands, then "world"; returns what was printed up to the world's bullet count.</summary>
        public string Do(string commands)
        {
            _host.StandardInput.Write(commands.Replace("; ", "\n") + "\nworld\n");
            _host.StandardInput.Flush();
            string text = "", line;
            while ((line = _host.StandardOutput.ReadLine()) != null && !(text += line + "\n").Contains("bullets:"))
            {
            }
            return text;
        }

        public void Dispose()
        {
            _host.StandardInput.Write("quit\n");
            _host.StandardInput.Close();
            _host.StandardOutput.ReadToEnd();
            _host.WaitForExit(60000);
        }

        public static (string Name, float X, float Y)[] Things(string world, string kind)
        {
            return ThingRx.Matches(world).Where(m => m.Groups[1].Value == kind)
                .Select(m => (m.Groups[2].Value, float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture), float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture))).ToArray();
        }

        /// <summary>The mouse over a world point (the game camera stands still: 45 pixels a unit, its centre at (0, 7)).</summary>
        public static string Mouse(float x, float y)
        {
            return string.Format(CultureInfo.InvariantCulture, "mouse {0:0} {1:0}", 640f + 45f * x, Mathf.Clamp(360f + 45f * (y - 7f), 100f, 680f));
        }

        /// <summary>Plays until done: fire held, it walks onto the nearest drop that collect wants, else aims at the enemy
        /// named prefer or the nearest one.</summary>
        public string Play(Func<string, bool> done, Func<string, bool> collect, string prefer = "StoneGolem")
        {
            string world = Do("mouse 800 500; mousedown");
            for (int i = 0; i < 600 && !done(world); i++)
            {
                var me = Things(world, "player")[0];
                var drops = Things(world, "drop").Where(d => collect(d.Name) && Math.Abs(d.X) < 13f).OrderBy(d => Math.Abs(d.X - me.X)).ToArray();
                var enemies = Things(world, "enemy").OrderBy(e => e.Name.StartsWith(prefer) ? 0 : 1).ThenBy(e => Math.Abs(e.X - me.X) + Math.Abs(e.Y - 3f)).ToArray();
                string key = drops.Length > 0 && drops[0].X < me.X ? "A" : "D";
                world = drops.Length > 0 ? Do("hold " + key + "; wait 0.1; release " + key)
                    : enemies.Length > 0 ? Do(Mouse(enemies[0].X, enemies[0].Y + 0.5f) + "; wait 0.25") : Do("wait 0.25");
            }
            Do("mouseup");
            return world;
        }
    }

    static string Prefs(string data)
    {
        return File.ReadAllText(Path.Combine(data, "PlayerPrefs.txt"));
    }

    /// <summary>True once a drop named by the pattern has been seen and is gone again (picked up).</summary>
    static Func<string, bool> PickedUp(string pattern)
    {
        bool seen = false;
        return world => (seen |= Regex.IsMatch(world, "^drop " + pattern, RegexOptions.Multiline)) && !Regex.IsMatch(world, "^drop " + pattern, RegexOptions.Multiline);
    }

    /// <summary>Space casts the dragon's charged shot, which then cools down 5 s; a fruit an enemy drops is picked up by
    /// walking onto it: it is cast at once, the pause screen names it, and its unlock is saved.</summary>
    [Fact]
    public void SpellsArePickedUpAndCastAndTheChargedShotCoolsDown()
    {
        string data = HostRun.NewData(true);
        string fruit = "(Apple|Cherry|Grape|Heart)";
        string cast, paused;
        using (Pilot pilot = new Pilot(data, 11))
        {
            pilot.Do(HostRun.NewRun);
            cast = pilot.Do("mouse 640 520; key Space") + pilot.Do("wait 3.5") + pilot.Do("key Space") + pilot.Do("wait 1.5; key Space");
            pilot.Play(PickedUp(fruit), name => Regex.IsMatch(name, "^" + fruit));
            paused = pilot.Do("key Escape; screen");
        }
        Assert.Equal(new[] { "1", "0", "0", "1" }, Regex.Matches(cast, @"bullets: (\d+)").Select(m => m.Groups[1].Value));
        Assert.Matches(@"SelectedItem/Title: (Apple|Cherry|Grape|Heart)", paused);
        Assert.Matches(@"\nIS_[1-4]0\ti1\n", Prefs(data));
    }

    /// <summary>Enemy dragons may carry an egg: picked up, it unlocks its dragon, which the dragon menu then offers.</summary>
    [Fact]
    public void ADragonEggPickedUpUnlocksItsDragon()
    {
        string data = HostRun.NewData(true);
        string menu;
        using (Pilot pilot = new Pilot(data, 4))
        {
            pilot.Do(HostRun.NewRun);
            pilot.Play(PickedUp(".* Dragon Egg"), name => name.Contains("Egg"), "Dragon");
        }
        int dragon = Regex.Matches(Prefs(data), @"\nDUL_([123])0\ti1").Select(m => int.Parse(m.Groups[1].Value)).Single();
        using (Pilot pilot = new Pilot(data, 4))
        {
            menu = pilot.Do("wait 3; click Slot1; wait 2; click Play; wait 2; click Dragon" + (dragon + 1) + "; wait 1; screen");
        }
        Assert.Contains("label DragonMenu/DragonName: " + new[] { "Red", "Blue", "Green", "Gold" }[dragon] + " Dragon", menu);
        Assert.Contains("button DragonMenu/DragonPlay", menu);
        Assert.DoesNotContain("Not available", menu);
    }

    static int Cash(string screen)
    {
        return int.Parse(Regex.Match(screen, @"CashDisplay/Cash: (\d+)").Groups[1].Value);
    }

    /// <summary>The prices on the chests' buy buttons, each checked to say Buy if the cash shown pays it, else Locked.</summary>
    static int[] ChestPrices(string screen)
    {
        MatchCollection buttons = Regex.Matches(screen, @"BuyChest\(Clone\)/Price: (\d+)\n.*BuyChest\(Clone\)/Message: (\w+)");
        foreach (Match b in buttons)
            Assert.Equal(int.Parse(b.Groups[1].Value) <= Cash(screen) ? "Buy" : "Locked", b.Groups[2].Value);
        return buttons.Select(b => int.Parse(b.Groups[1].Value)).ToArray();
    }

    /// <summary>"Next wave" pressed before any boss changes nothing; the boss wave ends in reward chests, each bought with
    /// cash while the player can pay its price and refused (locked) otherwise; "Next wave" then clears them and the
    /// next waves come.</summary>
    [Fact]
    public void TheBossWaveEndsInChestsBoughtWithCashThenTheWavesGoOn()
    {
        using (Pilot pilot = new Pilot(HostRun.NewData(true), 1))
        {
            pilot.Do(HostRun.NewRun);
            string early = pilot.Do("wait 1; click NextWave; wait 5");
            Assert.DoesNotContain("Ghost", early);
            Assert.DoesNotContain("OrcBomber", early);
            pilot.Play(w => w.Contains("Chest(Clone)"), name => false);
            Func<string, bool> coin = name => name.EndsWith("Coin(Clone)");
            string world = pilot.Play(w => !Pilot.Things(w, "drop").Any(d => coin(d.Name) && Math.Abs(d.X) < 13f), coin);
            bool bought = false, refused = false;
            foreach (var chest in Pilot.Things(world, "drop").Where(d => d.Name.EndsWith("Chest(Clone)")).OrderBy(d => d.X))
            {
                string before = pilot.Do("screen");
                string after = pilot.Do(Pilot.Mouse(chest.X, chest.Y + 3.5f) + "; mousedown; mouseup; wait 0.5; screen");
                var left = ChestPrices(after).ToList();
                int[] gone = ChestPrices(before).Where(p => !left.Remove(p)).ToArray();
                Assert.Equal(Cash(before) - gone.Sum(), Cash(after));
                bought |= gone.Length == 1;
                refused |= gone.Length == 0;
            }
            Assert.True(bought && refused);
            string next = pilot.Do("click NextWave; wait 5");
            Assert.DoesNotContain("Chest(Clone)", next);
            Assert.Matches("enemy (Ghost|OrcBomber)", next);
        }
    }

    /// <summary>An uncommon chest may hold the item bag: bought and picked up, the bag lands and pays out its items one by one.</summary>
    [Fact]
    public void AnItemBagFromAChestPaysOutItsItems()
    {
        using (Pilot pilot = new Pilot(HostRun.NewData(true), 4))
        {
            pilot.Do(HostRun.NewRun);
            pilot.Play(w => w.Contains("Chest(Clone)"), name => false);
            Func<string, bool> coin = name => name.EndsWith("Coin(Clone)");
            string world = pilot.Play(w => !Pilot.Things(w, "drop").Any(d => coin(d.Name) && Math.Abs(d.X) < 13f), coin);
            var chest = Pilot.Things(world, "drop").First(d => d.Name.StartsWith("UncommonChest"));
            world = pilot.Do(Pilot.Mouse(chest.X, chest.Y + 3.5f) + "; mousedown; mouseup; wait 1.5");
            string bag = Pilot.Things(world, "drop").Single(d => d.Name.StartsWith("Item Bag") && d.Y > 0.2f).Name;
            pilot.Play(w => !w.Contains("drop " + bag + " "), name => name == bag);
            string payout = string.Concat(Enumerable.Range(0, 12).Select(i => pilot.Do("wait 0.25")));
            Assert.True(Pilot.Things(payout, "drop").Count(d => d.Y > 1f) >= 3);
        }
    }

    /// <summary>With the Bargain and Reroll skills, the boss's chests show their discount tags, and Reroll drops new chests in
    /// their place once.</summary>
    [Fact]
    public void DiscountTagsTheBossChestsAndRerollDropsNewOnesOnce()
    {
        string data = HostRun.NewData(true);
        HostRun.Run(data, "wait 3; click Slot1; wait 2; type NameInput Bob; wait 1; click Yes; wait 2");
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), Prefs(data).Replace("SkillDiscountLvlAtt0\ti0", "SkillDiscountLvlAtt0\ti5").Replace("SkillRerollLvlAtt0\ti0", "SkillRerollLvlAtt0\ti1"));
        Func<string, string> chests = screen => string.Join(" ", Pilot.Things(screen, "drop").Where(d => d.Name.Contains("Chest")).Select(d => d.Name).Concat(ChestPrices(screen).Select(p => p.ToString())));
        using (Pilot pilot = new Pilot(data, 1))
        {
            pilot.Do("wait 3; click Play; wait 2; click No; wait 2; click DragonPlay; wait 4");
            pilot.Play(w => w.Contains("Chest(Clone)"), name => false);
            string before = pilot.Do("wait 2; screen"), after = pilot.Do("click RerollButton; wait 3; screen");
            Assert.Equal(3, ChestPrices(before).Length);
            Assert.Equal(3, Regex.Matches(before, @"Discount\(Clone\): -\d+%").Count);
            Assert.Contains("button PlayerUI(Clone)/WaveCounter/Reroll/RerollButton", before);
            Assert.DoesNotContain("RerollButton", after);
            Assert.NotEqual(chests(before), chests(after));
        }
    }

    static Spell NewSpell(string name, int id, int maxStacks, float cooldown, float life)
    {
        return Engine.BuildAsset(() =>
        {
            GameObject go = new GameObject(name);
            Spell spell = Build.Add<Spell>(go, "_id", id, "_maxStacks", maxStacks, "_coolDown", cooldown, "_baseLife", life);
            Build.Add<SFX_Spell>(go);
            return spell;
        });
    }

    /// <summary>A spell with a cooldown and no life cools down that long, less with the SpellCooldown stat, before it can be
    /// cast again; a stacking spell gains a stack a cast up to its most and loses them all when its life ends.</summary>
    [Fact]
    public void SpellsCoolDownAndStackUpToTheirMost()
    {
        HostRun.InProcess();
        GameDelta.InitAllSpeeds();
        PlayerSpell caster = new GameObject("Caster").AddComponent<PlayerSpell>();
        Spell created = null;
        caster.OnSpellCreated += (spell, stats) => created = spell;
        StatBonus focus = new StatBonus();
        focus.AddItemAttribute(StatType.SpellCooldown, 10000);
        caster.ChangeSpell(NewSpell("Bolt", -2, 0, 4f, 0f), false);
        foreach (var (stats, cooldown) in new[] { (new StatBonus(), 4f), (focus, 2f) })
        {
            caster.Use(null, Vector3.zero, Vector3.up, stats);
            HostRun.Wait(cooldown - 0.1f);
            Assert.Equal(PlayerSpellState.CoolingDown, caster.SpellState);
            HostRun.Wait(0.2f);
            Assert.True(caster.Deactivated);
        }

        Spell berry = NewSpell("Berry", -3, 2, 0f, 10f);
        caster.ChangeSpell(berry, false);
        for (int i = 0; i < 3; i++)
            caster.Use(null, Vector3.zero, Vector3.up, new StatBonus());
        Assert.Equal(2, created.StackCount);
        Assert.True(PlayerSpellFactory.CheckSpellMaxStacks(berry));
        Assert.Equal(PlayerSpellState.IsActive, caster.SpellState);
        HostRun.Wait(10.1f);
        Assert.Equal(0, created.StackCount);
        Assert.False(PlayerSpellFactory.CheckSpellMaxStacks(berry));
    }

    /// <summary>A loot roll gives the drops asked for when its chance comes up (a chance of 0 or less means the table's
    /// own), none when it fails, skips a spell already at its most stacks, and on its alt chance gives the alt table's.</summary>
    [Fact]
    public void LootRollsFollowTheirChanceStacksAndAltTable()
    {
        HostRun.InProcess();
        DropFactory.Init();
        Spell berry = NewSpell("Berry", -4, 1, 0f, 10f);
        Drop_Spell drop = Engine.BuildAsset(() =>
        {
            GameObject go = new GameObject("Berry");
            Build.Add<Rigidbody2D>(go);
            Build.Add<CircleCollider2D>(go);
            Build.Add<Drop>(go);
            return Build.Add<Drop_Spell>(go, "_spell", berry);
        });
        Loot loot = new Loot { _drops = new[] { drop }, _dropChance = 1f };
        Assert.Equal(3, loot.GetLoot(0f, 3, false).size);
        loot._dropChance = 0f;
        Assert.Equal(0, loot.GetLoot(0f, 3, false).size);
        Assert.Equal(2, loot.GetLoot(1f, 2, false).size);

        PlayerSpell caster = new GameObject("Caster").AddComponent<PlayerSpell>();
        caster.ChangeSpell(berry, false);
        caster.Use(null, Vector3.zero, Vector3.up, new StatBonus());
        Assert.Equal(0, loot.GetLoot(1f, 3, false).size);

        loot._altDropType = DropType.All;
        loot._altDropChance = 1f;
        BetterList<Drop> alt = loot.GetLoot(1f, 1, true);
        Assert.Equal(1, alt.size);
        Assert.Contains(alt[0].GetComponent<Drop_Spell>().Spell, DropFactory.AllDrops.Select(d => d.Spell));
        Assert.Equal(0, loot.GetLoot(1f, 1, false).size);
    }

    /// <summary>Each release of a chest rolls its price up from the base by 0 to its most increments; a discount takes its
    /// share off, rounded down, the Discount stat rolling it in steps of 5 percent; buying takes exactly that in cash.</summary>
    [Fact]
    public void ChestPricesRiseByIncrementsAndDiscountsTakeTheirShare()
    {
        HostRun.InProcess();
        GameObject cam = new GameObject("Camera");
        cam.AddComponent<Camera>();
        cam.AddComponent<GameCamera>();
        DropFactory.Init();
        UserData.SkillAttributes.AddItemAttribute(StatType.MaxGoldCap, 1000);
        UserData.LoadTotalAttributes();
        try
        {
            Drop_Chest chest = UnityEngine.Object.Instantiate(GameScene.Chest("Chest", DropType.Common, 25).gameObject).GetComponent<Drop_Chest>();
            chest._audioOpen = chest._audioItem = null;
            Func<int[]> paid = () => Enumerable.Range(0, 40).Select(i =>
            {
                chest.GetComponent<Drop>().Release(Vector2.zero, Vector2.zero);
                UserData.Cash = 500;
                chest.Buy();
                return 500 - UserData.Cash;
            }).Distinct().OrderBy(p => p).ToArray();
            Assert.Equal(new[] { 25, 30, 35, 40 }, paid());

            chest._price = 75;
            chest._maxIncrements = 0;
            chest.SetDiscount(0.1f);
            Assert.Equal(new[] { 67 }, paid());

            chest._price = 100;
            UserData.TotalAttributes.AddItemAttribute(StatType.Discount, 20);
            Assert.Equal(new[] { 80, 85, 90, 95 }, paid());
            UserData.TotalAttributes.AddItemAttribute(StatType.Discount, -20);
        }
        finally
        {
            UserData.SkillAttributes.AddItemAttribute(StatType.MaxGoldCap, -1000);
            UserData.LoadTotalAttributes();
        }
    }

    /// <summary>A stat spell adds its amount plus the bonus stat it reads while it lasts; reading its info text meanwhile
    /// with other stats leaves what it takes back at the end as it gave.</summary>
    [Fact]
    public void AStatSpellTakesBackWhatItGaveThoughItsInfoIsReadMeanwhile()
    {
        PlayerBehaviour player = HostRun.InGame();
        Spell might = Engine.BuildAsset(() =>
        {
            Spell spell = NewSpell("Might", -5, 0, 0f, 5f);
            Build.Add<AttachableStatAdd>(spell.gameObject, "_stat", StatType.Damage, "_statAddBonus", StatType.Armor, "_id", 9, "_displayPopup", false);
            return spell;
        });
        StatBonus stats = player.g_totalAttributes, bonus = new StatBonus(), other = new StatBonus();
        int damage = stats.GetStat(StatType.Damage).Value;
        bonus.AddItemAttribute(StatType.Armor, 2);
        other.AddItemAttribute(StatType.Armor, 7);
        PlayerSpell caster = new GameObject("Caster").AddComponent<PlayerSpell>();
        Spell created = null;
        caster.OnSpellCreated += (spell, s) => created = spell;
        caster.ChangeSpell(might, false);
        caster.Use(player, Vector3.zero, Vector3.up, bonus);
        Assert.Equal(damage + 3, stats.GetStat(StatType.Damage).Value);
        Assert.Equal(" +8", created.GetComponent<AttachableStatAdd>().GetExtraInfoStats(other));
        HostRun.Wait(5.1f);
        Assert.Equal(damage, stats.GetStat(StatType.Damage).Value);
    }
}
