/*
 * Forwards Unity EventSystem drag, hover and click callbacks on this GameObject to actions
 * supplied by other code. Six MBEvent holders each keep one Action<PointerEventData>. Init or the
 * SetOn methods hand actions to TrySet, and each interface callback passes its event data to
 * TryExecute on the matching holder. A click is exposed under the name tap.
 */
using URandom = UnityEngine.Random;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class MBEventListener : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler {

    /// <summary>
    /// The holders are created with the component, so setters and callbacks always have an object
    /// to work on, even before Init runs.
    /// </summary>
    MBEvent onBeginDrag = new MBEvent();
    MBEvent onDrag = new MBEvent();
    MBEvent onEndDrag = new MBEvent();
    MBEvent onPointerEnter = new MBEvent();
    MBEvent onPointerExit = new MBEvent();
    MBEvent onTap = new MBEvent();

    #region Public Methods

    /// <summary>
    /// Fills all six holders in one call. Each action goes to TrySet without an allowOverwrite
    /// argument, so TrySet's own default applies.
    /// </summary>
    public void Init(Action<PointerEventData> onBeginDrag, Action<PointerEventData> onDrag, Action<PointerEventData> onEndDrag,
                     Action<PointerEventData> onPointerEnter, Action<PointerEventData> onPointerExit, Action<PointerEventData> onTap) {

        this.onBeginDrag.TrySet(onBeginDrag);
        this.onDrag.TrySet(onDrag);
        this.onEndDrag.TrySet(onEndDrag);
        this.onPointerEnter.TrySet(onPointerEnter);
        this.onPointerExit.TrySet(onPointerExit);
        this.onTap.TrySet(onTap);
    }

    /// <summary>
    /// allowOverwrite is passed to TrySet unchanged; these setters default it to false.
    /// </summary>
    public void SetOnBeginDrag(Action<PointerEventData> action, bool allowOverwrite = false) { onBeginDrag.TrySet(action,allowOverwrite); }
    public void SetOnDrag(Action<PointerEventData> action, bool allowOverwrite = false) { onDrag.TrySet(action, allowOverwrite); }
    public void SetOnEndDrag(Action<PointerEventData> action, bool allowOverwrite = false) { onEndDrag.TrySet(action, allowOverwrite); }
    public void SetOnPointerEnter(Action<PointerEventData> action, bool allowOverwrite = false) { onPointerEnter.TrySet(action, allowOverwrite); }
    public void SetOnPointerExit(Action<PointerEventData> action, bool allowOverwrite = false) { onPointerExit.TrySet(action, allowOverwrite); }
    public void SetOnTap(Action<PointerEventData> action, bool allowOverwrite = false) { onTap.TrySet(action, allowOverwrite); }


    public void OnBeginDrag(PointerEventData eventData) { if (onBeginDrag == null) return; onBeginDrag.TryExecute(eventData); }
    /// <summary>
    /// OnDrag must stay implemented even when no drag action is set, because the EventSystem only
    /// starts a drag on an object that has an IDragHandler.
    /// </summary>
    public void OnDrag(PointerEventData eventData) { if (onDrag == null) return; onDrag.TryExecute(eventData); }
    public void OnEndDrag(PointerEventData eventData) { if (onEndDrag == null) return; onEndDrag.TryExecute(eventData); }
    public void OnPointerEnter(PointerEventData eventData) { if (onPointerEnter == null) return; onPointerEnter.TryExecute(eventData); }
    public void OnPointerExit(PointerEventData eventData) { if (onPointerExit == null) return; onPointerExit.TryExecute(eventData); }
    public void OnPointerClick(PointerEventData eventData) { if (onTap == null) return;  onTap.TryExecute(eventData); }

    #endregion

}
