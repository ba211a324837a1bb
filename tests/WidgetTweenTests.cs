/*
 * Exercises UI widgets: the more-games promotion cycle, panels opened and closed through
 * WidgetManager and the back button, named UITween groups, and a button sound. Tweens are found by
 * their tweenName. A test makes GameObjects with matching names, drives them through the static
 * ShowTween, HideTween and SetTween calls, then steps frames of 0.1 s and checks scale, position,
 * alpha, root activity and fired events. Panels come from prefabs registered with EngineHost under
 * the resource paths listed in the manager's widgetDatas.
 */
using DarkTonic.MasterAudio;
using milaTor.Widget;
using PromotSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Xunit;

/// <summary>More-games promotion, panels and the back button, named UI tweens, button sounds.</summary>
public class WidgetTweenTests : WorldTest
{
    /// <summary>A scale tween: shows 0 → 2, hides to 0.5, over 0.5 s.</summary>
    static UITween MakeTween(string name)
    {
        // At 0.1 s per frame, 8 frames (0.8 s) finish this 0.5 s tween and 3 frames (0.3 s) leave
        // it running, the split most tests below rely on.
        var tween = new GameObject(name).AddComponent<UITween>();
        tween.tweenName = name;
        tween.tweenType = UITween.UITweenType.uiScale;
        tween.showStartScale = Vector3.zero;
        tween.showTargetScale = Vector3.one * 2;
        tween.hideScale = Vector3.one * 0.5f;
        tween.TweenOverEvent = new UnityEvent();
        return tween;
    }

    /// <summary>
    /// timeDuration of 2 is the wait between animation turns, as the first more-games test traces;
    /// the caller sets the animation's loop count and duration.
    /// </summary>
    static MoreGameAnimation MakeMoreGames(int loop, float duration)
    {
        var more = new GameObject("MoreGames").AddComponent<MoreGameAnimation>();
        more.hasObject = new GameObject("Promo");
        more.noObject = new GameObject("NoPromo");
        more.timeDuration = 2;
        more.yoAnimation = new GameObject("Yo").AddComponent<UiAnimation>();
        more.yoAnimation.loop = loop;
        more.yoAnimation.duration = duration;
        return more;
    }

    [Fact]
    public void MoreGames_ShowsThePromo_AnimatesAtOnce_ThenAgainAfterEachEndAndWait()
    {
        // With the promotion on, the promo object shows; time scale 0 checks that the cycle keeps
        // running while the game is paused.
        PromotSystemManagers.Instance().enablePromot = true;
        UITween shake = MakeTween("yojoShake");
        MoreGameAnimation more = MakeMoreGames(0, 1);
        TimeManager.scale = 0;
        // At 0.1 s the animation has started at once, and the shake tween waits for its end.
        Frames(1);
        Assert.True(more.hasObject.activeSelf);
        Assert.False(more.noObject.activeSelf);
        Assert.True(more.yoAnimation.isPlaying);
        Assert.False(shake.isShow);

        // At 1.3 s the one-second animation has ended and the "yojoShake" tween is shown.
        Frames(12);
        Assert.False(more.yoAnimation.isPlaying);
        Assert.True(shake.isShow);
        // At 2.5 s it is still inside the 2 s wait that began when the animation ended near 1 s.
        Frames(12);
        Assert.False(more.yoAnimation.isPlaying);
        // At 3.7 s the wait is over and the animation plays again.
        Frames(12);
        Assert.True(more.yoAnimation.isPlaying);
    }

    [Fact]
    public void MoreGames_WithPromoOff_ShowsTheOtherObject_AndDoesNotAnimate()
    {
        // enablePromot is left unset here, and the other object is shown with no animation.
        MoreGameAnimation more = MakeMoreGames(0, 1);
        Frames(5);
        Assert.False(more.hasObject.activeSelf);
        Assert.True(more.noObject.activeSelf);
        Assert.False(more.yoAnimation.isPlaying);
    }

    [Fact]
    public void MoreGames_LoopingAnimation_EndsItsTurnAfterHalfASecond()
    {
        PromotSystemManagers.Instance().enablePromot = true;
        UITween shake = MakeTween("yojoShake");
        // A looping 10 s animation ends its turn early: the shake is not shown at 0.4 s but is at
        // 0.8 s, while the animation itself keeps playing.
        MoreGameAnimation more = MakeMoreGames(1, 10);
        Frames(4);
        Assert.False(shake.isShow);
        Frames(4);
        Assert.True(shake.isShow);
        Assert.True(more.yoAnimation.isPlaying);
    }

    static WidgetManager MakeManager()
    {
        var daily = new GameObject("Daily");
        daily.AddComponent<DailyPanel>();
        EngineHost.RegisterAsset("UI/Daily", daily);
        var select = new GameObject("LevelSelect");
        select.AddComponent<LevelSelectPanel>();
        EngineHost.RegisterAsset("UI/LevelSelect", select);
        WidgetManager manager = WidgetManager.Instance;
        // DailyPanel is pooled on load and LevelSelect is not; the back-button test shows that a
        // closed pooled panel is kept and reused while the other is destroyed.
        manager.widgetDatas.Add(new WidgetData { Id = WidgetName.DailyPanel, perfabPath = "UI/Daily", PoolOnLoad = true });
        manager.widgetDatas.Add(new WidgetData { Id = WidgetName.LevelSelectPanel, perfabPath = "UI/LevelSelect" });
        return manager;
    }

    [Fact]
    public void BackButton_ClosesTheTopPanel_AndOnAnEmptyStackOnlyLogs()
    {
        WidgetManager manager = MakeManager();
        Widget daily = manager.Show(WidgetName.DailyPanel);
        Widget select = manager.Show(WidgetName.LevelSelectPanel);
        var back = new GameObject("Back", typeof(Button)).AddComponent<MainBackButton>();
        back.backButton = back.GetComponent<Button>();
        // One frame lets the back button finish start-up before its click is invoked.
        Frames(1);

        back.backButton.onClick.Invoke();
        Frames(1);
        // The closed panel without pooling is destroyed; Unity's overloaded == reports a destroyed
        // object as null.
        Assert.True(select == null);
        Assert.True(daily.gameObject.activeSelf);
        Assert.Equal(1, manager.nowStackSize);

        // The second click closes Daily and the third meets an empty stack, which leaves the size
        // at 0.
        back.backButton.onClick.Invoke();
        back.backButton.onClick.Invoke();
        Frames(1);
        Assert.Equal(0, manager.nowStackSize);
        Assert.False(daily.gameObject.activeSelf);
        // Closing a pooled panel only deactivates it, so showing it again returns the same
        // instance.
        Assert.Same(daily, manager.Show(WidgetName.DailyPanel));
    }

    [Fact]
    public void DestroyedPanel_LeavesTheManager()
    {
        WidgetManager manager = MakeManager();
        Widget daily = manager.Show(WidgetName.DailyPanel);
        // Destruction takes effect by the end of the frame. After that the panel has left the
        // stack and Show builds a new instance.
        Object.Destroy(daily.gameObject);
        Frames(1);
        Assert.Equal(0, manager.nowStackSize);
        Widget again = manager.Show(WidgetName.DailyPanel);
        Assert.True(again != null);
        Assert.NotSame(daily, again);
    }

    [Fact]
    public void DailyPanel_ShowMask_ShowsTheMaskTween()
    {
        var mask = new GameObject("Mask");
        CanvasGroup group = mask.AddComponent<CanvasGroup>();
        // Alpha starts at 0.3 to show that showing resets it to the start alpha, 0, before
        // tweening.
        group.alpha = 0.3f;
        UITween tween = mask.AddComponent<UITween>();
        tween.tweenName = "bgMask";
        tween.tweenType = UITween.UITweenType.CanvasGroupAlpha;
        tween.showTargetAlpha = 0.8f;
        tween.rootTarget = new GameObject("MaskRoot");
        tween.rootTarget.SetActive(false);

        // showMask plays the tween named "bgMask", which turns its root on at once.
        new GameObject("Daily").AddComponent<DailyPanel>().showMask();
        Assert.True(tween.rootTarget.activeSelf);
        Assert.Equal(0f, group.alpha);
        Frames(8);
        // 0.8 s later the tween has finished at its target alpha.
        Assert.Equal(0.8f, group.alpha, 4);
    }

    [Fact]
    public void ShowTween_PlaysEveryEnabledTweenOfTheName_ThenItsEventsAndChain()
    {
        var panel = new GameObject("Panel", typeof(RectTransform));
        UITween move = panel.AddComponent<UITween>();
        move.tweenName = "Panel";
        move.showStartPosition = new Vector3(0, -100, 0);
        move.showTargetPosition = new Vector3(0, 50, 0);
        // Only move chains to "Next"; grow leaves useTweenOverCall unset, yet its TweenOverEvent
        // still counts below.
        move.useTweenOverCall = true;
        move.ShowOverNextIDToPlayer = "Next";
        move.TweenOverEvent = new UnityEvent();
        UITween grow = MakeTween("Panel");
        UITween off = MakeTween("Panel");
        // A disabled tween of the same name is skipped and keeps its default scale of one.
        off.enabled = false;
        UITween next = MakeTween("Next");
        int overs = 0;
        move.TweenOverEvent.AddListener(() => overs++);
        grow.TweenOverEvent.AddListener(() => overs++);

        UITween.ShowTween("Panel");
        // At 0.3 s the group is still running, so no event has fired and the chain has not
        // started.
        Frames(3);
        Assert.True(UITween.GetIsTweening("Panel"));
        Assert.Equal(0, overs);
        Assert.False(next.isShow);
        Frames(5);
        // At 0.8 s both enabled tweens are done, each event has fired once, and "Next" is shown.
        Assert.Equal(new Vector3(0, 50, 0), panel.GetComponent<RectTransform>().anchoredPosition3D);
        Assert.Equal(Vector3.one * 2, grow.transform.localScale);
        Assert.Equal(Vector3.one, off.transform.localScale);
        Assert.Equal(2, overs);
        Assert.False(UITween.GetIsTweening("Panel"));
        Assert.True(next.isShow);
    }

    [Fact]
    public void HideTween_KeepsTheRootShownWhileHiding_AndTurnsItOffAtTheEnd()
    {
        UITween tween = MakeTween("Menu");
        tween.rootTarget = new GameObject("MenuRoot");
        tween.rootTarget.SetActive(false);
        UITween.ShowTween("Menu");
        // Showing turns the root on at once.
        Assert.True(tween.rootTarget.activeSelf);
        Frames(8);
        UITween.HideTween("Menu");
        // 0.3 s into the hide the root stays on.
        Frames(3);
        Assert.True(tween.rootTarget.activeSelf);
        Frames(5);
        // At its end the hide turns the root off and leaves the hide scale in place.
        Assert.False(tween.rootTarget.activeSelf);
        Assert.Equal(Vector3.one * 0.5f, tween.transform.localScale);
    }

    [Fact]
    public void HideChain_PlaysTheHideGroupAfterItsDelay_NotTheShowGroup()
    {
        UITween first = MakeTween("First");
        first.useTweenOverCall = true;
        first.ShowOverNextIDToPlayer = "AfterShow";
        first.HideOverNextIDToPlayer = "AfterHide";
        first.HideOverNextIDToPlayerDelay = 0.5f;
        // With HideOverIsUseShow false, hiding chains to the hide target, not to the show target.
        first.HideOverIsUseShow = false;
        UITween afterShow = MakeTween("AfterShow");
        UITween afterHide = MakeTween("AfterHide");

        UITween.HideTween("First");
        // The hide takes 0.5 s and the delay adds 0.5 s more, so at 0.7 s AfterHide has not
        // started and by 1.4 s it has.
        Frames(7);
        Assert.False(afterHide.isHide);
        Frames(7);
        Assert.True(afterHide.isHide);
        Assert.False(afterShow.isShow);
    }

    [Fact]
    public void RelatedTween_MovesByItsTargetFromWhereItIs()
    {
        UITween tween = MakeTween("Step");
        tween.isRelated = true;
        UITween.ShowTween("Step");
        Frames(8);
        UITween.ShowTween("Step");
        Frames(8);
        // Each related show adds the target, 2, to the scale it finds and skips the start scale: 1
        // + 2 = 3, then 3 + 2 = 5.
        Assert.Equal(Vector3.one * 5, tween.transform.localScale);
    }

    [Fact]
    public void SetTweenStates_JumpAtOnce_AndStopTheRunningTweenWithoutItsEvent()
    {
        UITween tween = MakeTween("Pop");
        int overs = 0;
        tween.TweenOverEvent.AddListener(() => overs++);
        UITween.ShowTween("Pop");
        Frames(2);
        // At 0.2 s the show is cut short: SetTweenHide jumps to the hide scale at once and stops
        // the running tween, so nothing later overwrites the scale or fires the event.
        UITween.SetTweenHide("Pop");
        Assert.Equal(Vector3.one * 0.5f, tween.transform.localScale);
        Frames(8);
        Assert.Equal(Vector3.one * 0.5f, tween.transform.localScale);
        Assert.Equal(0, overs);
        Assert.False(UITween.GetIsTweening("Pop"));

        // SetTweenTarget jumps to the show target and SetTweenShow to the show start.
        UITween.SetTweenTarget("Pop");
        Assert.Equal(Vector3.one * 2, tween.transform.localScale);
        UITween.SetTweenShow("Pop");
        Assert.Equal(Vector3.zero, tween.transform.localScale);
    }

    [Theory]
    [InlineData(true, 2f)]
    [InlineData(false, 0f)]
    public void Tween_WhilePaused_RunsOnlyWhenIgnoringTimeScale(bool ignoreTimeScale, float expectedScale)
    {
        UITween tween = MakeTween("Paused");
        tween.ignoreTimeScale = ignoreTimeScale;
        // With time scale 0 only a tween that ignores time scale advances; the other stays at its
        // start scale of 0 after 0.8 s.
        TimeManager.scale = 0;
        UITween.ShowTween("Paused");
        Frames(8);
        Assert.Equal(Vector3.one * expectedScale, tween.transform.localScale);
    }

    [Fact]
    public void Help_ShowsItsTweenOnEnable_AndGoesBackToCover()
    {
        UITween help = MakeTween("Help");
        // Adding HelpCtrl enables it, and that shows the "Help" tween at once.
        var ctrl = new GameObject("HelpCtrl").AddComponent<HelpCtrl>();
        Assert.True(help.isShow);
        Frames(8);
        Assert.Equal(Vector3.one * 2, help.transform.localScale);
        // OnBack leads to "Cover"; 2.5 s of frames pass before the loaded level name is checked.
        ctrl.OnBack();
        Frames(25);
        Assert.Equal("Cover", Application.loadedLevelName);
    }

    [Fact]
    public void ButtonSound_PlaysItsGroup()
    {
        var go = new GameObject("Button", typeof(Button));
        var sound = go.AddComponent<MasterAudioPlaySound>();
        sound.audioGroupName = "Click";
        // PlaySound is wired to the click by hand, and MasterAudio.PlayedSounds records each group
        // name played.
        go.GetComponent<Button>().onClick.AddListener(sound.PlaySound);
        go.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "Click" }, MasterAudio.PlayedSounds);
    }
}
