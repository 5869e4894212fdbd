// Stand-in for the engine's missing Tutorial_1 and Tutorial_2 scenes, built in code: the Game scene's
// play field without its waves, the Tutorial_Game that keeps the step, the step's messages on a camera
// of their own, and each level's part of the tutorial. Tutorial_1: a dragon warps in, flies to and
// fro and drops the player's first dragon; picked up, the player pauses and resumes. Tutorial_2 (the
// player now has the dragon): targets to shoot, then targets for the dragon's spell. The HUD's parts
// that key on the tutorial step are added to the HUD prefab by HudParts.
using UnityEngine;
using State = HitableBehaviourState;

public static partial class Scenes
{
    static partial void RegisterTutorials()
    {
        Engine.RegisterScene("Tutorial_1", TutorialScenes.First);
        Engine.RegisterScene("Tutorial_2", TutorialScenes.Second);
    }

    /// <summary>The first dragon the tutorial's dragon drops: a pickup that never expires and raises its step.</summary>
    public static Drop FirstDragonDrop()
    {
        return Scenes.Prefab("Drop FirstDragon", () =>
        {
            GameObject go = new GameObject("FirstDragon");
            Drop drop = NewDrop(go, PickUpType.InstantSpell, LayerManager._lDrop);
            drop._lifeTime = -1f;
            Build.Add<TutorialDrop>(go, "_drop", drop, "_step", TutorialStep.FirstDragon_2);
            return drop;
        });
    }
}

/// <summary>The tutorial's two levels and the HUD's tutorial parts.</summary>
static class TutorialScenes
{
    /// <summary>Tutorial_1: move, catch the dragon's drop, pause and resume.</summary>
    public static void First()
    {
        GameScene.Scene(false);
        Build.Add<Tutorial_Game>(Build.Obj("Tutorial"), "_step", TutorialStep.Start_1);
        Abstract_Enemy dragon = Dragon();
        Build.Add<TutorialWarpOnStart>(Build.Obj("DragonWarp"), "_obj", dragon, "_delay", 1f,
            "_warpProperties", new EnemyWarpProperties { _types = new EnemyType[0], _startHeight = 9f, _heightOffset = 1f, _warpDistance = 3f, _warpOffset = 1f });

        Transform ui = MessageRoot();
        Message(ui, "MoveMessage", TutorialStep.Start_1, "Move with A and D, and catch what the dragon drops");
        Transform pause = Message(ui, "PauseMessage", TutorialStep.FirstDragon_2, "You caught your first dragon! Pause the game, then continue");
        Button btn = Build.Button(pause, "TutorialPause", 0f, -60f, "Pause");
        Build.Add<PauseButton>(btn.gameObject);
        Build.Add<TutorialStepOnUnpause>(btn.gameObject, "_reqStep", TutorialStep.FirstDragon_2, "_nextStep", TutorialStep.Tut_Pause_3);
    }

    /// <summary>Tutorial_2: shoot the target, then the two that slide in from the sides; then cast the spell at three stacked targets.</summary>
    public static void Second()
    {
        GameScene.Scene(false);
        Build.Add<Tutorial_Game>(Build.Obj("Tutorial"), "_step", TutorialStep.Tut_Shoot_4);
        Hitable_Obj left = Target("TargetLeft", -8f, 9f, 30, true, new Vector2(3f, 0f));
        Hitable_Obj right = Target("TargetRight", 8f, 9f, 30, true, new Vector2(-3f, 0f));
        Hitable_Obj first = Target("Target", 0f, 8f, 30, false, new Vector2(0f, 2f), left, right);
        Hitable_Obj[] spell = new Hitable_Obj[3];
        for (int i = 0; i < spell.Length; i++)
            spell[i] = Target("SpellTarget" + (i + 1), 0f, 7f + i * 3f, 15, false, new Vector2(0f, 3f));
        Build.Add<Tutorial_Shoot>(Build.Obj("TutorialShoot"), "_initTarget", first, "_shootEnemies", new[] { first, left, right },
            "_initSpellTarget", spell, "_spellEnemies", spell);

        Transform ui = MessageRoot();
        Message(ui, "ShootMessage", TutorialStep.Tut_Shoot_4, "Click or touch the sky to shoot the targets");
        Message(ui, "SpellMessage", TutorialStep.Tut_Spell_5, "Press Space to cast your dragon's spell at the targets");
    }

    /// <summary>The HUD's parts that key on the tutorial step: in a level the top bar, pause button and aim slider animate in
    /// at its start and out on death, in the tutorial each once its step is reached; the top bar's panel turns static
    /// (only once the tutorial is done); the XP bar shows only once the tutorial is done.</summary>
    public static void HudParts(Transform hud)
    {
        Transform top = hud.Find("TopBar");
        Reveal(top, TutorialStep.Start_1);
        Build.Add<PanelSetStatic>(top.gameObject);
        Reveal(hud.Find("PauseButton"), TutorialStep.FirstDragon_2);
        Reveal(hud.Find("ShootSlider"), TutorialStep.Tut_Shoot_4);
        Transform xp = top.Find("XP");
        Build.Add<TutorialActivate>(xp.gameObject, "_sprite", xp.GetComponent<UISprite>());
    }

    static void Reveal(Transform t, TutorialStep step)
    {
        GameParts.Anim(t.gameObject, "HudSlide");
        Build.Add<AnimationOnPlayerDeath>(t.gameObject, "_playOnTutorialStep", step);
    }

    /// <summary>The tutorial's dragon, waiting inactive for its warp: it flies to and fro, and at its second turn drops the first dragon and flies on.</summary>
    static Abstract_Enemy Dragon()
    {
        Abstract_Enemy e = Enemies.Enemy("TutorialDragon", 30, 0, 1.6f, true,
            Enemies.Container(State.Default, Enemies.Be("TutorialFly", go =>
            {
                Fly(go);
                Build.Add<_TutBe_DropOnDirxChange>(go, "_drop", Scenes.FirstDragonDrop(), "_audio", new AudioClipMidevik[0]);
            })),
            Enemies.Container(State.Movement_1, Enemies.Be("TutorialFlyOn", Fly)));
        e.gameObject.SetActive(false);
        return e;
    }

    static void Fly(GameObject go)
    {
        Build.Add<BE_ChangeDirOffScreen>(go);
        Build.Add<_TutBE_MoveSideToSide_NoCheck>(go, "_speedX", Build.Range(3f, 4f));
        Build.Add<BE_RotateFaceTowardsDir>(go);
    }

    /// <summary>A target: a round hitable that slides into place when shown and, when shot down, shows the next ones.</summary>
    static Hitable_Obj Target(string name, float x, float y, int health, bool fromSide, Vector2 offset, params Hitable_Obj[] next)
    {
        GameObject go = Build.Obj(name, null, x, y, LayerManager._lHitable);
        Hitable_Obj h = Build.Add<Hitable_Obj>(go, "_maxHealth", health, "_deathTimer", 0.3f);
        Build.Set(go.GetComponent<Rigidbody2D>(), "isKinematic", true, "gravityScale", 0f);
        Build.Add<CircleCollider2D>(go, "isTrigger", true, "radius", 0.6f);
        Build.Add<Renderer>(Build.Obj("Body", go.transform));
        Build.Add<TutorialActivateOnDispose>(go, "_needsCamOffset", fromSide, "_posOffsetRelativeToCam", offset, "_targets", next,
            "_disableOnDispose", new Hitable_Obj[0]);
        return h;
    }

    /// <summary>The messages' root: far from the play field, seen by a UI camera of its own, off the GUI layer as the
    /// ConfirmBox is (the HUD's touch area aims through the first UI camera of the GUI layer).</summary>
    static Transform MessageRoot()
    {
        Transform ui = Build.Obj("TutorialUI", null, 0f, 5000f).transform;
        Scenes.UICamera(ui, "Camera", 1f);
        return ui;
    }

    /// <summary>A step's message: shown a little after its step is reached, hidden at the next step or a pause.</summary>
    static Transform Message(Transform ui, string name, TutorialStep step, string text)
    {
        GameObject go = Build.Obj(name, ui, 0f, 200f);
        Build.Label(go.transform, "Text", text);
        Build.Add<TutorialMessagePopup>(go, "_showOnDevice", TutorialMessagePopup.ShowOnDevice.Both, "_step", step, "_hideOnPause", true,
            "_anim", GameParts.Anim(go, "MessagePop"));
        return go.transform;
    }
}
