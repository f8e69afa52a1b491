// The start: does the host's part for the intro and title scene (the objects that scene holds, with
// their fields set), runs it, presses Start to skip the intro, then confirms the menu's first entry
// and prints what happens: the game's Debug.Log lines and the scene that loads.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// The scene's screens are created inactive here, and Shown below lists only objects whose own
    /// active flag is set, so the printout follows exactly the screens the game itself switches on.
    /// </summary>
    static GameObject Obj(string name, bool active = true)
    {
        var go = new GameObject(name);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The Image is added before the FadeImage because FadeImage looks the Image up with
    /// GetComponent in Awake; the out parameter hands the object itself back, which the manager
    /// keeps beside the component.
    /// </summary>
    static FadeImage FadeScreen(string name, out GameObject obj)
    {
        obj = Obj(name, false);
        obj.AddComponent<Image>();
        return obj.AddComponent<FadeImage>();
    }

    static void Main()
    {
        // Stays null until Host.Load runs the callback below; Shown reads it only after that.
        TitleScreenManager manager = null;
        // Subscribed before the scene is built, so the scene load that ends the run is printed.
        SceneManager.sceneLoaded += (scene, mode) => Console.WriteLine($"[host] scene \"{scene.name}\" loaded");
        Host.Load(() =>
        {
            var audioObj = Obj("GlobalAudio");
            var audio = audioObj.AddComponent<GlobalAudio>();
            audio.sn_channel_01 = audioObj.AddComponent<AudioSource>();
            audio.sn_bgm_channel_00 = audioObj.AddComponent<AudioSource>();
            audio.ac_track_intro = new AudioClip("intro");
            audio.ac_track_title_song = new AudioClip("title_song");
            audio.ac_menu_confirm = new AudioClip("menu_confirm");
            var mixer = Obj("SoundMixer").AddComponent<SoundMixer>();
            mixer.globalAudio = audio;
            mixer.masterMixer = new AudioMixer();

            // The black screen starts inactive and carries the Animator the manager is given.
            var black = Obj("BlackScreen", false);
            manager = Obj("TitleScreenManager").AddComponent<TitleScreenManager>();
            manager.blackScreenObj = black;
            manager.blackScreenAim = black.AddComponent<Animator>();
            manager.globalAudio = audio;
            manager.disclaimerScreen = FadeScreen("Disclaimer", out manager.disclaimerScreenObj);
            manager.logoScreen = FadeScreen("Logo", out manager.logoScreenObj);
            manager.presentsScreen = FadeScreen("Presents", out manager.presentsScreenObj);
            manager.creditScreen = FadeScreen("Credits", out manager.creditScreenObj);
            manager.titleScreen = FadeScreen("Title", out manager.titleScreenObj);
            manager.menuScreen = FadeScreen("Menu", out manager.menuScreenObj);
            // Only the Menu screen gets a TitleScreen, and it plays through the same GlobalAudio
            // as the manager and the mixer.
            manager.menuScreenObj.AddComponent<TitleScreen>().globalAudio = audio;

            var loadImage = Obj("LoadImage");
            loadImage.AddComponent<Image>();
            var loading = Obj("LoadingScreen").AddComponent<LoadingScreenManager>();
            // Both fields are private, so they are set by reflection; if a field is renamed,
            // GetField returns null and SetValue throws a NullReferenceException. Both end up
            // pointing at the one LoadImage object.
            typeof(LoadingScreenManager).GetField("load_image", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(loading, loadImage);
            typeof(LoadingScreenManager).GetField("fade_load_image", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(loading, loadImage.AddComponent<FadeImage>());
        });

        string Shown() => string.Join(", ", new[] { manager.disclaimerScreenObj, manager.logoScreenObj, manager.presentsScreenObj, manager.creditScreenObj, manager.titleScreenObj, manager.menuScreenObj }.Where(o => o.activeSelf).Select(o => o.name));
        // The times are absolute: each step runs only the gap from the current time, so after 2.1
        // s the next step runs 8.0 s to reach 10.1.
        foreach (float t in new[] { 2.1f, 10.1f, 20.1f })
        {
            Host.Seconds(t - Time.time);
            Console.WriteLine($"[host] {Time.time:F1} s: showing {Shown()}");
        }
        Console.WriteLine("[host] press Start (skip)");
        // Tap holds Start down for one frame and releases it after that frame, so the game sees
        // one press.
        Input.Tap("Start");
        Host.Seconds(2.2f);
        Console.WriteLine($"[host] {Time.time:F1} s: showing {Shown()}");
        Console.WriteLine("[host] press AttackOne (confirm the first entry)");
        Input.Tap("AttackOne");
        // Gives the confirm press, the load request and the scene load frames to happen before the
        // active scene is read.
        Host.Frames(3);
        Console.WriteLine($"[host] active scene: {SceneManager.GetActiveScene().name}");
    }
}
