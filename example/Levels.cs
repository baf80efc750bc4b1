/*
 * Builds each level's scene objects for Player. Register hands Player one builder per level name.
 * Every build makes a tagged camera, a background image, the doll and an AlphaOmegaScript object,
 * and adds the HUD on the first build only. It then switches on the name to add that level's own
 * objects and script. For the activity levels it also creates an animated actor and a background
 * renderer and stores them in the script's public fields. hudMade is the only state shared between
 * builds; Register clears it.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: stands up each level's objects as its scene would, with the public fields the
/// inspector would set, then lets the player wake them.
/// </summary>
public static class Levels
{
    public static readonly string[] Names = { "splashScreen", "dressing", "todressing", "toeating", "eating", "towalk", "walk", "tojog", "jog",
        "tobike", "bike", "toswim", "swim", "toskate", "skate", "toboarding", "boarding", "totv", "tv" };
    /// <summary>
    /// Every entry is both the name and the tag of one part. The five that are torso or contain
    /// Upper get two materials in MakeDoll. The other ten keep a renderer's single default
    /// material.
    /// </summary>
    static readonly string[] DollParts = { "torso", "pelvis", "hairBack", "armUpperLeft", "armUpperRight", "armLowerLeft", "armLowerRight", "handLeft",
        "handRight", "legUpperLeft", "legUpperRight", "legLowerLeft", "legLowerRight", "footLeft", "footRight" };
    /// <summary>
    /// Hud makes a texture object under each of these names and a text object under the name plus "
    /// Label", e.g. "Vital6 - Water Label".
    /// </summary>
    static readonly string[] Vitals = { "Vital1 - Fruit", "Vital2 - Vegetable", "Vital3 - Grain", "Vital4 - Protein", "Vital5 - Dairy", "Vital6 - Water",
        "Vital7 - Sometimes Foods", "Vital8 - Whole Grain", "Vital9 - Physical Activity" };
    /// <summary>
    /// Set by Hud and cleared only by Register, so between two Register calls the HUD is built
    /// once.
    /// </summary>
    static bool hudMade;

    public static void Register()
    {
        hudMade = false;
        // Since C# 5 a foreach variable is fresh on each pass, so every lambda builds the level it
        // was registered for rather than the last name.
        foreach (string name in Names) Player.RegisterLevel(name, () => Build(name));
    }

    static void Build(string level)
    {
        // Camera.main finds the camera by this tag. At height 10 it looks down the y axis, so
        // objects at y 0 lie 10 below it, and screen x and y follow their world x and z.
        GameObject camera = new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        camera.transform.position = new Vector3(0, 10, 0);
        new GameObject("Background Image", typeof(GUITexture));
        MakeDoll();
        new GameObject("AlphaOmegaScript", typeof(AlphaOmegaScript));
        if (!hudMade) Hud();
        switch (level)
        {
            case "splashScreen":
                // The image object made above is found by name. A missing asset or one that is not
                // a texture leaves it with a null texture.
                GameObject.Find("Background Image").guiTexture.texture = Resources.Load("art_splashscreen_tx") as Texture;
                Script<SplashScreenScript>();
                break;
            case "dressing":
                new GameObject("ui_quickselect_background_gt2", typeof(GUITexture));
                new GameObject("ui_quickselect_background_gt3", typeof(GUITexture));
                new GameObject("colorPickerText", typeof(GUIText));
                Script<DressingScript>();
                break;
            case "todressing": Script<ToDressingScript>(); break;
            case "toeating": Script<ToEatingScript>(); break;
            case "eating":
                new GameObject("TV Screen", typeof(GUITexture));
                new GameObject("Thought Bubble", typeof(GUITexture));
                Tagged("ui_quickselect_background_gt", "ui_quickselect_background_gt", typeof(GUITexture));
                // Named mouth but tagged eating. Its unit box, scaled by (1.5, 2, 1) around (0,
                // -4, 1), spans x -0.75 to 0.75, y -5 to -3 and z 0.5 to 1.5.
                GameObject mouth = Tagged("mouth", "eating", typeof(BoxCollider));
                ((BoxCollider)mouth.collider).isTrigger = true;
                mouth.transform.position = new Vector3(0, -4, 1);
                mouth.transform.localScale = new Vector3(1.5f, 2, 1);
                Script<EatingScript>();
                break;
            case "towalk": Script<ToWalkScript>(); break;
            case "tojog": Script<ToJogScript>(); break;
            case "tobike": Script<ToBikeScript>(); break;
            case "toswim": Script<ToSwimScript>(); break;
            case "toskate": Script<ToSkateScript>(); break;
            case "toboarding": Script<ToBoardingScript>(); break;
            case "totv": Script<ToTVScript>(); break;
            case "walk": { WalkScript s = Script<WalkScript>(); s.actor = Actor("actor", true, "walk_to_action", "walk_action", "walk_to_pant", "walk_pant"); s.background = Background(); break; }
            case "jog": { JogScript s = Script<JogScript>(); s.actor = Actor("actor", true, "jog_to_action", "jog_action", "jog_to_pant", "jog_pant"); s.background = Background(); break; }
            // Bike passes false, so only ridingBike_to_action plays at first. A Once clip with
            // nothing queued stops after its second unless the script starts another.
            case "bike": { BikeScript s = Script<BikeScript>(); s.actor = Actor("actor", false, "ridingBike_to_action", "ridingBike_action", "ridingBike_to_pant", "ridingBike_pant"); s.background = Background(); break; }
            // Skate and boarding have no clip leading into the action, so the actor starts
            // directly on its looping action clip.
            case "skate": { SkateScript s = Script<SkateScript>(); s.actor = Actor("actor", false, "rollerSkate_action", "rollerSkate_to_pant", "rollerSkate_pant"); s.background = Background(); break; }
            case "boarding": { BoardingScript s = Script<BoardingScript>(); s.actor = Actor("actor", false, "skateBoard_action", "skateBoard_to_pant", "skateBoard_pant"); s.background = Background(); break; }
            case "swim":
            {
                new GameObject("ui_quickselect_background_gt2", typeof(GUITexture));
                SwimScript s = Script<SwimScript>();
                s.swimmer = Actor("swimmer", true, "cs_swim_to_action", "cs_swim_action", "cs_swim_to_pant", "cs_swim_pant");
                s.background = Background();
                s.waveSwellCube = new GameObject("waveSwellCube", typeof(MeshRenderer));
                break;
            }
            case "tv":
                new GameObject("ui_quickselect_background_gt", typeof(GUITexture));
                Script<TVScript>();
                break;
        }
    }

    /// <summary>The doll's parts, tagged by part: the head with 7 materials, torso and upper limbs with 2.</summary>
    public static void MakeDoll()
    {
        GameObject head = Tagged("head", "head", typeof(MeshRenderer));
        head.renderer.materials = Enumerable.Range(0, 7).Select(i => new Material()).ToArray();
        foreach (string part in DollParts)
        {
            GameObject g = Tagged(part, part, typeof(MeshRenderer));
            if (part == "torso" || part.Contains("Upper")) g.renderer.materials = new[] { new Material(), new Material() };
        }
    }

    static GameObject Tagged(string name, string tag, params Type[] components)
    {
        GameObject g = new GameObject(name) { tag = tag };
        foreach (Type t in components) g.AddComponent(t);
        return g;
    }

    static T Script<T>() where T : MonoBehaviour => new GameObject(typeof(T).Name, typeof(T)).GetComponent<T>();

    static GameObject Background() => new GameObject("background", typeof(MeshRenderer));

    /// <summary>The clips the level's script names, in order: the first playing and, when the scene's
    /// animation queues it, the next after it. Transitions play once, the one to the action in a
    /// second and the one to the pant in half a second, so that each script reaches its pant before
    /// the pace falls to its end; the action and the pant loop.</summary>
    static GameObject Actor(string name, bool queueNext, params string[] clips)
    {
        GameObject actor = new GameObject(name, typeof(Animation));
        // For example, walk_to_pant contains _to_pant and _to_, so it lasts 0.5 s and plays Once.
        // walk_to_action lasts 1 s and plays Once; walk_action and walk_pant last 1 s and Loop.
        foreach (string clip in clips)
            actor.animation.AddClip(new AnimationClip { length = clip.Contains("_to_pant") ? 0.5f : 1, wrapMode = clip.Contains("_to_") ? WrapMode.Once : WrapMode.Loop }, clip);
        actor.animation.Play(clips[0]);
        // The first clip is already playing, so the second waits in the queue, e.g. walk_action
        // loops after one second of walk_to_action. clips[1] must exist when queueNext is set.
        if (queueNext) actor.animation.PlayQueued(clips[1]);
        return actor;
    }

    /// <summary>The HUD the scripts keep across levels: Vital's bars and labels, the points and the clock.</summary>
    static void Hud()
    {
        hudMade = true;
        foreach (string vital in Vitals)
        {
            new GameObject(vital, typeof(GUITexture));
            new GameObject(vital + " Label", typeof(GUIText));
        }
        new GameObject("Vitals", typeof(Vital));
        new GameObject("TofuPointsBG", typeof(GUITexture));
        new GameObject("TofuPoints", typeof(GUIText), typeof(TofuPoints));
        new GameObject("Clock", typeof(GUIText), typeof(Clock));
    }
}
