/*
 * Detail object holding four counter widgets whose counts are kept between sessions. Init points
 * its canvas at the main camera, loads the saved map of index to count, restores each widget that
 * has an entry and subscribes to changes. Every change writes the whole map back through the IO
 * handler.
 */
using System;
using System.Collections.Generic;
using Braravex.Engine.Core;
using Braravex.Engine.IO;
using Braravex.SN.UI;
using Braravex.Extensions;
using Braravex.SN.Stations.Minigames;
using UnityEngine;
using UnityEngine.UI;

public class ClickCounter : MinigameDetailObject
{
    //(Constants)
    private const int WIDGET_COUNT = 4;
    private const string COUNTER_WIDGET_ROOT_NAME = "PnlCounters";
    private const string NAME_BTN_RESET = "BtnReset";

    private static readonly FileType FILE_TYPE_COUNTER_STATE = new FileType("BioDiversityCounterState", true, "1.0.0");

    //(Variables)
    private Button btnBack;
    private RectTransform panel;
    private List<CounterWidget> widgets;
    private Dictionary<int, int> counterStates;

    //(Interface)
    public RectTransform RectTransform
    {
        get { return panel; }
    }

    //(Attached Components)
    protected ViewController viewController;

    public override void Init(Minigame minigame)
    {
        base.Init(minigame);

        Camera cam = Camera.main;
        Canvas canvas = gameObject.FindComponent<Canvas>("Canvas");
        canvas.worldCamera = cam;

        // Counts are keyed by widget index 0 to 3; a widget with no saved entry keeps its starting
        // value.
        counterStates = GameController.Self.IoHandler.Load<Dictionary<int, int>>(FILE_TYPE_COUNTER_STATE);
        Debug.Log("Transform: " + transform.name);
        var widgetRoot = transform.FindComponent<RectTransform>(COUNTER_WIDGET_ROOT_NAME);
        widgets = new List<CounterWidget>();
        for (int i = 0; i < WIDGET_COUNT; i++)
        {
            var widget = new CounterWidget(widgetRoot, i);
            widgets.Add(widget);
            widget.OnCounterChanged += this.HandleOnCounterChanged;
            if (counterStates.ContainsKey(widget.Index))
            {
                widget.Set(counterStates[widget.Index]);
            }
        }
        var btnReset = transform.FindComponent<Button>(NAME_BTN_RESET);
        btnReset.onClick.AddListener(this.Reset);
    }

    /// <summary>
    /// Updates or adds the entry for this widget and saves the full map at once; for example,
    /// widget 2 reaching 5 sets key 2 to 5 and rewrites the saved state of all counters.
    /// </summary>
    private void HandleOnCounterChanged(CounterWidget widget, int count)
    {
        int index = widget.Index;
        if (counterStates.ContainsKey(index))
        {
            counterStates[index] = count;
        }
        else
        {
            counterStates.Add(index, count);
        }

        GameController.Self.IoHandler.Save(counterStates, FILE_TYPE_COUNTER_STATE);
    }

    /// <summary>
    /// Wired to the reset button in Init; calls Reset on each widget in turn.
    /// </summary>
    private void Reset()
    {
        foreach (var widget in widgets)
        {
            widget.Reset();
        }
    }

    private void OnClosePressed()
    {
        Debug.Log("btnCloseclicked");
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides this object and asks viewController to show its main view.
    /// </summary>
    private void OnReturn()
    {
        this.gameObject.SetActive(false);
        viewController.SetCurrentView(viewController.mainView, true);
    }
}
