/*
 * Maps keys to actions and, on each Update call, runs the action of every key pressed down that
 * frame; the owner must call Update once per frame.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace Braravex.Utility.EventSystems
{
    public class InputActionHandler
    {
        Dictionary<KeyCode, Action> actionTriggers;

        public InputActionHandler()
        {
            this.actionTriggers = new Dictionary<KeyCode, Action>();
        }

        public void Update()
        {
            // Check/Trigger Actions based on input
            foreach (var actionAssignment in actionTriggers)
            {
                if (Input.GetKeyDown(actionAssignment.Key))
                {
                    actionAssignment.Value();
                }
            }
        }

        public void AddAction(KeyCode trigger, Action action)
        {
            // Dictionary.Add throws on a key that is already bound, so each key holds exactly one
            // action.
            this.actionTriggers.Add(trigger, action);
        }
    }
}
