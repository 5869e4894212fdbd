// Stand-in for the engine's missing ItemsMenu scene, built in code: the collection of every spell
// drop, a tile each (new, unlocked or locked), the panel that shows the hovered one, and Back to the
// main menu.
using UnityEngine;

public static partial class Scenes
{
    static partial void RegisterItemsMenu()
    {
        Engine.RegisterScene(Levels.ItemsMenu.ToString(), BuildItemsMenu);
    }

    /// <summary>The tiles, a row of seven per line, follow the order of the All loot table.</summary>
    static void BuildItemsMenu()
    {
        Spawner();
        GameObject main = Build.Obj("Main Camera");
        main.tag = "MainCamera";
        Build.Add<Camera>(main);

        Transform ui = Build.Obj("UI Root", null, 0f, 0f, LayerManager._lGUI).transform;
        UICamera(ui, "Camera", 0f);
        Build.Label(ui, "Title", "Items", 0f, 320f);
        Button back = Build.Button(ui, "ItemsBack", 540f, 320f, "Back");
        Build.Add<LoadLevelButton>(back.gameObject, "_levels", Levels.Menu);

        Drop_Spell[] drops = ((GameObject)Resources.Load("DropHolder")).GetComponent<Drop_Holder>()._allDrops.Items;
        Spell[] spells = new Spell[drops.Length];
        GameObject container = Build.Obj("Collection", ui, -560f, 200f);
        for (int i = 0; i < drops.Length; i++)
        {
            spells[i] = drops[i].Spell;
            ItemTile(container.transform, "Item" + spells[i].SpellID, (i % 7) * 120f, -(i / 7) * 130f);
        }
        Build.Add<DropDisplayContainer>(container, "_spells", spells);

        Transform panel = Build.Obj("SelectedItem", ui, 420f, 0f).transform;
        Build.Add<SelectedItemDisplay>(panel.gameObject,
            "_spell", Build.Add<UISpellDisplay>(Build.Obj("Card", panel, 0f, 120f)),
            "_title", Build.Label(panel, "ItemTitle", "", 0f, 20f),
            "_description", Build.Label(panel, "ItemDescription", "", 0f, -40f),
            "_coloredSprites", new[] { Build.Sprite(panel, "Background") });
    }

    /// <summary>A tile: its card, the "New" badge, the "Locked" cover and the highlight played while it is the hovered one.</summary>
    static void ItemTile(Transform parent, string name, float x, float y)
    {
        Button btn = Build.Button(parent, name, x, y, null, 100f, 110f);
        Transform t = btn.transform;
        Build.Add<DropDisplay>(btn.gameObject,
            "_btn", btn,
            "_newLabel", Build.Label(t, "New", "New", 0f, 40f),
            "_newSprite", Build.Sprite(t, "NewBadge", 0f, 40f),
            "_lockedDisplay", Build.Label(t, "Locked", "Locked"),
            "_display", Build.Add<UISpellDisplay>(Build.Obj("Card", t)),
            "_progressBar", btn.GetComponent<UISprite>(),
            "_highlightAnim", GameParts.Anim(Build.Obj("Highlight", t), "Highlight"));
    }
}
