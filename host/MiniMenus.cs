// Stand-in for the engine's missing mini-menu scenes, which MenuSkill loads additively: each is a
// root with MenuSkill, its sliding camera, blocker and backdrop, and the menu's own components.
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Every mini menu's MenuSkill gets this offset as _startOffsetCam, which is 800 units up on y.
    /// </summary>
    static readonly Vector3 MenuCamOffset = new Vector3(0f, 800f, 0f);

    /// <summary>One skill of the store: its stat, what a level adds (in the unit the game reads), and how the info window shows it.</summary>
    struct Skill
    {
        public StatType Stat;
        public string Title, Description, Unit;
        /// <summary>
        /// Amount and Divisor reach the skill's PurchaseButton unchanged as _amount and _divisor.
        /// Only five skills set a Divisor (10 or 100), and the rest keep 0.
        /// </summary>
        public int Amount, Divisor;

        /// <summary>
        /// The defaults, an empty unit and a divisor of 0, let flat skills such as Vitality pass
        /// only stat, title, description and amount.
        /// </summary>
        public Skill(StatType stat, string title, string description, int amount, string unit = "", int divisor = 0)
        {
            Stat = stat;
            Title = title;
            Description = description;
            Amount = amount;
            Unit = unit;
            Divisor = divisor;
        }
    }

    /// <summary>The store's tiers: the player level each needs, its colour, and its skills.</summary>
    static readonly int[] TierLevels = { 1, 3, 6, 10 };
    /// <summary>
    /// TierLevels, TierColors and Skills are parallel by index: tier i needs level TierLevels[i]
    /// and tints its buttons TierColors[i]. BuildSkillMenu loops over Skills.Length and indexes the
    /// other two arrays with the same i. A fifth tier added only to Skills would therefore index
    /// past the end of the other two.
    /// </summary>
    static readonly Color[] TierColors = { new Color(0.9f, 0.3f, 0.2f), new Color(0.95f, 0.6f, 0.15f), new Color(0.25f, 0.5f, 0.95f), new Color(0.6f, 0.3f, 0.9f) };
    /// <summary>
    /// The tiers hold 5, 5, 6 and 6 skills. Skill j of a tier sits at y = 180 - j * 80, so a sixth
    /// skill (j = 5) lands at -220.
    /// </summary>
    static readonly Skill[][] Skills =
    {
        new[]
        {
            new Skill(StatType.MaxHealth, "Vitality", "More health", 2),
            new Skill(StatType.Damage, "Power", "Bullets hit harder", 1),
            new Skill(StatType.FireRate, "Rapid Fire", "Shoot faster", 10, "%"),
            new Skill(StatType.RunSpeed, "Swiftness", "Run faster", 5, "%"),
            new Skill(StatType.XPMultiplier, "Wisdom", "More experience", 10, "%"),
        },
        new[]
        {
            new Skill(StatType.CritChance, "Precision", "Chance of a critical hit", 20, "%", 10),
            new Skill(StatType.CritMultiplier, "Brutality", "Critical hits hit harder", 25, "%"),
            new Skill(StatType.BulletSpeed, "Velocity", "Faster bullets", 10, "%"),
            new Skill(StatType.BulletRadius, "Big Shot", "Bigger bullets", 10, "%"),
            new Skill(StatType.ShieldTimeBonus, "Long Shield", "Shields last longer", 25, "s", 100),
        },
        new[]
        {
            new Skill(StatType.Armor, "Armor", "Take less damage", 1),
            new Skill(StatType.Evade, "Evasion", "Chance to dodge a hit", 20, "%", 10),
            new Skill(StatType.StoppingPower, "Knockback", "Bullets push harder", 10, "%"),
            new Skill(StatType.SpellCooldown, "Focus", "Spells recharge faster", 500, "%", 100),
            new Skill(StatType.CoinStartBonus, "Savings", "Start each run with coins", 10),
            new Skill(StatType.Discount, "Bargain", "Chests may cost less", 10, "%"),
        },
        new[]
        {
            new Skill(StatType.MaxGoldCap, "Deep Pockets", "Carry more coins", 100),
            new Skill(StatType.LethalShot, "Lethal Shot", "Chance to kill at once", 5, "%", 10),
            new Skill(StatType.Revive, "Second Life", "Chance to revive", 10, "%"),
            new Skill(StatType.ExtraBulletChance, "Double Shot", "Chance of an extra bullet", 5, "%"),
            new Skill(StatType.ItemLifetime, "Lingering Loot", "Drops stay longer", 1, "s"),
            new Skill(StatType.Reroll, "Reroll", "Reroll a boss's chests", 1),
        },
    };

    /// <summary>
    /// Each array becomes one stats page, with one row per entry in this order.
    /// </summary>
    static readonly GameStatType[] ItemStats = { GameStatType.Items, GameStatType.ChestsBought, GameStatType.EmptyChestBought, GameStatType.GoldenEnemiesKilled, GameStatType.DragonsFound };
    /// <summary>
    /// The run page has ten rows. Row i sits at y = 130 - i * 36, so the last one, Deaths, is at
    /// -194.
    /// </summary>
    static readonly GameStatType[] RunStats = { GameStatType.Waves, GameStatType.Kills, GameStatType.Cash, GameStatType.GameTime, GameStatType.GamesPlayed, GameStatType.BulletHit, GameStatType.PowerShots, GameStatType.BossesKilled, GameStatType.NoDmgKillStreak, GameStatType.Deaths };

    static partial void RegisterMiniMenus()
    {
        // Each scene is registered under its MiniMenu value's name. MenuRoot gives the menu's root
        // object that same name.
        Engine.RegisterScene(MiniMenu.SkillMenu.ToString(), BuildSkillMenu);
        Engine.RegisterScene(MiniMenu.DragonMenu.ToString(), BuildDragonMenu);
        Engine.RegisterScene(MiniMenu.OptionsMenu.ToString(), BuildOptionsMenu);
        Engine.RegisterScene(MiniMenu.PlayerNameMenu.ToString(), BuildPlayerNameMenu);
        Engine.RegisterScene(MiniMenu.LeaderboardMenu.ToString(), BuildLeaderboardMenu);
        Engine.RegisterScene(MiniMenu.LeaderboardSelectMenu.ToString(), BuildLeaderboardSelectMenu);
        Engine.RegisterScene(MiniMenu.StatsMenu.ToString(), BuildStatsMenu);
        Engine.RegisterScene(MiniMenu.CreditsMenu.ToString(), BuildCreditsMenu);
    }

    /// <summary>
    /// A mini menu's root: MenuSkill with its camera sliding in from above, the blocker it enables
    /// while open, a backdrop that dims with the slide, a title and the button that closes it.
    /// </summary>
    static MenuSkill MenuRoot(MiniMenu menu, string title, string back, string backText = "Back")
    {
        // The root goes on the GUI layer at the origin, and everything else in the menu is
        // parented under it.
        GameObject root = Build.Obj(menu.ToString(), null, 0f, 0f, LayerManager._lGUI);
        Transform t = root.transform;
        // The blocker covers the screen's pixel size as read at build time, and MenuSkill receives
        // it as _blocker.
        BoxCollider blocker = Build.Add<BoxCollider>(Build.Obj("Blocker", t));
        blocker.size = new Vector3(UnityEngine.Screen.width, UnityEngine.Screen.height, 0f);
        // The shade is made before MenuSkill exists. Its fade component is added only after
        // MenuSkill, because that component needs the MenuSkill reference.
        UISprite shade = Build.Sprite(t, "Shade");
        Build.Label(t, "Title", title, 0f, 320f);
        // _btnsBack starts as a single-element array holding the back button. The options and
        // leaderboard-select menus read it back as _btnsBack[0], and the leaderboard menu replaces
        // the whole array.
        MenuSkill skill = Build.Add<MenuSkill>(root,
            "_menu", menu,
            "_btnsBack", new[] { Build.Button(t, back, 540f, 320f, backText) },
            "_camera", UICamera(t).transform,
            "_startOffsetCam", MenuCamOffset,
            "_blocker", blocker);
        Build.Add<MenuSkillFadeSprite>(shade.gameObject, "_menu", skill, "_sprite", shade);
        return skill;
    }

    /// <summary>A label that shows one of the player's data values and follows its changes.</summary>
    static void DataLabel(Transform parent, string name, DataInt option, float x, float y)
    {
        // The same label is both the object that carries UIDataOptionLabel and that component's
        // _lblLevel.
        UILabel label = Build.Label(parent, name, "", x, y);
        Build.Add<UIDataOptionLabel>(label.gameObject, "_option", option, "_lblLevel", label);
    }

    /// <summary>
    /// The caption sits 250 units to the left of the input. The UIInput is returned so the caller
    /// can wire it into its menu component.
    /// </summary>
    static UIInput TextInput(Transform parent, string name, string caption, float y)
    {
        GameObject go = Build.Obj(name, parent, 0f, y);
        Build.Label(go.transform, "Caption", caption, -250f, 0f);
        return Build.Add<UIInput>(go);
    }

    /// <summary>
    /// The skill store: a column of skills per tier of required level, the info window that buys
    /// and sells the selected skill, a reset, and the player's level and skill points.
    /// </summary>
    static void BuildSkillMenu()
    {
        // Level and skill points sit at the top left, on the same y as the title.
        Transform root = MenuRoot(MiniMenu.SkillMenu, "Skills", "SkillBack").transform;
        DataLabel(root, "Level", DataInt.Level, -560f, 320f);
        DataLabel(root, "SkillPoints", DataInt.SkillPoints, -420f, 320f);
        Button reset = Build.Button(root, "SkillReset", -320f, -300f, "Reset");
        Build.Add<ResetSkillPointsButton>(reset.gameObject, "_btn", reset);

        // The info window sits at x = 340 on the right, with all of its parts as children.
        Transform info = Build.Obj("Info", root, 340f, 0f).transform;
        UILabel title = Build.Label(info, "SkillTitle", "", 0f, 220f);
        // The RequiredLevel label is a child of this sprite at its origin. Both are handed over
        // below as the level requirement's container and label.
        UISprite requirement = Build.Sprite(info, "Requirement", 0f, -20f);
        // The Buy and Sell buttons are the same instances that PurchaseInfoWindow (_confirm,
        // _sell) and PurchaseInfoWindowButtons (_buy, _sell) both receive.
        Button buy = Build.Button(info, "SkillBuy", -90f, -120f, "Buy");
        Button sell = Build.Button(info, "SkillSell", 90f, -120f, "Sell");
        Build.Add<PurchaseInfoWindow>(info.gameObject,
            "_uiSpellPos", Build.Obj("Card", info, 0f, 150f).transform,
            "_title", title,
            "_description", Build.Label(info, "SkillDescription", "", 0f, 100f),
            "_lblCurrent", Build.Label(info, "Current", "", -90f, 40f),
            "_lblNext", Build.Label(info, "Next", "", 90f, 40f),
            "_confirm", buy,
            "_sell", sell,
            "_levelReqContainer", requirement,
            "_levelReqLabel", Build.Label(requirement.transform, "RequiredLevel", ""),
            "_progressBar", Build.Sprite(info, "LevelBar", 0f, -60f));
        Build.Add<PurchaseInfoWindowButtons>(info.gameObject, "_buy", buy, "_sell", sell, "_unAvailableColor", Color.gray);
        // The title label is both PurchaseInfoWindow's _title and the only entry of _labels here.
        Build.Add<PurchaseInfoWindowColors>(info.gameObject,
            "_bkgCol", Color.gray,
            "_bkg", new[] { Build.Sprite(info, "Background") },
            "_labels", new[] { title },
            "_itemSprite", Build.Sprite(info, "Item"));

        // The Store object carries the UIPanel and UIScrollView, and every tier column is its
        // child. The scroll bar is created under the root rather than under the store.
        GameObject store = Build.Obj("Store", root);
        Build.Add<UIPanel>(store);
        Build.Add<UIScrollView>(store);
        UIScrollBar scroll = Build.Add<UIScrollBar>(Build.Obj("SkillScroll", root, -320f, -240f));
        Build.Add<ScrollBarSetToZero>(scroll.gameObject);
        // first ?? b keeps only the first button made, which is tier 1's Vitality (i = 0, j = 0),
        // and that becomes the store's default selection. With no skills at all it would stay
        // null.
        PurchaseButton first = null;
        for (int i = 0; i < Skills.Length; i++)
        {
            // Tier columns sit at x = -560 + i * 160: -560, -400, -240 and -80.
            Transform tier = Build.Obj("Tier" + (i + 1), store.transform, -560f + i * 160f, 0f).transform;
            // Each column's setter gets that tier's required level, for example 6 for the third
            // tier. Its label is at y = 250, above the skill buttons.
            Build.Add<PurchaseMinLevelSetter>(tier.gameObject, "_reqLevel", TierLevels[i], "_lbl", Build.Label(tier, "RequiredLevel", "", 0f, 250f));
            for (int j = 0; j < Skills[i].Length; j++)
            {
                PurchaseButton b = SkillButton(tier, 180f - j * 80f, TierColors[i], Skills[i][j]);
                first = first ?? b;
            }
        }
        // The four markers sit on the store's x axis at -640, -620, 100 and 140, in the order min,
        // min shrink, max shrink, max.
        Build.Add<MenuSkillUIItemManager>(store,
            "_minTransform", Marker(store.transform, "Min", -640f),
            "_minShrinkTransform", Marker(store.transform, "MinShrink", -620f),
            "_maxShrinkTransform", Marker(store.transform, "MaxShrink", 100f),
            "_maxTransform", Marker(store.transform, "Max", 140f));
        // Store's _initStats holds two entries: MaxGoldCap +500 and UseableItemSlots +1.
        Build.Add<Store>(store,
            "_pInfo", info.GetComponent<PurchaseInfoWindow>(),
            "_defaultSelection", first,
            "_selectSprite", Build.Sprite(store.transform, "Selection").transform,
            "_buySellSound", SoundCommon.MenuButtonConfirm,
            "_scrollBar", scroll,
            "_initStats", new[]
            {
                new StatBonusAdd { _type = StatType.MaxGoldCap, _bonus = 500 },
                new StatBonusAdd { _type = StatType.UseableItemSlots, _bonus = 1 },
            });
    }

    /// <summary>A skill's button, its level display and the card the store shows for it; its name keys the saved level.</summary>
    static PurchaseButton SkillButton(Transform tier, float y, Color col, Skill s)
    {
        // The name is "Skill" plus the stat's enum name, for example SkillMaxHealth. Renaming a
        // StatType member therefore changes this name, which is what keys the saved level.
        Button btn = Build.Button(tier, "Skill" + s.Stat, 0f, y, s.Title, 150f, 60f);
        Transform t = btn.transform;
        // The card comes from SpellCard with the skill's title, its tier colour and its
        // description, and the button itself is its spawn position.
        Build.Add<PurchaseButtonUIItem>(btn.gameObject, "_objDisplay", SpellCard(s.Title, col, s.Description), "_spawnPos", t);
        PurchaseButton pb = Build.Add<PurchaseButton>(btn.gameObject,
            "_button", btn, "_statType", s.Stat, "_amount", s.Amount, "_color", col, "_unit", s.Unit, "_divisor", s.Divisor);
        // The button's own UISprite is the icon background. The progress bar sits 25 units below
        // the button's centre.
        Build.Add<PurchaseButtonDisplay>(btn.gameObject,
            "_mainIcon", Build.Sprite(t, "Icon"),
            "_iconBkg", btn.GetComponent<UISprite>(),
            "_coverUnpurchasable", Build.Sprite(t, "Cover"),
            "_progress", Build.Add<UIProgressBar>(Build.Obj("Progress", t, 0f, -25f)));
        return pb;
    }

    /// <summary>
    /// A bare MenuSkillMinMax on an object placed at (x, 0) under the given parent.
    /// </summary>
    static MenuSkillMinMax Marker(Transform parent, string name, float x)
    {
        return Build.Add<MenuSkillMinMax>(Build.Obj(name, parent, x, 0f));
    }

    /// <summary>The starting dragon picker: a button per dragon, the name of the selected one, and Play while it is unlocked.</summary>
    static void BuildDragonMenu()
    {
        MenuSkill menu = MenuRoot(MiniMenu.DragonMenu, "Dragons", "DragonBack");
        Transform root = menu.transform;
        Button play = Build.Button(root, "DragonPlay", 0f, -220f, "Play");
        // Play loads the Game level. MenuDragons gets this button as _btnDisable.
        Build.Add<LoadLevelButton>(play.gameObject, "_levels", Levels.Game);
        // The number of dragon buttons is read from the familiar list at the moment the scene is
        // built.
        int count = UserData.FamiliarHolder.Familiars.Length;
        for (int i = 0; i < count; i++)
        {
            // The buttons are centred on x = 0 with a spacing of 220. With three dragons, x =
            // -220, 0, 220. With four, (count - 1) / 2f gives 1.5, so x = -330, -110, 110, 330.
            // Integer division there would shift every even count.
            Button btn = Build.Button(root, "Dragon" + (i + 1), (i - (count - 1) / 2f) * 220f, 60f, null, 180f, 200f);
            Transform t = btn.transform;
            // The highlight sprite carries a FlickerSprite, and that FlickerSprite component is
            // what _highlight holds.
            UISprite highlight = Build.Sprite(t, "Highlight");
            Build.Add<MenuDragonsBtn>(btn.gameObject,
                "_btn", btn,
                "_dragonNumber", i,
                "_highscoreDragon", Build.Label(t, "BestWave", "", 0f, -70f),
                "_gradient", Build.Sprite(t, "Gradient"),
                "_display", Build.Add<UISpellDisplay>(Build.Obj("Icon", t, 0f, 20f)),
                "_highlight", Build.Add<FlickerSprite>(highlight.gameObject, "_sprite", highlight));
        }
        Build.Add<MenuDragons>(root.gameObject,
            "_btnDisable", play,
            "_btnNotAvailable", Build.Label(root, "DragonLocked", "Not available", 540f, 320f),
            "_name", Build.Label(root, "DragonName", "", 0f, -120f),
            "_bkgSprite", Build.Sprite(root, "Background"));
    }

    /// <summary>Music and sound volume sliders; Confirm saves them and closes the menu.</summary>
    static void BuildOptionsMenu()
    {
        // The closing button is captioned Confirm. OptionMenu receives that same button, taken
        // back from _btnsBack[0], as _confirm.
        MenuSkill menu = MenuRoot(MiniMenu.OptionsMenu, "Options", "OptionsConfirm", "Confirm");
        Build.Add<OptionMenu>(menu.gameObject,
            "_confirm", menu._btnsBack[0],
            "_music", VolumeSlider(menu.transform, "Music", DataInt.Music, 80f),
            "_sfx", VolumeSlider(menu.transform, "SFX", DataInt.SFX, -40f));
    }

    /// <summary>The scroll bar the player drags, the bar that follows it, the mark shown at zero, and the stored value.</summary>
    static OptionSlider VolumeSlider(Transform parent, string name, DataInt option, float y)
    {
        // The caption is at x = -300 and a DataLabel at x = 300 shows the stored value. The scroll
        // bar sits on the same object as OptionSlider.
        GameObject go = Build.Obj(name + "Slider", parent, 0f, y);
        Build.Label(go.transform, "Caption", name, -300f, 0f);
        DataLabel(go.transform, "Value", option, 300f, 0f);
        // Field names are matched as strings. valueAtZeroSprite has no leading underscore and must
        // be spelled exactly as OptionSlider declares it.
        return Build.Add<OptionSlider>(go,
            "_scrollBar", Build.Add<UIScrollBar>(go),
            "_progressBar", Build.Add<UIProgressBar>(Build.Obj("Bar", go.transform)),
            "valueAtZeroSprite", Build.Sprite(go.transform, "Zero"));
    }

    /// <summary>Names the selected save slot's player: type the name, then OK or Enter.</summary>
    static void BuildPlayerNameMenu()
    {
        MenuSkill menu = MenuRoot(MiniMenu.PlayerNameMenu, "New player", "NameBack");
        // The name input is at y = 40 with OK below it at y = -80.
        Build.Add<PlayerNameMenu>(menu.gameObject,
            "_input", TextInput(menu.transform, "NameInput", "Name", 40f),
            "_submitBtn", Build.Button(menu.transform, "NameConfirm", 0f, -80f, "OK"));
    }

    /// <summary>The joined leaderboard: its rows, sorted by best or total; Change goes back to the select menu.</summary>
    static void BuildLeaderboardMenu()
    {
        MenuSkill menu = MenuRoot(MiniMenu.LeaderboardMenu, "Leaderboard", "LeaderboardBack");
        Transform root = menu.transform;
        // Change mirrors the back button across the top, at x = -540 against 540.
        Button change = Build.Button(root, "LeaderboardChange", -540f, 320f, "Change");
        Build.Add<MiniMenuOpenButton>(change.gameObject, "_miniMenu", MiniMenu.LeaderboardSelectMenu);
        // Change joins the back button in _btnsBack, the array that MenuRoot fills with the button
        // that closes the menu.
        Build.Set(menu, "_btnsBack", new[] { menu._btnsBack[0], change });
        // Ten rows, where row i sits at y = 190 - i * 48, so Row10 is at -242.
        LeaderboardPlayer[] rows = new LeaderboardPlayer[10];
        for (int i = 0; i < rows.Length; i++)
        {
            Transform row = Build.Obj("Row" + (i + 1), root, 0f, 190f - i * 48f).transform;
            rows[i] = Build.Add<LeaderboardPlayer>(row.gameObject,
                "_bkgs", new[] { Build.Sprite(row, "Background") },
                "_borders", new[] { Build.Sprite(row, "Border") },
                "_pos", Build.Label(row, "Position", "", -400f, 0f),
                "_name", Build.Label(row, "Player", "", -200f, 0f),
                "_best", Build.Label(row, "Best", "", 100f, 0f),
                "_total", Build.Label(row, "Total", "", 300f, 0f));
        }
        // The Best and Total sort buttons sit at x = 100 and 300, directly above the rows' Best
        // and Total columns.
        Build.Add<LeaderboardDisplay>(menu.gameObject,
            "_title", Build.Label(root, "BoardTitle", "", -300f, 250f),
            "_lPlayers", rows,
            "_sortBtnBest", Build.Button(root, "LeaderboardBest", 100f, 250f, "Best"),
            "_sortBtnTotal", Build.Button(root, "LeaderboardTotal", 300f, 250f, "Total"));
    }

    /// <summary>Joins or creates a leaderboard by name and password; the info label tells how it went.</summary>
    static void BuildLeaderboardSelectMenu()
    {
        MenuSkill menu = MenuRoot(MiniMenu.LeaderboardSelectMenu, "Join a leaderboard", "BoardBack");
        Transform root = menu.transform;
        // Each error sprite sits at x = 250 on the same y as its input: 120 for the name and 40
        // for the password.
        Build.Add<LeaderboardSelectMenu>(menu.gameObject,
            "_leaderboard", TextInput(root, "BoardName", "Leaderboard", 120f),
            "_password", TextInput(root, "BoardPassword", "Password", 40f),
            "_infoLabel", Build.Label(root, "BoardInfo", "", 0f, -40f),
            "_joinLeaderboard", Build.Button(root, "BoardJoin", -100f, -140f, "Join"),
            "_createLeaderboard", Build.Button(root, "BoardCreate", 100f, -140f, "Create"),
            "_back", menu._btnsBack[0],
            "_errLB", Build.Sprite(root, "BoardNameError", 250f, 120f),
            "_errPW", Build.Sprite(root, "BoardPasswordError", 250f, 40f));
    }

    /// <summary>
    /// Two tabs that slide their pages into view: the items found, and the run stats, overall or
    /// per dragon. The slide runs on the player's clock, which a pausing menu would stop.
    /// </summary>
    static void BuildStatsMenu()
    {
        MenuSkill menu = MenuRoot(MiniMenu.StatsMenu, "Stats", "StatsBack");
        // Set after MenuRoot, overwriting the _pauseGame value that MenuSkill was given when it
        // was created.
        Build.Set(menu, "_pauseGame", false);
        Transform root = menu.transform;
        GameObject pages = Build.Obj("Pages", root);
        // Both pages are children of one Pages object, with items at local y = 0 and stats at y =
        // -1000.
        StatPage(pages.transform, "ItemsPage", 0f, ItemStats);
        Transform stats = StatPage(pages.transform, "StatsPage", -1000f, RunStats);
        // Only the stats page gets a dragon selector: the name flanked by previous and next
        // buttons at y = 220.
        Build.Add<StatDisplayDragon>(stats.gameObject,
            "_name", Build.Label(stats, "StatsDragon", "", 0f, 220f),
            "_prevDragon", Build.Button(stats, "StatsPrev", -200f, 220f, "<"),
            "_nextDragon", Build.Button(stats, "StatsNext", 200f, 220f, ">"));
        // The tween moves Pages between ItemsPos at (0, 0) and StatsPos at (0, 1000). At 1000, the
        // stats page's local -1000 lands at 0 and takes the items page's place.
        Build.Add<StatsScreen>(menu.gameObject,
            "_moveToTarget", Build.Add<TweenMoveToTarget>(pages),
            "_posItems", Build.Obj("ItemsPos", root).transform,
            "_posStats", Build.Obj("StatsPos", root, 0f, 1000f).transform,
            "_btnItems", Build.Button(root, "StatsItems", -100f, 270f, "Items"),
            "_btnStats", Build.Button(root, "StatsRuns", 100f, 270f, "Stats"));
    }

    /// <summary>A page of rows: the stat's name, then its best and its total.</summary>
    static Transform StatPage(Transform parent, string name, float y, GameStatType[] stats)
    {
        Transform page = Build.Obj(name, parent, 0f, y).transform;
        // The captions share x with the Best (60) and Total (260) columns that StatDisplay fills
        // in each row.
        Build.Label(page, "BestCaption", "Best", 60f, 170f);
        Build.Label(page, "TotalCaption", "Total", 260f, 170f);
        for (int i = 0; i < stats.Length; i++)
        {
            // Each row is named after its stat and sits at y = 130 - i * 36.
            Transform row = Build.Obj(stats[i].ToString(), page, 0f, 130f - i * 36f).transform;
            // BulletHit is captioned Accuracy. Every other stat shows its enum name.
            Build.Label(row, "Caption", stats[i] == GameStatType.BulletHit ? "Accuracy" : stats[i].ToString(), -240f, 0f);
            StatDisplay(row, "Best", stats[i], GSTSort.Best, 60f);
            // A run reports games and deaths as the dragon's count so far: their total is the sum over dragons.
            bool count = stats[i] == GameStatType.GamesPlayed || stats[i] == GameStatType.Deaths;
            // For example, GamesPlayed and Deaths use CumulBestDragons, while Waves or Kills use
            // Total.
            StatDisplay(row, "Total", stats[i], count ? GSTSort.CumulBestDragons : GSTSort.Total, 260f);
        }
        return page;
    }

    static void StatDisplay(Transform row, string name, GameStatType stat, GSTSort sort, float x)
    {
        // The label itself is StatDisplay's _stat, and a Background sprite sits behind it as a
        // child.
        UILabel label = Build.Label(row, name, "", x, 0f);
        Build.Add<StatDisplay>(label.gameObject, "_stat", label, "_bkg", Build.Sprite(label.transform, "Background"), "_statType", stat, "_statSort", sort);
    }

    static void BuildCreditsMenu()
    {
        // Besides the root's title and back button, the credits hold a single centred line of
        // text.
        Transform root = MenuRoot(MiniMenu.CreditsMenu, "Credits", "CreditsBack").transform;
        Build.Label(root, "CreditsText", "Thanks for playing", 0f, 0f);
    }
}
