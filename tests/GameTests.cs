using System;
using System.IO;
using UnityEngine;
using Xunit;
using ITEM = PipeItemPool.ITEMTYPE;
using VelocityState = MoveScript.VelocityState;

// The engine stand-in keeps static state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
    readonly Scene scene = new Scene();

    MoveScript Move => scene.player.MoveController;

    // A hit, then the two frames of the cooldown.
    void HitAndCool(ITEM type) {
        scene.Hit(type);
        scene.Run(2);
    }

    static string[] Printed(Action action) {
        TextWriter console = Console.Out;
        var printed = new StringWriter();
        Console.SetOut(printed);
        try {
            action();
        }
        finally {
            Console.SetOut(console);
        }
        return printed.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    static void Touch(TouchPhase phase, float x, float dx) {
        Input.touches.Clear();
        Input.touches.Add(new Touch { phase = phase, position = new Vector2(x, 0f), deltaPosition = new Vector2(dx, 0f) });
    }

    // One test for each thing the game does ---------------------------------------------

    [Fact]
    public void KeysAndSwipesTurnTheAvatarFasterAsItAccelerates() {
        Input.axes["Horizontal"] = 1f;
        scene.Run(30);
        Assert.Equal(0f, scene.Rotation);
        scene.level.GameStart();
        scene.Run(60);
        float turned = scene.Rotation;
        scene.Run(30);
        Assert.Equal(18f, scene.Rotation - turned, 1);

        Application.platform = RuntimePlatform.Android;
        Touch(TouchPhase.Moved, 800f, -40f);
        scene.Run(30);
        Assert.Equal(turned, scene.Rotation, 1);
    }

    [Fact]
    public void TheDistanceGrowsWithTheVelocityUntilThePlayerDies() {
        scene.Run(60);
        float distance = scene.player.DitanceTraveled;
        Assert.Equal(5f * scene.time, distance, 2);
        scene.player.Die();
        scene.Run(60);
        Assert.Equal(distance, scene.player.DitanceTraveled);
    }

    [Fact]
    public void GameStartRaisesTheCapAndTheSpeedRisesToIt() {
        scene.Run(60);
        Assert.Equal(5f, Move.Velocity);
        scene.level.GameStart();
        Assert.Equal(6f, Move.currentAccelLimit_);
        scene.Run(60);
        Assert.Equal(11f, Move.Velocity);
    }

    [Fact]
    public void TheLevelAdvancesAfterItsTimeAndTheBackgroundFades() {
        scene.Run(660);
        Assert.Equal(LEVEL.LEVEL1, scene.level.CurrentLevel);
        scene.level.GameStart();
        scene.Run(601);
        Assert.Equal(LEVEL.LEVEL2, scene.level.CurrentLevel);
        scene.Run(450);
        Assert.True(scene.front.material.color.a <= 0f);
        Assert.Same(scene.textures[0], scene.front.material.mainTexture);
    }

    [Fact]
    public void AFriendlyHitRaisesLifeAndTheCapWithItsEffectAndSound() {
        scene.level.GameStart();
        HitAndCool(ITEM.ENEMY);
        HitAndCool(ITEM.ALLY);
        Assert.True(scene.lives[1].activeSelf);
        string[] printed = Printed(() => scene.Hit(ITEM.ALLY));
        Assert.True(scene.lives[2].activeSelf);
        Assert.Equal(18f, Move.currentAccelLimit_);
        Assert.Equal(new[] { "sound: ally" }, printed);
        Transform avatar = scene.avatar.transform;
        Assert.NotNull(avatar.GetChild(avatar.childCount - 1).GetComponent<BurstDestroyer>());
    }

    [Fact]
    public void AHostileHitLowersLifeAndSpeedOnceWithinTheCooldown() {
        Application.platform = RuntimePlatform.Android;
        scene.level.GameStart();
        scene.Hit(ITEM.ALLY);
        scene.Run(120);
        Assert.Equal(17f, Move.Velocity);
        string[] printed = Printed(() => { scene.Hit(ITEM.ENEMY); scene.Hit(ITEM.ENEMY); });
        Assert.Equal(new[] { "vibrate", "sound: enemy" }, printed);
        Assert.True(scene.lives[1].activeSelf);
        Assert.Equal(6f, Move.currentAccelLimit_);
        Transform avatar = scene.avatar.transform;
        Assert.NotNull(avatar.GetChild(avatar.childCount - 1).GetComponent<EnemyDestroy>());
        scene.Run(120);
        Assert.Equal(11f, Move.Velocity);
    }

    [Fact]
    public void UsedUpLifeBurstsTheAvatarAndWritesTheScoreAfterTheBurst() {
        scene.level.GameStart();
        scene.Run(60);
        for (int i = 0; i < 3; i++) HitAndCool(ITEM.ENEMY);
        Assert.True(scene.avatar.IsBurst);
        Assert.All(scene.lives, life => Assert.False(life.activeSelf));
        scene.Run(110);
        Assert.Equal("", scene.score.text);
        Assert.True(scene.avatar.GetPlayGameFlg());
        scene.Run(20);
        Assert.Equal(((int)scene.player.DitanceTraveled).ToString(), scene.score.text);
        Assert.False(scene.avatar.GetPlayGameFlg());
        Assert.Equal(0f, Move.Velocity);
        Assert.True(scene.black.color.a > 0.3f);
    }

    [Fact]
    public void PauseFreezesTimeAndTheButtonResumes() {
        scene.level.GameStart();
        scene.level.SendMessage("OnApplicationPause", true);
        Assert.Equal(0f, Time.timeScale);
        scene.level.SendMessage("OnApplicationPause", false);
        Assert.True(scene.pause.activeSelf);
        scene.button.ClickButton();
        Assert.Equal(1f, Time.timeScale);
        Assert.False(scene.pause.activeSelf);
    }

    [Fact]
    public void ThePoolHandsOutFreeItemsAndNullOnceAllAreInUse() {
        PipeItemPool pool = PipeItemPool.Instance;
        for (int i = 0; i < 50; i++) Assert.Equal("Ally", pool.InstantiateGameObject(ITEM.ALLY).tag);
        Assert.Null(pool.InstantiateGameObject(ITEM.ALLY));
        Assert.Equal("Enemy", pool.InstantiateGameObject(ITEM.ENEMY).tag);
        Assert.Null(pool.InstantiateGameObject(ITEM.RING));
        Assert.NotNull(pool.InstantiateRing());
        Assert.NotNull(pool.InstatiatePipeItem());
    }

    [Fact]
    public void AnItemIsPlacedOnThePipeAlongTheCurveAndAroundTheRing() {
        PipeItem item = PipeItemPool.Instance.InstatiatePipeItem();
        item.Position(scene.pipe, 30f, 90f);
        Assert.Same(scene.pipe.transform, item.transform.parent);
        Assert.Equal(Quaternion.Euler(0f, 0f, -30f), item.transform.localRotation);
        Assert.Equal(new Vector3(0f, 4f), item.transform.GetChild(0).localPosition);
        Assert.Equal(Quaternion.Euler(90f, 0f, 0f), item.transform.GetChild(0).localRotation);
    }

    [Fact]
    public void HitEffectsRemoveThemselves() {
        HitAndCool(ITEM.ALLY);
        scene.Hit(ITEM.ENEMY);
        Assert.Equal(6, scene.avatar.transform.childCount);
        scene.Run(70);
        Assert.Equal(4, scene.avatar.transform.childCount);
    }

    [Fact]
    public void RetryClearsTheBlackOverlay() {
        scene.background.GameEndProcess();
        scene.Run(400);
        Assert.True(scene.black.color.a >= 0.8f);
        scene.background.RetryProcess();
        scene.Run(10);
        Assert.Equal(0f, scene.black.color.a);
    }

    // The rules beneath them ------------------------------------------------------------

    [Fact]
    public void VelocityZeroBringsTheSpeedToZeroWhateverIsQueued() {
        scene.level.GameStart();
        Move.AddVeclocityControll(VelocityState.VELOCITY_ZERO);
        Move.AddVeclocityControll(VelocityState.UP);
        scene.Run(120);
        Assert.Equal(0f, Move.Velocity);
    }

    [Fact]
    public void TheCapStaysBetweenOneStepAndTheLimit() {
        for (int i = 0; i < 5; i++) Move.ChageVelocityLimit(true);
        Assert.Equal(Move.accelLimit_, Move.currentAccelLimit_);
        for (int i = 0; i < 5; i++) Move.ChageVelocityLimit(false);
        Assert.Equal(6f, Move.currentAccelLimit_);
    }

    [Fact]
    public void AFriendlyHitAtTheTopLimitOvershootsAndReturns() {
        scene.level.GameStart();
        for (int i = 0; i < 3; i++) Move.ChageVelocityLimit(true);
        scene.Run(180);
        Assert.Equal(25f, Move.Velocity);
        scene.Hit(ITEM.ALLY);
        scene.Run(30);
        Assert.True(Move.Velocity > 25f);
        scene.Run(60);
        Assert.Equal(25f, Move.Velocity);
    }

    [Fact]
    public void LifeIsCappedAtItsStartAndDeadAtOrUnderTheIncreaseRate() {
        HitAndCool(ITEM.ALLY);
        HitAndCool(ITEM.ALLY);
        Assert.True(scene.lives[2].activeSelf);
        HitAndCool(ITEM.ENEMY);
        HitAndCool(ITEM.ENEMY);
        HitAndCool(ITEM.ALLY);
        Assert.True(scene.lives[0].activeSelf);
        Assert.False(scene.avatar.IsBurst);
        HitAndCool(ITEM.ENEMY);
        Assert.True(scene.avatar.IsBurst);
    }

    [Fact]
    public void LifeUnderOneWholePointIsDeadWhateverTheIncreaseRate() {
        // With a rate of 0.3, a hit from 1.6 leaves 0.6.
        Scene.Set(scene.avatar, "increaseRate_", 0.3f);
        foreach (ITEM type in new[] { ITEM.ENEMY, ITEM.ALLY, ITEM.ALLY, ITEM.ENEMY, ITEM.ENEMY }) HitAndCool(type);
        Assert.True(scene.avatar.IsBurst);
    }

    [Fact]
    public void SwipesWithinTheThresholdAreIgnoredAndALiftedTouchStops() {
        Application.platform = RuntimePlatform.Android;
        Touch(TouchPhase.Moved, 0f, 0.5f);
        scene.input.DividePerPlatform();
        Assert.Equal(0f, scene.input.inputDirX_);
        Touch(TouchPhase.Moved, 0f, -3f);
        scene.input.DividePerPlatform();
        Assert.Equal(-1f, scene.input.inputDirX_);
        Touch(TouchPhase.Ended, 0f, 0f);
        scene.input.DividePerPlatform();
        Assert.Equal(0f, scene.input.inputDirX_);
    }

    [Fact]
    public void TapsTurnTowardTheTappedHalf() {
        Touch(TouchPhase.Began, Screen.width / 2f + 1f, 0f);
        scene.input.TouchPhoneController();
        Assert.Equal(1f, scene.input.inputDirX_);
        Touch(TouchPhase.Stationary, Screen.width / 2f, 0f);
        scene.input.TouchPhoneController();
        Assert.Equal(-1f, scene.input.inputDirX_);
    }

    [Fact]
    public void FadeIsIgnoredMidFadeAndTexturesWrap() {
        scene.background.Fade();
        scene.background.Fade();
        Assert.Equal(0.99f, scene.front.material.color.a, 3);
        for (int i = 0; i < 3; i++) {
            scene.Run(450);
            scene.background.Fade();
        }
        scene.Run(450);
        Assert.Same(scene.textures[2], scene.front.material.mainTexture);
        Assert.Same(scene.textures[0], scene.back.material.mainTexture);
    }
}
