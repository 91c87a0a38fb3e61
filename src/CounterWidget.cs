/*
 * Builds a counter control from a prefab under a given parent. The picture and the increase button
 * add one, the decrease button takes one away, and Set and Reset assign directly. Every change
 * goes through the Count setter, which clamps to 0..99, refreshes the label and raises
 * OnCounterChanged with the clamped value.
 */
using Braravex.Extensions;
using System;
using UnityEngine;
using UnityEngine.UI;

public class CounterWidget
{
    public event Action<CounterWidget, int> OnCounterChanged;

    private const string PREFAB_PATH = "Prefabs/UI/BioDiversity/PnlCounter";
    private const string IMAGE_PATH_BASE = "Images/Sprites/BioDiversity/Icon";
    /// <summary>
    /// Loaded once through Prefab on first use and shared by all widgets.
    /// </summary>
    private static GameObject prefab;

    private const string NAME_TXT_COUNTER = "TxtCount";
    private const string NAME_IMG_PICTURE = "ImgPicture";
    private const string NAME_BTN_INCREASE = "BtnIncrease";
    private const string NAME_BTN_DECREASE = "BtnDecrease";

    private const int MIN_VALUE = 0;
    private const int MAX_VALUE = 99;

    private readonly Text txtCounter;
    private readonly Image imgPicture;
    private readonly Button btnIncrease;
    private readonly Button btnDecrease;

    private readonly GameObject gameObject;

    private readonly int index;
    private int count;

    private static GameObject Prefab
    {
        get
        {
            if (prefab == null)
            {
                prefab = Resources.Load<GameObject>(PREFAB_PATH);
            }
            return prefab;
        }
    }

    public int Index
    {
        get
        {
            return index;
        }
    }

    private int Count
    {
        get
        {
            return count;
        }
        set
        {
            // Clamping happens before the event, and the event fires even when clamping leaves the
            // value unchanged: Increase at 99 computes 100, stores 99 and still reports 99.
            count = value;
            count = Mathf.Clamp(count, MIN_VALUE, MAX_VALUE);
            UpdateCounterUI();
            if (OnCounterChanged != null)
            {
                OnCounterChanged(this, Count);
            }
        }
    }

    public CounterWidget(RectTransform root, int index)
    {
        this.index = index;

        gameObject = GameObject.Instantiate(Prefab);
        gameObject.transform.SetParent(root);

        txtCounter = gameObject.FindComponent<Text>(NAME_TXT_COUNTER);
        imgPicture = gameObject.FindComponent<Image>(NAME_IMG_PICTURE);
        btnIncrease = gameObject.FindComponent<Button>(NAME_BTN_INCREASE);
        btnDecrease = gameObject.FindComponent<Button>(NAME_BTN_DECREASE);

        imgPicture.GetComponent<Button>().onClick.AddListener(Increase);
        btnIncrease.onClick.AddListener(Increase);
        btnDecrease.onClick.AddListener(Decrease);

        // The icon sprite is chosen by index, so index 3 loads Images/Sprites/BioDiversity/Icon3.
        imgPicture.sprite = Resources.Load<Sprite>(IMAGE_PATH_BASE + index);

        // Shows the initial 0 without raising OnCounterChanged, because the field is read directly
        // rather than set through Count.
        UpdateCounterUI();
    }

    public void Reset()
    {
        Count = 0;
    }

    public void Increase()
    {
        Count++;
    }

    public void Decrease()
    {
        Count--;
    }

    public void Set(int count)
    {
        Count = count;
    }

    private void UpdateCounterUI()
    {
        txtCounter.text = count + "";
    }
}
