/*
 * Animates one UI property of its GameObject with DOTween: anchored or local position, local
 * rotation, scale, size delta, Graphic or SpriteRenderer colour, or CanvasGroup alpha. Show tweens
 * that property from its start value to its target value, Hide snaps it to the target value and
 * tweens it to the hide value, and SetShow, SetTarget and SetHide kill running tweens and snap to
 * one of those values. Enabled instances register in a static list, so the static methods act on
 * every enabled component whose tweenName matches. When a tween completes, TweenOver fires the
 * one-shot callback and the UnityEvent, reapplies the rootTarget activation rule and can chain a
 * Show or Hide of another name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Serialization;
using UnityEngine.Events;

namespace milaTor.Widget
{
    public class UITween : MonoBehaviour
    {
        /// <summary>
        /// Selects the branch that Show, Hide and the Set methods take, so each component animates
        /// exactly one property.
        /// </summary>
        public UITweenType tweenType;
        /// <summary>
        /// Key that the static methods compare with ==; several components may share one name, and
        /// all of them respond to one call. An empty name makes those static calls return without
        /// doing anything.
        /// </summary>
        public string tweenName;
        /// <summary>
        /// showActive and hideActive are the active states that SetActive applies to rootTarget
        /// while isShow or isHide is set.
        /// </summary>
        public bool showActive = true;
        public bool hideActive;
        /// <summary>
        /// Used both as the tween delay and as the delay of the YILIUIShow message and the start
        /// event, so all three begin together.
        /// </summary>
        public float showDelayTime;
        public float showTime = 0.5f;
        public Ease showEase = Ease.Linear;
        /// <summary>
        /// Replaces showEase when useShowAnmation is true; the same pairing holds for
        /// hideAnimationgCurve, useHideAnmation and hideEase.
        /// </summary>
        public AnimationCurve showAnimationCurve = new AnimationCurve();
        public bool useShowAnmation;
        public bool useHideAnmation;
        public float hideDelayTime;
        /// <summary>
        /// Passed to SetUpdate and to the delayed calls; with true, DOTween runs these tweens
        /// independently of Time.timeScale, so they keep playing while the game is paused.
        /// </summary>
        public bool ignoreTimeScale = true;
        public float hideTime = 0.5f;
        public Ease hideEase = Ease.Linear;
        public AnimationCurve hideAnimationgCurve = new AnimationCurve();
        /// <summary>
        /// Loop counts go to SetLoops; OnComplete, and so TweenOver, runs once after the last loop.
        /// In DOTween a count of -1 loops forever, and then TweenOver never runs.
        /// </summary>
        public LoopType showLoopType = LoopType.Restart;
        public int showLoopTime = 1;
        public LoopType hideLoopType = LoopType.Restart;
        public int hideLoopTime = 1;
        /// <summary>
        /// When set, Start calls Show on this instance. autoPlayThisID instead calls
        /// ShowTween(tweenName), which reaches every enabled instance with that name, this one
        /// included, because OnEnable has already registered it before Start runs.
        /// </summary>
        public bool autoPlay;
        public GameObject rootTarget;
        public bool autoPlayThisID = false;
        /// <summary>
        /// Set to true whenever a tweener is created, and set back to false in TweenOver and in the
        /// Set methods; GetIsTweening reads it.
        /// </summary>
        public bool isTweening = false;
        /// <summary>
        /// When true, the start value is not forced and the target is applied through SetRelative
        /// as an offset. For example, a current x of 100 with a showTargetPosition x of 50 ends at
        /// 150.
        /// </summary>
        public bool isRelated = false;
        /// <summary>
        /// Chooses transform.localPosition instead of RectTransform.anchoredPosition3D for
        /// uiPosition.
        /// </summary>
        public bool isTransfromPosition;
        /// <summary>
        /// Chooses SpriteRenderer instead of Graphic for uiColor.
        /// </summary>
        public bool isSprite;
        /// <summary>
        /// isShow and isHide record the direction that was last requested; SetActive and TweenOver
        /// branch on them.
        /// </summary>
        public bool isShow;
        public bool isHide;
        /// <summary>
        /// Gates the chaining in TweenOver; without it, the NextIDToPlayer fields have no effect.
        /// </summary>
        public bool useTweenOverCall;
        /// <summary>
        /// Name of the group started when a show (or, for the Hide field, a hide) completes; an
        /// empty string disables that chain.
        /// </summary>
        public string ShowOverNextIDToPlayer = string.Empty;
        public string HideOverNextIDToPlayer = string.Empty;
        /// <summary>
        /// A delay of exactly 0 starts the chained group synchronously inside TweenOver; any other
        /// value schedules it through DOVirtual.DelayedCall.
        /// </summary>
        public float ShowOverNextIDToPlayerDelay;
        public float HideOverNextIDToPlayerDelay;
        /// <summary>
        /// true chains through ShowTween and false through HideTween; HideOverIsUseShow makes the
        /// same choice for the hide chain.
        /// </summary>
        public bool showOverIsUseShow = true;
        public bool HideOverIsUseShow = true;
        public static bool ShowDebug = true;


        /// <summary>
        /// Show moves from the start value to the target value; Hide snaps to the target value and
        /// then moves to the hide value. The same pattern holds for the angle, scale, size, colour
        /// and alpha groups below.
        /// </summary>
        public Vector3 showStartPosition;
        public Vector3 showTargetPosition;
        public Vector3 hidePosition;
        public Vector3 showStartAngle;
        public Vector3 showTargetAngle;
        public Vector3 hideAngle;

        public Vector3 showStartScale;
        public Vector3 showTargetScale;
        public Vector3 hideScale;
        public Vector2 showStartSize;
        public Vector2 showTargetSize;
        public Vector2 hideSize;

        public Color showStartColor;
        public Color showTargetColor;
        public Color hideColor;

        public float startAlpha;
        public float showTargetAlpha;
        public float hideAlpha;

        /// <summary>
        /// Component caches, filled lazily by the getters so a component that is missing is looked
        /// up again on the next call.
        /// </summary>
        private RectTransform rectTransform;
        private Graphic image;
        private CanvasGroup canvasGroup;
        /// <summary>
        /// Static registry of enabled instances, shared across all scenes; OnEnable adds to it and
        /// OnDisable removes from it, so disabled objects are invisible to ShowTween, HideTween and
        /// GetIsTweening.
        /// </summary>
        private static List<UITween> totalTweenList = new List<UITween>();

        private UITween m_handler;

        public UITween GetTweenHandler()
        {
            return m_handler;
        }

        /// <summary>
        /// One-shot completion callback: TweenOver invokes it and then clears it, so it runs at
        /// most once for each assignment.
        /// </summary>
        public System.Action OverCallBack;

        [SerializeField] public UnityEvent TweenStartEvent;
        [SerializeField] public UnityEvent TweenOverEvent;

        /// <summary>
        /// Caches the RectTransform and applies the rootTarget activation from the serialized
        /// isShow and isHide flags before any tween runs.
        /// </summary>
        private void Awake()
        {
            isTweening = false;
            rectTransform = GetComponent<RectTransform>();
            SetActive();
        }

        /// <summary>
        /// Runs after OnEnable has registered this instance, so the name-based call here can find
        /// it.
        /// </summary>
        void Start()
        {
            if (autoPlay)
                Show();
            if (autoPlayThisID)
                ShowTween(tweenName);
        }

        #region Tween Event

        /// <summary>
        /// The null check covers a UnityEvent field that was never initialised, for example when
        /// the component is added from code rather than through the Inspector.
        /// </summary>
        public void DoTweenStartEvent()
        {
            if (TweenStartEvent != null)
            {
                TweenStartEvent.Invoke();
            }
        }

        public void DoTweenOverEvent()
        {
            if (TweenOverEvent != null)
            {
                TweenOverEvent.Invoke();
            }
        }

        #endregion
        /// <summary>
        /// Does nothing without rootTarget or when neither flag is set. If both flags are set, the
        /// hide rule runs last and wins.
        /// </summary>
        void SetActive()
        {
            if (rootTarget)
            {
                if (isShow)
                {
                    if (showActive)
                    {
                        rootTarget.SetActive(true);
                    }
                    else
                    {
                        rootTarget.SetActive(false);
                    }
                }

                if (isHide)
                {
                    if (hideActive)
                    {
                        rootTarget.SetActive(true);
                    }
                    else
                    {
                        rootTarget.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null on an object without a RectTransform; the position and size branches then
        /// throw on use.
        /// </summary>
        public RectTransform GetRectTrandform()
        {
            if (rectTransform == null)
            {
                rectTransform = GetComponent<RectTransform>();
            }

            return rectTransform;
        }

        public Graphic GetImage()
        {
            if (image == null)
            {
                image = GetComponent<Graphic>();
            }

            return image;
        }

        /// <summary>
        /// Unity's overloaded bool test turns a missing or destroyed component into a plain null,
        /// so callers can test the result directly.
        /// </summary>
        public CanvasGroup GetCanvasGroup()
        {
            if (canvasGroup == null)
            {
                canvasGroup = GetComponent<CanvasGroup>();
            }

            if (canvasGroup)
            {
                return canvasGroup;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Not cached; each call does a fresh GetComponent lookup.
        /// </summary>
        public SpriteRenderer GetSpriteRender()
        {
            return GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Skipped while isShow is already set. When it does run, it shows every registered
        /// instance with this name, not only this one.
        /// </summary>
        public void ShowAllThisName()
        {
            if (!isShow)
            {
                ShowTween(tweenName);
            }
        }

        public void HideAllThisName()
        {
            if (!isHide)
            {
                HideTween(tweenName);
            }
        }

        /// <summary>
        /// Activates rootTarget at once so the tween is visible even when showActive is false;
        /// TweenOver later calls SetActive, which applies showActive as the final state.
        /// </summary>
        public void Show()
        {
            if (rootTarget)
            {
                rootTarget.SetActive(true);
            }

            isShow = true;
            isHide = false;
            // SendMessage reaches every component on this GameObject after the show delay;
            // DontRequireReceiver avoids an error when no component handles it.
            DOVirtual.DelayedCall(showDelayTime, () => { { SendMessage("YILIUIShow", SendMessageOptions.DontRequireReceiver); } }, ignoreTimeScale);
            // Unlike the message above, the start event's delayed call always ignores the time
            // scale, whatever ignoreTimeScale holds.
            DOVirtual.DelayedCall(showDelayTime, () => { { DoTweenStartEvent(); } }, true);

            Tweener tweener = null;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        if (!isRelated)
                        {
                            // Snapping to the start value first makes each Show replay from the
                            // same point; when isRelated is set the snap is skipped, so the offset
                            // adds onto wherever the object currently is.
                            GetRectTrandform().anchoredPosition3D = showStartPosition;
                        }

                        tweener = GetRectTrandform().DOAnchorPos3D(showTargetPosition, showTime).SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated)
                            .OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                        {
                            transform.localPosition = showStartPosition;
                        }

                        tweener = transform.DOLocalMove(showTargetPosition, showTime).SetDelay(showDelayTime)
                            .SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated)
                            .OnComplete(TweenOver);
                        isTweening = true;
                    }

                    break;
                case UITweenType.uiRotate:
                    if (!isRelated)
                    {
                        transform.localEulerAngles = showStartAngle;
                    }

                    // DOLocalRotate uses DOTween's default rotate mode, which takes the shortest
                    // path to the target angles.
                    tweener = transform.DOLocalRotate(showTargetAngle, showTime).SetLoops(showLoopTime, showLoopType)
                        .SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiScale:
                    if (!isRelated)
                    {
                        transform.localScale = showStartScale;
                    }

                    tweener = transform.DOScale(showTargetScale, showTime).SetDelay(showDelayTime)
                        .SetLoops(showLoopTime, showLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated)
                        .OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiRectTransfrom:
                    if (!isRelated)
                    {
                        GetRectTrandform().sizeDelta = showStartSize;
                    }

                    tweener = GetRectTrandform().DOSizeDelta(showTargetSize, showTime).SetLoops(showLoopTime, showLoopType)
                        .SetDelay(showDelayTime).SetRelative(isRelated).SetUpdate(ignoreTimeScale).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        if (!isRelated)
                        {
                            GetImage().color = showStartColor;
                        }

                        tweener = GetImage().DOColor(showTargetColor, showTime).SetLoops(showLoopTime, showLoopType)
                            .SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                        {
                            GetSpriteRender().color = showStartColor;
                        }

                        tweener = GetSpriteRender().DOColor(showTargetColor, showTime).SetLoops(showLoopTime, showLoopType)
                            .SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }

                    break;
                case UITweenType.CanvasGroupAlpha:
                    // Without a CanvasGroup no tweener is created, isTweening stays unchanged and
                    // TweenOver never fires for this call.
                    if (GetCanvasGroup())
                    {
                        if (!isRelated)
                        {
                            GetCanvasGroup().alpha = startAlpha;
                        }

                        tweener = GetCanvasGroup().DOFade(showTargetAlpha, showTime).SetLoops(showLoopTime, showLoopType)
                            .SetDelay(showDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }

                    break;
            }

            // The ease is set after the switch so that one code path serves all branches; tweener
            // stays null only when the CanvasGroup branch found no component.
            if (tweener != null)
            {
                if (useShowAnmation)
                {
                    tweener.SetEase(showAnimationCurve);
                }
                else
                {
                    tweener.SetEase(showEase);
                }
            }
        }

        /// <summary>
        /// 隐藏操作方法
        /// </summary>
        public void PerformOnHideTweens(Action callBack = null)
        {
            Hide();
        }

        /// <summary>
        /// rootTarget is activated for the hide as well, so the motion can be seen; TweenOver then
        /// applies hideActive, which by default deactivates it.
        /// </summary>
        public void Hide()
        {
            if (rootTarget)
            {
                rootTarget.SetActive(true);
            }

            isShow = false;
            isHide = true;
            // Unlike Show, Hide sends only the YILIUIHide message and invokes no start event.
            DOVirtual.DelayedCall(hideDelayTime, () => { { SendMessage("YILIUIHide", SendMessageOptions.DontRequireReceiver); } }, ignoreTimeScale);
            Tweener tweener = null;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    if (!isTransfromPosition)
                    {
                        if (!isRelated)
                        {
                            // Hide starts from the show target, not from the current value, so a
                            // Hide called during a Show jumps to the target first unless isRelated
                            // is set.
                            GetRectTrandform().anchoredPosition3D = showTargetPosition;
                        }

                        tweener = GetRectTrandform().DOAnchorPos3D(hidePosition, hideTime).SetDelay(hideDelayTime)
                            .SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                        {
                            transform.localPosition = showTargetPosition;
                        }

                        tweener = transform.DOLocalMove(hidePosition, hideTime).SetDelay(hideDelayTime)
                            .SetLoops(hideLoopTime, hideLoopType).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }

                    break;
                case UITweenType.uiRotate:
                    if (!isRelated)
                    {
                        transform.localEulerAngles = showTargetAngle;
                    }

                    tweener = transform.DOLocalRotate(hideAngle, hideTime).SetLoops(hideLoopTime, hideLoopType)
                        .SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiScale:
                    if (!isRelated)
                    {
                        transform.localScale = showTargetScale;
                    }

                    tweener = transform.DOScale(hideScale, hideTime).SetLoops(hideLoopTime, hideLoopType)
                        .SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiRectTransfrom:
                    if (!isRelated)
                    {
                        GetRectTrandform().sizeDelta = showTargetSize;
                    }

                    tweener = GetRectTrandform().DOSizeDelta(hideSize, hideTime).SetLoops(hideLoopTime, hideLoopType)
                        .SetDelay(hideDelayTime).SetRelative(isRelated).SetUpdate(ignoreTimeScale).OnComplete(TweenOver);
                    isTweening = true;
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        if (!isRelated)
                        {
                            GetImage().color = showTargetColor;
                        }

                        tweener = GetImage().DOColor(hideColor, hideTime).SetLoops(hideLoopTime, hideLoopType)
                            .SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }
                    else
                    {
                        if (!isRelated)
                        {
                            GetSpriteRender().color = showTargetColor;
                        }

                        tweener = GetSpriteRender().DOColor(hideColor, hideTime).SetLoops(hideLoopTime, hideLoopType)
                            .SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }

                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        if (!isRelated)
                        {
                            GetCanvasGroup().alpha = showTargetAlpha;
                        }

                        tweener = GetCanvasGroup().DOFade(hideAlpha, hideTime).SetLoops(hideLoopTime, hideLoopType)
                            .SetDelay(hideDelayTime).SetUpdate(ignoreTimeScale).SetRelative(isRelated).OnComplete(TweenOver);
                        isTweening = true;
                    }

                    break;
            }

            if (tweener != null)
            {
                if (useHideAnmation)
                {
                    tweener.SetEase(hideAnimationgCurve);
                }
                else
                {
                    tweener.SetEase(hideEase);
                }
            }
        }

        /// <summary>
        /// 设置动画动画到显示状态
        /// </summary>
        public void SetShow()
        {
            // SetShow kills this property's tweens with DOKill(false), which does not complete
            // them, so TweenOver and OverCallBack do not run. It then snaps to the start values
            // and reapplies SetActive with the flags set here.
            isHide = true;
            isShow = false;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    // For UI objects, transform is the RectTransform, so this also stops tweens
                    // created with DOAnchorPos3D.
                    transform.DOKill(false);
                    {
                        if (!isTransfromPosition)
                        {
                            GetRectTrandform().anchoredPosition3D = showStartPosition;
                        }
                        else
                        {
                            transform.localPosition = showStartPosition;
                        }

                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill(false);
                    {
                        transform.localEulerAngles = showStartAngle;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiScale:
                    transform.DOKill(false);
                    {
                        transform.localScale = showStartScale;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill(false);
                    {
                        GetRectTrandform().sizeDelta = showStartSize;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill(false);
                        {
                            GetImage().color = showStartColor;
                            isTweening = false;
                        }
                    }
                    else
                    {
                        GetSpriteRender().DOKill(false);
                        {
                            GetSpriteRender().color = showStartColor;
                            isTweening = false;
                        }
                    }

                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill(false);
                        {
                            GetCanvasGroup().alpha = startAlpha;
                            isTweening = false;
                        }
                    }

                    break;
            }

            SetActive();
        }

        /// <summary>
        /// 设置动画到目标状态
        /// </summary>
        public void SetTarget()
        {
            // SetTarget snaps to the target values without tweening and marks the component as
            // shown, so SetActive applies showActive.
            isShow = true;
            isHide = false;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    // Uses the field that Awake cached rather than the lazy getter.
                    rectTransform.DOKill(false);
                    {
                        if (!isTransfromPosition)
                        {
                            GetRectTrandform().anchoredPosition3D = showTargetPosition;
                        }
                        else
                        {
                            transform.localPosition = showTargetPosition;
                        }

                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill(false);
                    {
                        transform.localEulerAngles = showTargetAngle;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiScale:
                    transform.DOKill(false);
                    {
                        transform.localScale = showTargetScale;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill(false);
                    {
                        GetRectTrandform().sizeDelta = showTargetSize;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill(false);
                        {
                            GetImage().color = showTargetColor;
                            isTweening = false;
                        }
                    }
                    else
                    {
                        GetSpriteRender().DOKill(false);
                        {
                            GetSpriteRender().color = showTargetColor;
                            isTweening = false;
                        }
                    }

                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill(false);
                        {
                            GetCanvasGroup().alpha = showTargetAlpha;
                            isTweening = false;
                        }
                    }

                    break;
            }

            SetActive();
        }

        /// <summary>
        /// 设置动画到隐藏状态
        /// </summary>
        public void SetHide()
        {
            // SetHide snaps to the hide values without tweening and marks the component as hidden,
            // so SetActive applies hideActive.
            isShow = false;
            isHide = true;
            switch (tweenType)
            {
                case UITweenType.uiPosition:
                    rectTransform.DOKill(false);
                    {
                        if (!isTransfromPosition)
                        {
                            GetRectTrandform().anchoredPosition3D = hidePosition;
                        }
                        else
                        {
                            transform.localPosition = hidePosition;
                        }

                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiRotate:
                    transform.DOKill(false);
                    {
                        transform.localEulerAngles = hideAngle;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiScale:
                    transform.DOKill(false);
                    {
                        transform.localScale = hideScale;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiRectTransfrom:
                    GetRectTrandform().DOKill(false);
                    {
                        GetRectTrandform().sizeDelta = hideSize;
                        {
                            isTweening = false;
                        }
                    }
                    break;
                case UITweenType.uiColor:
                    if (!isSprite)
                    {
                        GetImage().DOKill(false);
                        {
                            GetImage().color = hideColor;
                            isTweening = false;
                        }
                    }
                    else
                    {
                        GetSpriteRender().DOKill(false);
                        {
                            GetSpriteRender().color = hideColor;
                            isTweening = false;
                        }
                    }

                    break;
                case UITweenType.CanvasGroupAlpha:
                    if (GetCanvasGroup())
                    {
                        GetCanvasGroup().DOKill(false);
                        {
                            GetCanvasGroup().alpha = hideAlpha;
                            isTweening = false;
                        }
                    }

                    break;
            }

            SetActive();
        }


        public void ShowUIByName()
        {
            ShowTween(tweenName);
        }

        public void HideUIByName()
        {
            HideTween(tweenName);
        }

        /// <summary>
        /// Runs from OnComplete after the last loop. The callback is cleared before the event
        /// fires, then isTweening is reset, then rootTarget activation is reapplied, and chaining
        /// comes last so that a chained group sees this instance as idle.
        /// </summary>
        public void TweenOver()
        {
            if (OverCallBack != null)
            {
                OverCallBack();
                OverCallBack = null;
            }

            DoTweenOverEvent();
            isTweening = false;
            SetActive();
            if (useTweenOverCall)
            {
                // isShow tells whether the tween that just finished was a show, which selects the
                // show chain or the hide chain.
                if (isShow && ShowOverNextIDToPlayer != string.Empty)
                {
                    // A non-zero delay schedules the chain through DOVirtual.DelayedCall with the
                    // same time-scale setting as the tweens.
                    if (ShowOverNextIDToPlayerDelay != 0)
                    {
                        DOVirtual.DelayedCall(ShowOverNextIDToPlayerDelay, ShowOverPlayNextTween
                            , ignoreTimeScale);
                    }
                    else
                    {
                        ShowOverPlayNextTween();
                    }
                }

                if (isHide && HideOverNextIDToPlayer != string.Empty)
                {
                    if (HideOverNextIDToPlayerDelay != 0)
                    {
                        DOVirtual.DelayedCall(HideOverNextIDToPlayerDelay, HideOverPlayNextTween
                            , ignoreTimeScale);
                    }
                    else
                    {
                        HideOverPlayNextTween();
                    }
                }
            }
        }

        /// <summary>
        /// Starts the group named in ShowOverNextIDToPlayer, showing or hiding it according to
        /// showOverIsUseShow.
        /// </summary>
        private void ShowOverPlayNextTween()
        {
            if (showOverIsUseShow)
            {
                ShowTween(ShowOverNextIDToPlayer);
            }
            else
            {
                HideTween(ShowOverNextIDToPlayer);
            }
        }

        /// <summary>
        /// Starts the group named in HideOverNextIDToPlayer, showing or hiding it according to
        /// HideOverIsUseShow.
        /// </summary>
        private void HideOverPlayNextTween()
        {
            if (HideOverIsUseShow)
            {
                ShowTween(HideOverNextIDToPlayer);
            }
            else
            {
                HideTween(HideOverNextIDToPlayer);
            }
        }

        /// <summary>
        /// Keeps the registry limited to enabled components, so a disabled object cannot be
        /// triggered by name.
        /// </summary>
        private void OnDisable()
        {
            RemoveTweenFromList(this);
        }

        private void OnEnable()
        {
            AddTweenToList(this);
        }

        /// <summary>
        /// The Contains guard prevents duplicate entries, so a repeated enable does not make Show
        /// run twice for one call.
        /// </summary>
        static void AddTweenToList(UITween item)
        {
            if (!totalTweenList.Contains(item))
            {
                totalTweenList.Add(item);
            }
        }

        /// <summary>
        /// The Contains test is a linear scan over the registry, so each registration change costs
        /// time in proportion to the number of enabled tweens.
        /// </summary>
        static void RemoveTweenFromList(UITween item)
        {
            if (totalTweenList.Contains(item))
            {
                totalTweenList.Remove(item);
            }
        }

        /// <summary>
        /// 显示动画方法
        /// </summary>
        /// <param name="tweenId"></param>
        public static void ShowTween(string tweenId)
        {
            // The loop indexes the list and rereads Count on every pass. Show activates
            // rootTarget, and if that enables other UITween components, their OnEnable appends
            // them during the loop and they are visited too, with no collection-modified error.
            if (tweenId == string.Empty)
                return;
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId)
                    totalTweenList[i].Show();
            }
        }

        /// <summary>
        /// 隐藏动画方法
        /// </summary>
        /// <param name="tweenId"></param>
        public static void HideTween(string tweenId)
        {
            // Hide also activates rootTarget, so the same growth of the list during the loop can
            // happen here.
            if (tweenId == string.Empty)
                return;
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId)
                    totalTweenList[i].Hide();
            }
        }

        /// <summary>
        /// Returns true if any enabled instance with this name is still tweening. It returns false
        /// for an empty name or for no match.
        /// </summary>
        public static bool GetIsTweening(string tweenId)
        {
            if (tweenId == string.Empty)
                return false;
            for (int i = 0; i < totalTweenList.Count; i++)
            {
                if (totalTweenList[i].tweenName == tweenId && totalTweenList[i].isTweening)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// 设置某个id动画为显示状态
        /// </summary>
        /// <param name="tweenId"></param>
        public static void SetTweenShow(string tweenId)
        {
            if (tweenId == string.Empty)
                return;
            // Outside play mode the static list is not used: this component has no edit-mode
            // attribute, so Unity does not call OnEnable and the list is not filled.
            // FindObjectsOfType searches the loaded, active objects instead.
            if (!Application.isPlaying)
            {
                UITween[] allTween = FindObjectsOfType<UITween>();
                for (int i = 0; i < allTween.Length; i++)
                {
                    if (allTween[i].tweenName == tweenId)
                        allTween[i].SetShow();
                }

                allTween = FindObjectsOfType<UITween>();
                for (int i = 0; i < allTween.Length; i++)
                {
                    if (allTween[i].tweenName == tweenId)
                        allTween[i].SetShow();
                }
            }
            else
            {
                // In play mode the registry already holds exactly the enabled instances, so no
                // scene search is needed.
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                        totalTweenList[i].SetShow();
                }
            }
        }

        /// <summary>
        /// 设置某个id动画为目标状态
        /// </summary>
        /// <param name="tweenId"></param>
        public static void SetTweenTarget(string tweenId)
        {
            if (tweenId == string.Empty)
                return;
            // Same split as SetTweenShow: a scene search in the editor and the registry at
            // runtime.
            if (!Application.isPlaying)
            {
                UITween[] allTween = FindObjectsOfType<UITween>();
                for (int i = 0; i < allTween.Length; i++)
                {
                    if (allTween[i].tweenName == tweenId)
                        allTween[i].SetTarget();
                }

                allTween = FindObjectsOfType<UITween>();
                for (int i = 0; i < allTween.Length; i++)
                {
                    if (allTween[i].tweenName == tweenId)
                        allTween[i].SetTarget();
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                        totalTweenList[i].SetTarget();
                }
            }
        }

        /// <summary>
        /// 设置某个id动画为隐藏状态
        /// </summary>
        /// <param name="tweenId"></param>
        public static void SetTweenHide(string tweenId)
        {
            if (tweenId == string.Empty)
                return;
            // Same split again, here snapping every matching instance to its hide values.
            if (!Application.isPlaying)
            {
                UITween[] allTween = FindObjectsOfType<UITween>();
                for (int i = 0; i < allTween.Length; i++)
                {
                    if (allTween[i].tweenName == tweenId) allTween[i].SetHide();
                }

                allTween = FindObjectsOfType<UITween>();
                for (int i = 0; i < allTween.Length; i++)
                {
                    if (allTween[i].tweenName == tweenId) allTween[i].SetHide();
                }
            }
            else
            {
                for (int i = 0; i < totalTweenList.Count; i++)
                {
                    if (totalTweenList[i].tweenName == tweenId)
                        totalTweenList[i].SetHide();
                }
            }
        }

        /// <summary>
        /// Unity serializes enum fields as their integer values, so reordering or inserting members
        /// changes the type that saved scenes and prefabs select.
        /// </summary>
        public enum UITweenType
        {
            uiPosition,
            uiScale,
            uiRotate,
            uiRectTransfrom,
            uiColor,
            CanvasGroupAlpha
        }
    }
}
