/*
 * Runs an action after a delay, optionally repeating with a freshly drawn delay each time,
 * measured against CustomTime.time. It has no clock of its own: the owner must call Update
 * regularly, and the action runs from inside that call.
 */
using System;

namespace Braravex.Utility.EventSystems
{
    public class ActionTimer
    {
        private Action action;
        private float endTime;
        private bool active;

        private floatRange duration;

        private int repeatCount;

        public ActionTimer()
        {
            this.active = false;
        }

        /// <summary>
        /// Pause and Resume check only this, so after Stop they log an error instead of acting.
        /// </summary>
        private bool IsSet
        {
            get
            {
                return action != null;
            }
        }

        public void Fire(Action action, float duration, int repeatCount = 0)
        {
            this.action = action;
            this.active = true;

            this.repeatCount = repeatCount;
            this.duration = new floatRange(duration, duration);
            // A fixed duration is stored as a range with equal ends so that Update can redraw it
            // the same way as the range overload does.
            endTime = CustomTime.time + this.duration.GetRandom();
        }

        public void Fire(Action action, floatRange durationRange, int repeatCount = 0)
        {
            this.action = action;
            this.active = true;

            this.repeatCount = repeatCount;
            this.duration = durationRange;
            endTime = CustomTime.time + duration.GetRandom();
        }

        public void Stop()
        {
            active = false;
            endTime = 0;

            action = null;
        }

        public void Pause()
        {
            if (!IsSet)
            {
                UnityEngine.Debug.LogError("Can't Pause timer; need to Fire it first!");
                return;
            }

            // endTime is left unchanged, so paused time still counts; if the deadline passed
            // meanwhile, the next Update after Resume fires at once.
            active = false;
        }

        public void Resume()
        {
            if (!IsSet)
            {
                UnityEngine.Debug.LogError("Can't Resume timer; need to Fire it first!");
                return;
            }

            active = true;
        }

        public void Update()
        {
            if (!active)
            {
                return;
            }

            var currentTime = CustomTime.time;

            if (currentTime > endTime)
            {
                action.Invoke();

                // A repeatCount of 0 fires once; 2 fires three times (2, then 1, then 0 stops it);
                // a negative count is never decremented and repeats until Stop.
                if (repeatCount == 0)
                {
                    Stop();
                }
                else
                {
                    var newDuration = duration.GetRandom();
                    // The next deadline counts from the current time, not from the missed one.
                    endTime = currentTime + newDuration;

                    if (repeatCount > 0)
                    {
                        repeatCount -= 1;
                    }
                }
            }
        }
    }
}
