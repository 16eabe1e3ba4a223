// The scene as Unity's Inspector would hold it: the objects, their components and their fields.
// Once it is active the scripts do the rest; the host only runs frames and reports hits.
using System;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Scene {
    public readonly Texture[] textures = { new Texture { name = "sky1" }, new Texture { name = "sky2" }, new Texture { name = "sky3" } };
    public readonly BackGroundManager background;
    public readonly MeshRenderer front;
    public readonly MeshRenderer back;
    public readonly SpriteRenderer black;
    public readonly PlayerScript player;
    public readonly InputScript input;
    public readonly Transform rotater;
    public readonly Avater avatar;
    public readonly GameObject[] lives = new GameObject[3];
    public readonly Text score;
    public readonly LevelManager level;
    public readonly GameObject pause;
    public readonly PauseButton button;
    public readonly PipeScript pipe;
    public float time;

    public Scene() {
        Host.Clear();
        GameObject camera = Root("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        GameObject backGround = Child("BackGround", camera);
        front = Child("Front", backGround).AddComponent<MeshRenderer>();
        back = Child("Back", backGround).AddComponent<MeshRenderer>();
        black = Child("Black", backGround).AddComponent<SpriteRenderer>();
        background = Set(backGround.AddComponent<BackGroundManager>(), "m_textures", textures, "m_blackSprite", black);

        GameObject scoreObject = Root("Score");
        score = scoreObject.AddComponent<Text>();
        ScoreScript scoreScript = Set(scoreObject.AddComponent<ScoreScript>(), "scoreText_", score);
        GameObject sound = Root("Sound");
        sound.AddComponent<AudioSource>();
        AudioClip[] clips = { new AudioClip { name = "start" }, new AudioClip { name = "ally" }, new AudioClip { name = "enemy" } };
        SoundScript soundScript = Set(sound.AddComponent<SoundScript>(), "clips_", clips);
        GameObject vibration = Root("Vibration");
        GameObject allyEffect = Root("AllyEffect");
        allyEffect.AddComponent<BurstDestroyer>();
        GameObject enemyEffect = Root("EnemyEffect");
        enemyEffect.AddComponent<EnemyDestroy>();

        GameObject playerRoot = Root("Player");
        player = playerRoot.AddComponent<PlayerScript>();
        playerRoot.AddComponent<MoveScript>();
        input = playerRoot.AddComponent<InputScript>();
        rotater = Child("Rotater", playerRoot).transform;
        GameObject avatarObject = Child("Avatar", rotater.gameObject);
        for (int i = 0; i < lives.Length; i++) {
            lives[i] = Child("Life" + (i + 1), avatarObject);
            lives[i].SetActive(i == lives.Length - 1);
        }
        ParticleSystem burst = Child("Burst", avatarObject).AddComponent<ParticleSystem>();
        burst.gameObject.SetActive(false);
        burst.main.maxParticles = 100;
        burst.main.startLifetime.constant = 2f;
        avatar = Set(avatarObject.AddComponent<Avater>(), "burst_", burst, "score_", scoreScript, "sound_", soundScript,
            "m_allyCollisionEffect", allyEffect, "m_enemyCollisionEffect", enemyEffect, "m_stdPlayerParticle", lives);
        avatar.vib = vibration.AddComponent<VibrationScript>();

        pause = Root("PauseCanvas");
        button = Child("Button", pause).AddComponent<PauseButton>();
        pipe = Set(Root("Pipe").AddComponent<PipeScript>(), "curveRadius_", 4f);

        var levels = new LEVEL_DATA[7];
        for (int i = 0; i < levels.Length; i++) {
            levels[i] = new LEVEL_DATA { m_nextLevel = (LEVEL)Math.Min(i + 1, levels.Length - 1), itemGenerator_ = new PipeItemGenerator[0], m_changeBorderTime = 10f };
        }
        level = Set(Root("LevelManager").AddComponent<LevelManager>(), "backGroundManager_", background, "playerScript_", player,
            "pause_", pause, "ally_", Item("Ally", "Ally"), "enemy_", Item("Enemy", "Enemy"), "m_ring", Root("Ring"),
            "m_largeItem", Item("LargeItem", "Untagged").GetComponent<PipeItem>());
        level.level_data_ = levels;

        // The scene loads: its objects become active and wake; prefabs and the pause canvas stay inactive.
        foreach (GameObject root in new[] { camera, scoreObject, sound, vibration, playerRoot, pipe.gameObject, level.gameObject }) {
            root.SetActive(true);
        }
        // The first frame, in which Start runs, comes before the player can do anything.
        Run(1);
    }

    // A new object held inactive, so that it wakes only once its fields are set.
    static GameObject Root(string name) {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    static GameObject Child(string name, GameObject parent) {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent.transform, false);
        return obj;
    }

    static GameObject Item(string name, string tag) {
        GameObject item = Root(name);
        item.tag = tag;
        item.AddComponent<Collider>();
        item.AddComponent<PipeItem>();
        Child("Mesh", item);
        return item;
    }

    // What the Inspector does: fills serialized fields by name, given as name and value in turn.
    public static T Set<T>(T target, params object[] fields) {
        for (int i = 0; i < fields.Length; i += 2) {
            FieldInfo field = null;
            for (Type type = target.GetType(); field == null; type = type.BaseType) {
                field = type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            field.SetValue(target, fields[i + 1]);
        }
        return target;
    }

    public void Run(int frames) {
        for (int i = 0; i < frames; i++) {
            Host.Frame(1f / 60f);
            time += Time.deltaTime;
        }
    }

    // The avatar runs into an item from the pool, placed on the pipe where the avatar is.
    public bool Hit(PipeItemPool.ITEMTYPE type) {
        GameObject item = PipeItemPool.Instance.InstantiateGameObject(type);
        if (item == null) return false;
        item.GetComponent<PipeItem>().Position(pipe, 0f, Rotation);
        avatar.SendMessage("OnTriggerEnter", item.GetComponent<Collider>());
        return true;
    }

    // The avatar's angle around the pipe, in degrees, read off the rotater.
    public float Rotation {
        get {
            Quaternion q = rotater.localRotation;
            return (float)((Math.Atan2(q.x, q.w) * 360 / Math.PI + 360) % 360);
        }
    }

    public string Status() {
        GameObject life = Array.Find(lives, part => part.activeSelf);
        return string.Format(CultureInfo.InvariantCulture,
            "time {0:0.00} | {1} | distance {2:0.00} | velocity {3} | rotation {4:0.0} | life {5} | burst {6} | front {7:0.00} {8} | black {9:0.00} | timeScale {10} | pause {11} | score {12} | play {13}",
            time, level.CurrentLevel, player.DitanceTraveled, player.MoveController.Velocity, Rotation, life?.name ?? "none",
            avatar.IsBurst, front.material.color.a, front.material.mainTexture?.name ?? "none", black.color.a, Time.timeScale,
            pause.activeSelf ? "shown" : "hidden", score.text == "" ? "-" : score.text, avatar.GetPlayGameFlg());
    }
}
